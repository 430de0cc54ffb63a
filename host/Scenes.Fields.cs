using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
	// The fields that a bowling side sets: the match scene's field placings (FieldManager's FieldArrangement children) and the team strategy's
	// plans (FieldManagerMainMenu's), each a name and its fielders' places.
	public static partial class Scenes
	{
		// the fielders' places (x, z) for a right-hander: his stumps at z 10 (the keeper just behind, the bowler's stumps at -10), his off side
		// x < 0, his leg side x > 0; the close ones a few metres from the bat, the ring about 25 m from it, the deep 60 m out (the rope at 65)
		static readonly Dictionary<string, (float x, float z)> Places = new Dictionary<string, (float x, float z)>
		{
			["slip"] = (-3, 14.5f), ["second slip"] = (-5, 14), ["third slip"] = (-7, 13.5f), ["gully"] = (-10, 12),
			["leg slip"] = (3, 14.5f), ["short leg"] = (5.5f, 9.5f), ["silly point"] = (-5.5f, 9.5f),
			["point"] = (-25, 10), ["cover"] = (-22, -2), ["extra cover"] = (-15, -12), ["mid-off"] = (-8, -20),
			["mid-on"] = (8, -20), ["midwicket"] = (22, -2), ["square leg"] = (25, 10),
			["third man"] = (-30, 52), ["deep point"] = (-59, 10), ["deep cover"] = (-49, -34), ["long off"] = (-16, -58),
			["long on"] = (16, -58), ["deep midwicket"] = (49, -34), ["deep square leg"] = (59, 10), ["fine leg"] = (30, 52),
		};

		// the preset fields, a name and its nine fielders' places (the slips first). Field i of a match and plan i of the team strategy are
		// the same; fields 12 to 18 go round them again (a Test's 17 and 18 are the sixth and seventh), and field 19 is the one the user sets.
		// Each six are set in turn against shots behind the bat, behind square on the leg side, in front of it on the leg side, straight,
		// in front on the off side and behind square on the off side (the fields' directions dir1 to dir6)
		static readonly (string name, string places)[] Fields =
		{
			("Slips and gully", "slip, second slip, gully, point, cover, mid-off, mid-on, square leg, fine leg"),
			("Leg side trap", "slip, leg slip, short leg, point, cover, mid-off, mid-on, deep square leg, fine leg"),
			("Deep leg side", "slip, point, cover, mid-off, mid-on, midwicket, deep midwicket, long on, deep square leg"),
			("Straight field", "slip, gully, point, cover, mid-off, mid-on, square leg, long off, long on"),
			("Deep off side", "third man, deep point, deep cover, long off, cover, mid-off, mid-on, midwicket, fine leg"),
			("Three slips", "slip, second slip, third slip, gully, short leg, point, cover, mid-off, mid-on"),
			("Third man and fine leg", "slip, point, cover, mid-off, mid-on, deep midwicket, square leg, third man, fine leg"),
			("Ring field", "slip, gully, point, cover, extra cover, mid-off, mid-on, midwicket, square leg"),
			("Leg side heavy", "third man, point, cover, mid-off, mid-on, short leg, midwicket, square leg, deep midwicket"),
			("Standard", "slip, point, cover, extra cover, mid-off, mid-on, midwicket, deep square leg, third man"),
			("Off side heavy", "slip, gully, point, cover, extra cover, mid-off, deep cover, mid-on, fine leg"),
			("Close catchers", "slip, leg slip, short leg, silly point, cover, mid-off, mid-on, midwicket, deep midwicket"),
		};

		// preset field i: its name and its fielders at their places
		static FieldArrangement Field(GameObject parent, int i)
		{
			var fa = Add<FieldArrangement>(parent, "Field" + i);
			var (name, places) = Fields[i % Fields.Length];
			fa.arrangementName = name;
			int k = 0;
			foreach (var place in places.Split(", "))
			{
				var p = Add<FieldPosition>(fa.gameObject, "Position" + k++);
				p.positionName = place == "slip" ? PositionName.SLIP1 : place == "second slip" ? PositionName.SLIP2 : place == "third slip" ? PositionName.SLIP3 : PositionName.NORMAL;
				p.transform.position = new Vector3(Places[place].x, 0, Places[place].z);
			}
			return fa;
		}

		static void FieldPlacings(GameObject root)
		{
			// the field placings: odi ones, test ones from 17, the user's own last (named as the field editor names it)
			var field = Add(root, "FieldManager", typeof(FieldManager)).gameObject;
			field.AddComponent<FieldArrangementSelector>().Directions = Enumerable.Range(0, 6).Select(i => Quaternion.Euler(0, i * 60, 0) * Vector3.forward).ToList();
			for (int i = 0; i < 20; i++)
			{
				var fa = Field(field, i);
				fa.index = i;
				fa.matchType = new[] { i < 17 ? "odi" : "test" };
				fa.bowlerTypeCanBowl = new[] { "SpinBowler", "FastBowler", "SFastBowler" };
				fa.directions = new[] { "dir" + (i % 6 + 1) };
				if (i == 19) fa.arrangementName = "CUSTOM";
				for (int k = 0; k < 9; k++)
				{
					var p = fa.transform.GetChild(k).GetComponent<FieldPosition>();
					if (i == 19) p.positionName = PositionName.CUSTOM;
					p.gameObject.AddComponent<VoxelBusters.RuntimeSerialization.UIDSystem>().Set(p, "Field" + i + "." + k);	// its id in the scene, by which a saved match's fielders find their places again
				}
			}
		}
	}
}

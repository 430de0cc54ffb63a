/*
 * Drives one row of the batting-team selection list. refreshData fills the row from one roster
 * entry of the current innings' batting team and highlights it if that player is already striker
 * or runner. clickonPlayerToSelectBat reads the team's current picks into the static flags that
 * all rows share, then picks or clears striker or runner through the select and deselect helpers.
 * Each helper restyles the row, updates the team and calls deselection, which enables the Next
 * button only when both roles are filled. MyAwake must run before refreshData, and refreshData
 * before any click, because they cache bgImage, the child texts and firstTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectionBtn : MonoBehaviour
{
	public Player p;

	public Text palName;

	public Text palType;

	public Text palAge;

	public Image abilityImage;

	public Image overseasPlayer;

	/// <summary>
	/// Points at whichever row ran MyAwake last.
	/// </summary>
	public static PlayerSelectionBtn instance;

	public Sprite playerAvailableBlue;

	public Sprite playerGoneRed;

	public Sprite playerAvailGreen;

	public Sprite playerDeselect;

	public Color NameColorSelect;

	public Color typeColorSelect;

	public Color ageColorSelect;

	public Color NameColorDeselect;

	public Color typeColorDeselect;

	public Color ageColorDeselect;

	public Sprite allRounder;

	public Sprite batting;

	public Sprite bowling;

	public Sprite wicketKeeperBatsman;

	public Sprite wicketKeeper;

	public Sprite overseas;

	/// <summary>
	/// Static, so all rows share one value; clickonPlayerToSelectBat recomputes it from the team on
	/// every tap.
	/// </summary>
	public static bool batsManSelected;

	public static bool RunnerSelected;

	public Image bgImage;

	public Text strikerNonStriker;

	/// <summary>
	/// The three child texts are looked up in refreshData, so the select and deselect helpers need
	/// refreshData to have run first.
	/// </summary>
	private Text child1;

	private Text child2;

	private Text child3;

	private string name;

	private Team team;

	/// <summary>
	/// Set in refreshData; it is true only before the first ball of the innings, and it gates the
	/// instruction text in deselection.
	/// </summary>
	private bool firstTime;

	/// <summary>
	/// Resets both shared static flags for all rows, not just this one.
	/// </summary>
	public void MyAwake()
	{
		instance = this;
		batsManSelected = false;
		RunnerSelected = false;
		bgImage = GetComponent<Image>();
	}

	public void refreshData(int i)
	{
		team = Match.mmd.currentInnings.battingTeam;
		p = team.rosterPlayers[i];
		name = string.Empty;
		// Roles are matched on info.name, so a player who is both captain and keeper is shown as,
		// for example, "A B (C)(W)".
		if (Match.mmd.currentInnings.battingTeam.captain.info.name == p.info.name && Match.mmd.currentInnings.battingTeam.wicketKeeper.info.name == p.info.name)
		{
			name = p.info.fullName + " (C)(W)";
		}
		else if (Match.mmd.currentInnings.battingTeam.captain.info.name == p.info.name)
		{
			name = p.info.fullName + " (C)";
		}
		else if (Match.mmd.currentInnings.battingTeam.wicketKeeper.info.name == p.info.name)
		{
			name = p.info.fullName + " (W)";
		}
		else
		{
			name = p.info.fullName;
		}
		palName.text = name;
		abilityImage.sprite = PlayerRoleSpriteUtil.getSprite(p.info.role);
		// Only the country code "IND" hides the overseas badge; any other value shows it.
		if (p.info.country == "IND")
		{
			overseasPlayer.enabled = false;
		}
		else
		{
			overseasPlayer.enabled = true;
			overseasPlayer.sprite = overseas;
		}
		child1 = base.transform.GetChild(0).GetComponent<Text>();
		child2 = base.transform.GetChild(1).GetComponent<Text>();
		child3 = base.transform.GetChild(2).GetComponent<Text>();
		// Default styling is applied first, then overridden in order: green for the current
		// batsman or runner, then red for an out player, so out wins.
		bgImage.sprite = playerAvailableBlue;
		child1.fontStyle = FontStyle.Normal;
		child2.fontStyle = FontStyle.Normal;
		child3.fontStyle = FontStyle.Normal;
		child1.color = NameColorDeselect;
		child2.color = typeColorDeselect;
		child3.color = ageColorDeselect;
		if (team.currentBatsman != null && team.currentBatsman && team.currentBatsman == p)
		{
			bgImage.sprite = playerAvailGreen;
			child1.fontStyle = FontStyle.Normal;
			child2.fontStyle = FontStyle.Normal;
			child3.fontStyle = FontStyle.Normal;
			child1.color = NameColorSelect;
			child2.color = typeColorSelect;
			child3.color = ageColorSelect;
		}
		if (team.runner != null && team.runner && team.runner == p)
		{
			bgImage.sprite = playerAvailGreen;
			child1.fontStyle = FontStyle.Normal;
			child2.fontStyle = FontStyle.Normal;
			child3.fontStyle = FontStyle.Normal;
			child1.color = NameColorSelect;
			child2.color = typeColorSelect;
			child3.color = ageColorSelect;
		}
		if (p.info.isRightHanded)
		{
			palType.text = "RHB";
		}
		else
		{
			palType.text = "LHB";
		}
		if (p.isOut)
		{
			// For example, "RHB" becomes "OUT RHB", and the striker label is cleared.
			palType.text = "OUT " + palType.text;
			bgImage.sprite = playerGoneRed;
			child1.fontStyle = FontStyle.Normal;
			child2.fontStyle = FontStyle.Normal;
			child3.fontStyle = FontStyle.Normal;
			child1.color = NameColorDeselect;
			child2.color = typeColorDeselect;
			child3.color = ageColorDeselect;
			strikerNonStriker.text = string.Empty;
		}
		palAge.text = p.info.age.ToString();
		int count = Match.mmd.currentInnings.overManager.overs.Count;
		// overs[0] is read whenever count is at most 1, so the list must hold at least one over;
		// with no balls bowled, the role labels and prompt are shown.
		if (count <= 1 && Match.mmd.currentInnings.overManager.overs[0].balls.Count <= 0)
		{
			firstTime = true;
			if (Match.mmd.currentInnings.battingTeam.currentBatsman != null && Match.mmd.currentInnings.battingTeam.currentBatsman.info.name == p.info.name)
			{
				strikerNonStriker.text = "STRIKER";
			}
			else if (Match.mmd.currentInnings.battingTeam.runner != null && Match.mmd.currentInnings.battingTeam.runner.info.name == p.info.name)
			{
				strikerNonStriker.text = "NON-STRIKER";
			}
			BatSelectionCutscene.instance.instruction.text = "TAP TO SELECT BATSMAN";
		}
		else
		{
			firstTime = false;
			strikerNonStriker.text = string.Empty;
		}
	}

	public void clickonPlayerToSelectBat()
	{
		team = Match.mmd.currentInnings.battingTeam;
		// Unity's object-to-bool conversion turns each role reference into a flag; out players are
		// ignored below.
		batsManSelected = (team.currentBatsman ? true : false);
		RunnerSelected = (team.runner ? true : false);
		if (p.isOut)
		{
			return;
		}
		// In this mode, only a row whose background is playerDeselect responds: it fills the
		// striker if none is set, otherwise the runner, and then battingSquadGone is called.
		if (PlayerAssign.instance.selectNextBatsmanFromNow)
		{
			if (!batsManSelected)
			{
				if (bgImage.sprite == playerDeselect)
				{
					selectBatsman();
					LoadGameScenes.instance.battingSquadGone();
				}
			}
			else if (bgImage.sprite == playerDeselect)
			{
				selectRunner();
				LoadGameScenes.instance.battingSquadGone();
			}
		}
		else if (!batsManSelected && !RunnerSelected)
		{
			selectBatsman();
		}
		else if (batsManSelected && !RunnerSelected)
		{
			// With only a striker chosen, tapping the green row clears the striker, and tapping
			// any other row makes that player the runner.
			if (bgImage.sprite == playerAvailGreen)
			{
				deselectBatsman();
			}
			else if (bgImage.sprite != playerAvailGreen)
			{
				selectRunner();
			}
		}
		else if (batsManSelected && RunnerSelected)
		{
			// With both roles filled, only the green row whose full name matches a role clears
			// that role; other rows do nothing.
			if (bgImage.sprite == playerAvailGreen && p.info.fullName == team.runner.info.fullName)
			{
				deselectRunner();
			}
			else if (bgImage.sprite == playerAvailGreen && p.info.fullName == team.currentBatsman.info.fullName)
			{
				deselectBatsman();
			}
		}
		else if (!batsManSelected && RunnerSelected)
		{
			// With only a runner chosen, the green row clears the runner, and any other row
			// becomes the striker.
			if (bgImage.sprite == playerAvailGreen)
			{
				deselectRunner();
			}
			else if (bgImage.sprite != playerAvailGreen)
			{
				selectBatsman();
			}
		}
	}

	private void selectBatsman()
	{
		bgImage.sprite = playerAvailGreen;
		child1.fontStyle = FontStyle.Normal;
		child2.fontStyle = FontStyle.Normal;
		child3.fontStyle = FontStyle.Normal;
		child1.color = NameColorSelect;
		child2.color = typeColorSelect;
		child3.color = ageColorSelect;
		batsManSelected = true;
		// The team finds the player by full name, so two roster entries with the same full name
		// resolve to the same lookup.
		team.assignBatsmanRole(team.getPlayerInfoFromFullName(p.info.fullName));
		strikerNonStriker.text = "STRIKER";
		deselection();
	}

	private void deselectBatsman()
	{
		bgImage.sprite = playerDeselect;
		child1.fontStyle = FontStyle.Normal;
		child2.fontStyle = FontStyle.Normal;
		child3.fontStyle = FontStyle.Normal;
		child1.color = NameColorDeselect;
		child2.color = typeColorDeselect;
		child3.color = ageColorDeselect;
		batsManSelected = false;
		// The role string is reset to "unAssigned" before the reference is cleared, so
		// currentBatsman must be non-null here.
		team.currentBatsman.playerRole = "unAssigned";
		team.currentBatsman = null;
		strikerNonStriker.text = string.Empty;
		deselection();
	}

	private void selectRunner()
	{
		bgImage.sprite = playerAvailGreen;
		child1.fontStyle = FontStyle.Normal;
		child2.fontStyle = FontStyle.Normal;
		child3.fontStyle = FontStyle.Normal;
		child1.color = NameColorSelect;
		child2.color = typeColorSelect;
		child3.color = ageColorSelect;
		RunnerSelected = true;
		team.assignRunnerRole(team.getPlayerInfoFromFullName(p.info.fullName));
		strikerNonStriker.text = "NON-STRIKER";
		deselection();
	}

	private void deselectRunner()
	{
		bgImage.sprite = playerDeselect;
		child1.fontStyle = FontStyle.Normal;
		child2.fontStyle = FontStyle.Normal;
		child3.fontStyle = FontStyle.Normal;
		child1.color = NameColorDeselect;
		child2.color = typeColorDeselect;
		child3.color = ageColorDeselect;
		RunnerSelected = false;
		// Same order as deselectBatsman; team.runner must be non-null.
		team.runner.playerRole = "unAssigned";
		team.runner = null;
		strikerNonStriker.text = string.Empty;
		deselection();
	}

	/// <summary>
	/// Called after every pick or clear. The Next button is white and interactable only when both
	/// roles are set, otherwise gray and disabled; before the first ball it prompts for the striker
	/// first, then the non-striker.
	/// </summary>
	private void deselection()
	{
		if (team.currentBatsman != null && team.runner != null)
		{
			LoadGameScenes.instance.battinsSelectionNextBtn.interactable = true;
			LoadGameScenes.instance.battinsSelectionNextBtn.GetComponent<Image>().color = Color.white;
			if (firstTime)
			{
				BatSelectionCutscene.instance.instruction.text = string.Empty;
			}
		}
		else
		{
			LoadGameScenes.instance.battinsSelectionNextBtn.interactable = false;
			LoadGameScenes.instance.battinsSelectionNextBtn.GetComponent<Image>().color = Color.gray;
			if (firstTime)
			{
				if (team.currentBatsman == null)
				{
					BatSelectionCutscene.instance.instruction.text = "SELECT STRIKER";
				}
				else if (team.runner == null)
				{
					BatSelectionCutscene.instance.instruction.text = "SELECT NON-STRIKER";
				}
			}
		}
	}
}

// Stands in for the GreedyGame SDK (GreedyGame.Runtime): no campaign is ever available, so ad units keep their own textures.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GreedyGame.Runtime
{
	public class GreedyGameAgent
	{
		public static readonly GreedyGameAgent Instance = new GreedyGameAgent();
		public readonly Dictionary<GameObject, string> registeredUnits = new Dictionary<GameObject, string>();
		public void registerGameObject(GameObject target, Texture2D placeholder, string unitId) => registeredUnits[target] = unitId;
		public void unregisterGameObject(GameObject target) => registeredUnits.Remove(target);
		public void getNativeUnitTexture(string unitId, Action<string, Texture2D> onTexture) => onTexture(unitId, null);
		public void startEventRefresh() { }
		public void removeAllFloatUnits() { }
	}
}

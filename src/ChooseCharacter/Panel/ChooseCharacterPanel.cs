/*
 * Fills a fixed row of panel items from the character cycle config and marks the first unfinished
 * entry as current. It also locks or unlocks every item by toggling its collider.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using SmartLocalization;
using ChooseCharacter.Products;
using ChooseCharacter.Shelf;
using Store;

namespace ChooseCharacter.Panel
{
	public class ChooseCharacterPanel : MonoBehaviour
	{
		// Components
		[SerializeField]
		private List<ChooseCharacterPanelItem> _items;

		// Functionality
		public void Init(List<CycleCharacterConfig> cycleConfig, List<Shopping.Character.GameplayCharacterController> charactersOnScene)
		{
			// Current is the first entry that is NotCompleted or ExitWithoutFinish. It is -1 when
			// none match, so no item becomes current.
			var currentIndex = cycleConfig.FindIndex(obj => obj.State == CycleCharacterConfigState.NotCompleted || obj.State == CycleCharacterConfigState.ExitWithoutFinish);
			// Stops at the shorter list; surplus items keep their previous state.
			for (int i = 0; i < cycleConfig.Count && i < _items.Count; i++) {
				_items[i].Init(cycleConfig[i], i == currentIndex, charactersOnScene.Find(obj => obj.Character == cycleConfig[i].Character));
			}
		}

		public void ReinitAllPanel()
		{
			_items.ForEach(obj => obj.Reinit());
		}

		public void Lock()
		{
			_items.ForEach(obj => obj.SetColliderState(false));
		}

		public void Unlock()
		{
			_items.ForEach(obj => obj.SetColliderState(true));
		}
	}
}

// Stand-in for the card game's map nodes that hand out items and boosts: the consumable items,
// the backpack node, the trapper's pelt shop, the campfire, and the cards the player picks there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public class ConsumableItemData : ScriptableObject
    {
        public int powerLevel = 1;
        public bool notRandomlyGiven;
    }

    /// <summary>The consumable items: those the parts name, all unlocked.</summary>
    public static class ItemsUtil
    {
        private static readonly string[] Names = { "SquirrelBottle", "SpecialDagger", "GooBottle", "Hourglass", "Scissors", "CuckooClock", "PocketWatch" };
        private static List<ConsumableItemData> allConsumables;

        private static List<ConsumableItemData> AllConsumables => allConsumables ??= Names.Select(n =>
        {
            ConsumableItemData item = ScriptableObject.CreateInstance<ConsumableItemData>();
            item.name = n;
            return item;
        }).ToList();

        public static List<ConsumableItemData> GetUnlockedConsumables() => AllConsumables.ToList();

        public static List<ConsumableItemData> GetUnlockedConsumablesForRegion(RegionData region) => GetUnlockedConsumables();

        public static ConsumableItemData GetConsumableByName(string name) => AllConsumables.FirstOrDefault(i => i.name == name);
    }

    /// <summary>The backpack node; the stand-in has no item choice yet, so the player gets nothing.</summary>
    public class GainConsumablesSequencer : ManagedBehaviour
    {
        public IEnumerator ReplenishConsumables(GainConsumablesNodeData nodeData)
        {
            yield break;
        }
    }

    /// <summary>The trapper's pelt shop.</summary>
    public class BuyPeltsSequencer : ManagedBehaviour { }

    /// <summary>Something on the table the player can click.</summary>
    public class GenericMainInputInteractable : MonoBehaviour
    {
        public void SetEnabled(bool enabled) => this.enabled = enabled;
    }

    /// <summary>The campfire, where a card of the deck is boosted.</summary>
    public class CardStatBoostSequencer : ManagedBehaviour { }

    /// <summary>A slot on the table holding the card picked from the deck.</summary>
    public class SelectCardFromDeckSlot : MonoBehaviour
    {
        public SelectableCard Card { get; set; }
    }

    /// <summary>The lights of the room; light only, so nothing to show here.</summary>
    public class ExplorableAreaManager : Singleton<ExplorableAreaManager>
    {
        public void SetHandLightRange(float range, float duration) { }
        public void SetHangingLightRange(float range, float duration) { }
        public void ResetHandLightRange(float duration) { }
        public void ResetHangingLightRange(float duration) { }
    }

    /// <summary>Runs an action later, on a coroutine of its own.</summary>
    public class CustomCoroutine : Singleton<CustomCoroutine>
    {
        public static void WaitThenExecute(float wait, Action action) => Instance.StartCoroutine(WaitThenExecuteRoutine(wait, action));

        private static IEnumerator WaitThenExecuteRoutine(float wait, Action action)
        {
            yield return new WaitForSeconds(wait);
            action();
        }
    }
}

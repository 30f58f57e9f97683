// Stand-in for the card game's consumable items and the backpack node that hands them out: the
// items (all unlocked), the seeded choice of three, the random item gift.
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

    /// <summary>The consumable items: those the parts name and a few others, all unlocked.</summary>
    public static class ItemsUtil
    {
        /// <summary>Name, power level, and whether the item is never given at random.</summary>
        private static readonly (string name, int powerLevel, bool notRandomlyGiven)[] Items =
        {
            ("SquirrelBottle", 1, false), ("Pliers", 3, false), ("FishHook", 4, false), ("Hourglass", 3, false), ("Scissors", 3, false),
            ("CuckooClock", 4, false), ("PocketWatch", 2, false), ("SpecialDagger", 5, true), ("GooBottle", 2, true), ("SkinningKnife", 3, true)
        };

        private static List<ConsumableItemData> allConsumables;

        private static List<ConsumableItemData> AllConsumables => allConsumables ??= Items.Select(i =>
        {
            ConsumableItemData item = ScriptableObject.CreateInstance<ConsumableItemData>();
            item.name = i.name;
            item.powerLevel = i.powerLevel;
            item.notRandomlyGiven = i.notRandomlyGiven;
            return item;
        }).ToList();

        public static List<ConsumableItemData> GetUnlockedConsumables() => AllConsumables.ToList();

        /// <summary>The items the backpack can offer in the region: every unlocked one that is given at random.</summary>
        public static List<ConsumableItemData> GetUnlockedConsumablesForRegion(RegionData region) => AllConsumables.Where(i => !i.notRandomlyGiven).ToList();

        public static ConsumableItemData GetConsumableByName(string name) => AllConsumables.FirstOrDefault(i => i.name == name);

        /// <summary>An item given at random, picked by the seed.</summary>
        public static ConsumableItemData GetRandomUnlockedConsumable(int randomSeed)
        {
            List<ConsumableItemData> pool = GetUnlockedConsumables().Where(i => !i.notRandomlyGiven).ToList();
            return pool[SeededRandom.Range(0, pool.Count, randomSeed)];
        }
    }

    /// <summary>The backpack node: the player picks one of three items, while the pack has room.</summary>
    public class GainConsumablesSequencer : ManagedBehaviour
    {
        private GameObject backpack;

        /// <summary>The items the player was last offered.</summary>
        public List<ConsumableItemData> ItemChoices { get; private set; } = new List<ConsumableItemData>();

        private void Awake()
        {
            backpack = new GameObject("Backpack");
            backpack.transform.SetParent(transform);
            backpack.AddComponent<Animator>();
            backpack.SetActive(false);
        }

        /// <summary>The backpack opens: a full pack gives nothing, the first time is the tutorial, else a pick; then the map.</summary>
        public IEnumerator ReplenishConsumables(GainConsumablesNodeData nodeData)
        {
            Singleton<ViewManager>.Instance.SwitchToView(View.Consumables);
            backpack.SetActive(true);
            yield return new WaitForSeconds(0.25f);
            if (RunState.Run.consumables.Count == RunState.Run.MaxConsumables)
                yield return FullConsumablesSequence();
            else if (!ProgressionData.LearnedMechanic(MechanicsConcept.UseConsumable))
            {
                yield return TutorialGainConsumables();
                ProgressionData.SetMechanicLearned(MechanicsConcept.UseConsumable);
            }
            else
            {
                yield return RegularGainConsumables(nodeData);
                ProgressionData.SetMechanicLearned(MechanicsConcept.GainConsumable);
            }
            backpack.SetActive(false);
            Singleton<GameFlowManager>.Instance.TransitionToGameState(GameState.Map);
        }

        private IEnumerator FullConsumablesSequence()
        {
            yield return Singleton<TextDisplayer>.Instance.PlayDialogueEvent("GainConsumablesFull", TextDisplayer.MessageAdvanceMode.Input, TextDisplayer.EventIntersectMode.Wait, null, null);
        }

        /// <summary>The items are explained, then picked as on any later visit.</summary>
        private IEnumerator TutorialGainConsumables()
        {
            yield return Singleton<TextDisplayer>.Instance.PlayDialogueEvent("TutorialGainConsumables", TextDisplayer.MessageAdvanceMode.Input, TextDisplayer.EventIntersectMode.Wait, null, null);
            yield return RegularGainConsumables(null);
        }

        /// <summary>Three items are laid out; the player takes the first.</summary>
        private IEnumerator RegularGainConsumables(GainConsumablesNodeData nodeData)
        {
            ItemChoices = GenerateItemChoices(nodeData, SaveManager.SaveFile.GetCurrentRandomSeed());
            yield return new WaitForSeconds(0.25f);
            RunState.Run.consumables.Add(ItemChoices[0].name);
        }

        /// <summary>Three different items of the region, picked by the seed.</summary>
        private List<ConsumableItemData> GenerateItemChoices(GainConsumablesNodeData nodeData, int randomSeed)
        {
            List<ConsumableItemData> pool = ItemsUtil.GetUnlockedConsumablesForRegion(RunState.CurrentMapRegion);
            var choices = new List<ConsumableItemData>();
            while (choices.Count < 3 && pool.Count > 0)
            {
                ConsumableItemData item = pool[SeededRandom.Range(0, pool.Count, randomSeed++)];
                pool.Remove(item);
                choices.Add(item);
            }
            return choices;
        }
    }
}

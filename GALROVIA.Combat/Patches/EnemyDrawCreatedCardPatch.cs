/*
 * Takes over card creation by draw sigils on enemy cards. The prefix on CreateDrawnCard works out
 * which card to make and starts SpawnEnemyCard. That coroutine queues the card in a free opponent
 * slot or, when every slot is queued, merges its stats and new abilities into a random queued card
 * with the same name. Three static sets track pending names, cards awaiting overkill protection
 * and merge targets. SquirrelStrafePatch copies the moving card's non-stat mods onto the card in
 * its slot once the strafe move finishes.
 */
using DiskCardGame;
using HarmonyLib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Patches
{
    [HarmonyPatch]
    public static class EnemyDrawCreatedCardPatch
    {
        /// <summary>
        /// Holds queued cards made by DrawCopyOnDeath or BeesOnHit; each is added one frame after
        /// it is queued.
        /// </summary>
        public static HashSet<PlayableCard> PendingOverkillProtection = new HashSet<PlayableCard>();
        /// <summary>
        /// Holds names whose enemy spawn is in progress: Prefix adds a name and SpawnEnemyCard
        /// removes it. Because this is a set of names, two pending spawns of one card share an
        /// entry, and the first to finish removes it.
        /// </summary>
        public static HashSet<string> PendingCreateCards = new HashSet<string>();
        /// <summary>
        /// Holds queued cards being merged into; a target already listed is not merged again, and
        /// the new card is dropped instead.
        /// </summary>
        public static HashSet<PlayableCard> MergingCards = new HashSet<PlayableCard>();

        [HarmonyPatch(typeof(DrawCreatedCard), "CreateDrawnCard")]
        [HarmonyPrefix]
        public static bool Prefix(DrawCreatedCard __instance)
        {
            PlayableCard owner = GetOwnerCard(__instance);

            // 玩家方保持原版
            if (owner == null)
                return true;

            if (!owner.OpponentCard)
                return true;

            CardInfo drawInfo = GetCardToDraw(__instance);

            // 不识别的子类型，交给原版
            if (drawInfo == null)
                return true;

            PendingCreateCards.Add(drawInfo.name);

            // Only DrawCopyOnDeath and BeesOnHit ask for overkill protection.
            TurnManager.Instance.StartCoroutine(
                SpawnEnemyCard(
                    drawInfo,
                    __instance is DrawCopyOnDeath || __instance is BeesOnHit
                )
            );
            return false;
        }

        /// <summary>
        /// Reads the Card property declared on AbilityBehaviour through reflection. It gives null
        /// when the property is missing or its value is not a PlayableCard.
        /// </summary>
        private static PlayableCard GetOwnerCard(DrawCreatedCard drawer)
        {
            if (drawer == null)
                return null;

            var prop = AccessTools.Property(typeof(AbilityBehaviour), "Card");
            if (prop != null)
                return prop.GetValue(drawer) as PlayableCard;

            return null;
        }



        /// <summary>
        /// DrawCopy and DrawCopyOnDeath clone the owner's CardInfo, and only DrawCopy's clone also
        /// gets a negating mod. BeesOnHit and DrawAnt load the Bee and Ant cards by name, and any
        /// other subtype gives null.
        /// </summary>
        private static CardInfo GetCardToDraw(DrawCreatedCard drawer)
        {
            PlayableCard owner = GetOwnerCard(drawer);
            if (owner == null)
                return null;

            if (drawer is DrawCopy)
            {
                CardInfo copyInfo = owner.Info.Clone() as CardInfo;

                // DrawCopy 的效果是“复制后清除自身复制能力”
                // 这里在复制信息条件阶段就把这个副作用建好
                RemoveDrawCopyAbility(copyInfo);

                return copyInfo;
            }

            if (drawer is DrawCopyOnDeath)
            {
                return owner.Info.Clone() as CardInfo;
            }

            if (drawer is BeesOnHit)
            {
                return CardLoader.GetCardByName("Bee");
            }

            if (drawer is DrawAnt)
            {
                return CardLoader.GetCardByName("Ant");
            }

            return null;
        }

        /// <summary>
        /// Adds a new mod that negates DrawCopy instead of editing the ability list, so the copy
        /// does not carry an active DrawCopy of its own.
        /// </summary>
        private static void RemoveDrawCopyAbility(CardInfo info)
        {
            if (info == null)
                return;

            if (info.Mods == null)
                info.Mods = new List<CardModificationInfo>();

            CardModificationInfo mod = new CardModificationInfo();
            mod.negateAbilities.Add(Ability.DrawCopy);

            info.Mods.Add(mod);
        }

        /// <summary>
        /// Tries the queue first and then a merge; when neither is possible the card is dropped.
        /// Every path after the null check removes the name from PendingCreateCards.
        /// </summary>
        private static IEnumerator SpawnEnemyCard(CardInfo info, bool protectOverkill)
        {
            // 等触发流程稳定下来再做队列/合并操作
            yield return null;

            if (info == null)
                yield break;

            Opponent opponent = TurnManager.Instance.Opponent;
            if (opponent == null)
            {
                PendingCreateCards.Remove(info.name);
                yield break;
            }

            // 1. 优先找空队列格
            CardSlot freeSlot = FindFreeQueueSlot(opponent);

            if (freeSlot != null)
            {
                yield return opponent.QueueCard(
                    info,
                    freeSlot,
                    true,
                    true,
                    true
                );

                if (protectOverkill)
                {
                    // The created card is looked up by its slot after QueueCard finishes, and
                    // AddOverkillProtection records it on a later frame.
                    PlayableCard created = BoardManager.Instance.GetCardQueuedForSlot(freeSlot);

                    if (created != null)
                    {
                        TurnManager.Instance.StartCoroutine(
                            AddOverkillProtection(created)
                        );
                    }
                }
                PendingCreateCards.Remove(info.name);
                yield break;
            }

            // 2. 没空位时，找同名已下达指令的卡
            PlayableCard target = FindSameQueuedCard(opponent, info.name);

            if (target == null)
            {
                PendingCreateCards.Remove(info.name);
                yield break;
            }

            if (MergingCards.Contains(target))
            {
                PendingCreateCards.Remove(info.name);
                yield break;
            }

            MergingCards.Add(target);

            // A throwaway card is spawned only so its Attack, Health and abilities can be read,
            // and it is destroyed right after the merge.
            PlayableCard temp = CardSpawner.SpawnPlayableCard(info);

            if (temp == null)
            {
                MergingCards.Remove(target);
                PendingCreateCards.Remove(info.name);
                yield break;
            }

            MergeCardStats(target, temp);

            UnityEngine.Object.Destroy(temp.gameObject);

            MergingCards.Remove(target);
            PendingCreateCards.Remove(info.name);
        }

        /// <summary>
        /// Returns the first slot in OpponentSlotsCopy order that no queued card targets, or null
        /// when every slot is queued. Only the queue is checked, so a slot with a card already on
        /// the board still counts as free.
        /// </summary>
        private static CardSlot FindFreeQueueSlot(Opponent opponent)
        {
            foreach (CardSlot slot in BoardManager.Instance.OpponentSlotsCopy)
            {
                bool used = opponent.Queue.Exists(
                    x => x != null && x.QueuedSlot == slot
                );

                if (!used)
                    return slot;
            }

            return null;
        }

        /// <summary>
        /// Picks one queued card at random whose Info.name equals the given name. Random.Range with
        /// int bounds excludes the upper bound, so with three matches the index is 0, 1 or 2.
        /// </summary>
        private static PlayableCard FindSameQueuedCard(
            Opponent opponent,
            string name
        )
        {
            List<PlayableCard> candidates = new List<PlayableCard>();

            foreach (PlayableCard card in opponent.Queue)
            {
                if (card == null)
                    continue;

                if (card.Info.name == name)
                    candidates.Add(card);
            }

            if (candidates.Count == 0)
                return null;

            return candidates[UnityEngine.Random.Range(0, candidates.Count)];
        }

        /// <summary>
        /// Folds the source's current Attack, its Health and any abilities the target lacks into
        /// one temporary mod marked fromCardMerge. For example, a 2/3 source with one new ability
        /// adds +2 attack, +3 health and that ability, while a 0/0 source with nothing new adds no
        /// mod.
        /// </summary>
        private static void MergeCardStats(
            PlayableCard target,
            PlayableCard source
        )
        {
            if (target == null || source == null)
                return;

            CardModificationInfo mod = new CardModificationInfo();
            mod.fromCardMerge = true;
            mod.attackAdjustment = source.Attack;
            mod.healthAdjustment = source.Health;
            mod.abilities = new List<Ability>();

            foreach (Ability ability in source.Info.Abilities)
            {
                AddAbility(target, mod, ability);
            }

            if (mod.attackAdjustment == 0 &&
                mod.healthAdjustment == 0 &&
                mod.abilities.Count == 0)
            {
                return;
            }

            target.AddTemporaryMod(mod);
            target.OnStatsChanged();
            target.RenderCard();
        }

        /// <summary>
        /// Skips Ability.None, abilities the target already has and abilities already in the mod,
        /// so each is granted at most once per merge.
        /// </summary>
        private static void AddAbility(
            PlayableCard target,
            CardModificationInfo mod,
            Ability ability
        )
        {
            if (ability == Ability.None)
                return;

            if (target.HasAbility(ability))
                return;

            if (mod.abilities.Contains(ability))
                return;

            mod.abilities.Add(ability);
        }

        /// <summary>
        /// Waits one frame before recording the card; the Unity null check also catches a card
        /// destroyed during that frame.
        /// </summary>
        private static IEnumerator AddOverkillProtection(PlayableCard card)
        {
            yield return null;

            if (card == null)
                yield break;

            PendingOverkillProtection.Add(card);
        }
    }

    /// <summary>
    /// Wraps SquirrelStrafe's post-move coroutine so that mod copying runs only after it has
    /// finished.
    /// </summary>
    [HarmonyPatch(typeof(SquirrelStrafe), "PostSuccessfulMoveSequence")]
    public static class SquirrelStrafePatch
    {
        [HarmonyPostfix]
        private static void Postfix(
            SquirrelStrafe __instance,
            CardSlot cardSlot,
            ref IEnumerator __result
        )
        {
            __result = CopyModsAfterSpawn(__instance, cardSlot, __result);
        }

        private static IEnumerator CopyModsAfterSpawn(
            SquirrelStrafe source,
            CardSlot cardSlot,
            IEnumerator original
        )
        {
            // Steps the original enumerator to its end, passing each yielded value through, before
            // any copying starts.
            while (original.MoveNext())
                yield return original.Current;

            if (source == null || cardSlot == null)
                yield break;

            PlayableCard sourceCard = source.GetComponent<PlayableCard>();
            PlayableCard spawned = cardSlot.Card;

            // Copying needs a different card in the slot from the strafing card; if the slot still
            // holds the source, or either CardInfo is missing, nothing is copied.
            if (sourceCard == null ||
                spawned == null ||
                sourceCard == spawned ||
                sourceCard.Info == null ||
                spawned.Info == null)
            {
                yield break;
            }

            foreach (CardModificationInfo mod in sourceCard.Info.Mods)
            {
                if (mod == null)
                    continue;

                if (mod.nonCopyable)
                    continue;

                // Only sigil changes carry over. A mod with any stat change, such as +1 attack
                // together with an ability, is skipped whole, and so is one granting the strafe
                // ability itself.
                if (mod.attackAdjustment != 0 || mod.healthAdjustment != 0)
                    continue;

                if (mod.abilities != null &&
                    mod.abilities.Contains(source.Ability))
                {
                    continue;
                }

                CardModificationInfo clone =
                    (CardModificationInfo)mod.Clone();

                spawned.Info.Mods.Add(clone);

                if (clone.abilities != null)
                {
                    foreach (Ability ability in clone.abilities)
                    {
                        // Each granted ability is registered with the trigger handler unless a
                        // permanent or temporary mod on the spawned card negates it; this check
                        // includes the clone just added.
                        bool negatedByMod = spawned.Info.Mods.Exists(
                            x => x.negateAbilities.Contains(ability)
                        );

                        bool negatedByTempMod = spawned.TemporaryMods.Exists(
                            x => x.negateAbilities.Contains(ability)
                        );

                        if (!negatedByMod && !negatedByTempMod)
                            spawned.TriggerHandler.AddAbility(ability);
                    }
                }

                // Abilities that the clone negates are removed from the trigger handler.
                if (clone.negateAbilities != null)
                {
                    foreach (Ability ability in clone.negateAbilities)
                    {
                        spawned.TriggerHandler.RemoveAbility(ability);
                    }
                }
            }

            // 这里补上 temp mod 的非 stat 效果。
            List<CardModificationInfo> tempMods =
                new List<CardModificationInfo>(sourceCard.TemporaryMods);

            // Iterates a snapshot of the source's temporary mods with the same three filters;
            // these go through AddTemporaryMod rather than the Info mod list.
            foreach (CardModificationInfo mod in tempMods)
            {
                if (mod == null)
                    continue;

                if (mod.nonCopyable)
                    continue;

                if (mod.attackAdjustment != 0 || mod.healthAdjustment != 0)
                    continue;

                if (mod.abilities != null &&
                    mod.abilities.Contains(source.Ability))
                {
                    continue;
                }

                spawned.AddTemporaryMod((CardModificationInfo)mod.Clone());
            }

            // Refreshes stats and redraws once, after both passes.
            spawned.OnStatsChanged();
            spawned.RenderCard();
        }
    }
}

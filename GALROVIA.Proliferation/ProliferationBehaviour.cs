/*
 * Runs the Proliferation ability. Whenever the card bearing it takes damage while alive, it clones
 * the card's info and adds a mod making the copy 1/1 for 2 Bone with no Blood or Energy cost. A
 * player card's copy goes to hand. An opponent card's copy is queued into the first free opponent
 * queue slot; when none is free, its stats and abilities are merged into a randomly chosen
 * same-named queued card. The static sets on Patches.EnemyDrawCreatedCardPatch are shared with
 * that patch class.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Proliferation
{
    public class ProliferationBehaviour : AbilityBehaviour
    {
        public override DiskCardGame.Ability Ability
        {
            get
            {
                return ProliferationAPI.ability.Id;
            }
        }

        /// <summary>
        /// Triggers on any hit unless the card is gone or already dead; the damage source is
        /// ignored.
        /// </summary>
        public override bool RespondsToTakeDamage(PlayableCard source)
        {
            if (Card == null)
            {
                return false;
            }
            if (Card.Dead)
            {
                return false;
            }
            return true;
        }

        public override IEnumerator OnTakeDamage(PlayableCard source)
        {
            yield return PreSuccessfulTriggerSequence();

            // Checked again after the trigger sequence, because the card's state can change while
            // that sequence is yielded.
            if (Card == null || Card.Dead || Card.Info == null)
            {
                yield break;
            }

            CardInfo cloneInfo = Card.Info.Clone() as CardInfo;
            if (cloneInfo == null)
            {
                yield break;
            }

            // Adjustments are differences from the clone's current values, so the copy always
            // lands on the same stats: for a 3/4 costing 1 Blood and no Bone, the mod holds -2
            // attack, -3 health, +2 Bone and -1 Blood.
            CardModificationInfo statMod = new CardModificationInfo();
            statMod.attackAdjustment = 1 - cloneInfo.Attack;
            statMod.healthAdjustment = 1 - cloneInfo.Health;
            statMod.bonesCostAdjustment = 2 - cloneInfo.BonesCost;
            statMod.bloodCostAdjustment = 0 - cloneInfo.BloodCost;
            statMod.energyCostAdjustment = 0 - cloneInfo.EnergyCost;

            if (cloneInfo.Mods == null)
            {
                cloneInfo.Mods = new List<CardModificationInfo>();
            }
            cloneInfo.Mods.Add(statMod);

            // For a player card, the view is first switched back to default, with short pauses,
            // before the copy is spawned into hand.
            if (!Card.OpponentCard)
            {
                if (ViewManager.Instance.CurrentView != View.Default)
                {
                    yield return new WaitForSeconds(0.2f);
                    ViewManager.Instance.SwitchToView(View.Default, false, false);
                    yield return new WaitForSeconds(0.2f);
                }

                yield return CardSpawner.Instance.SpawnCardToHand(cloneInfo, null);
                // Ending here keeps the opponent path and LearnAbility from running for player
                // cards.
                yield break;
            }

            yield return SpawnEnemyCopy(cloneInfo);
            yield return LearnAbility(0.1f);
        }

        /// <summary>
        /// Prefers a free queue slot; only when every slot is taken does it merge into an existing
        /// queued card, and with no match the copy is dropped.
        /// </summary>
        private IEnumerator SpawnEnemyCopy(CardInfo info)
        {
            if (info == null)
            {
                yield break;
            }

            Opponent opponent = TurnManager.Instance.Opponent;
            if (opponent == null)
            {
                yield break;
            }

            CardSlot freeSlot = FindFreeQueueSlot(opponent);
            if (freeSlot != null)
            {
                yield return opponent.QueueCard(info, freeSlot, true, true, true);
                // The created card is found again by its slot and added to
                // PendingOverkillProtection; if the lookup returns null, it is not tracked.
                PlayableCard created = BoardManager.Instance.GetCardQueuedForSlot(freeSlot);
                if (created != null)
                {
                    Patches.EnemyDrawCreatedCardPatch.PendingOverkillProtection.Add(created);
                }
                yield break;
            }

            PlayableCard same = FindSameQueuedCard(opponent, info.name);
            if (same == null)
            {
                yield break;
            }
            // MergingCards marks a target while a merge into it is in progress; a target already
            // in the set is skipped, so merges into one card never overlap.
            if (Patches.EnemyDrawCreatedCardPatch.MergingCards.Contains(same))
            {
                yield break;
            }

            Patches.EnemyDrawCreatedCardPatch.MergingCards.Add(same);
            // A temporary card is built only so its stats and abilities can be read; it is
            // destroyed afterward, and the target is unmarked on both the failure and the success
            // path.
            PlayableCard temp = CardSpawner.SpawnPlayableCard(info);
            if (temp == null)
            {
                Patches.EnemyDrawCreatedCardPatch.MergingCards.Remove(same);
                yield break;
            }

            MergeCardStats(same, temp);
            Object.Destroy(temp.gameObject);
            Patches.EnemyDrawCreatedCardPatch.MergingCards.Remove(same);
        }

        /// <summary>
        /// Returns the first slot, in OpponentSlotsCopy order, that no non-null queued card claims
        /// as its QueuedSlot, or null when all are claimed.
        /// </summary>
        private CardSlot FindFreeQueueSlot(Opponent opponent)
        {
            foreach (CardSlot slot in BoardManager.Instance.OpponentSlotsCopy)
            {
                bool occupied = opponent.Queue.Exists(delegate(PlayableCard x)
                {
                    return x != null && x.QueuedSlot == slot;
                });
                if (!occupied)
                {
                    return slot;
                }
            }
            return null;
        }

        private PlayableCard FindSameQueuedCard(Opponent opponent, string name)
        {
            List<PlayableCard> candidates = new List<PlayableCard>();
            foreach (PlayableCard item in opponent.Queue)
            {
                if (item == null)
                {
                    continue;
                }
                if (item.Info.name == name)
                {
                    candidates.Add(item);
                }
            }
            if (candidates.Count == 0)
            {
                return null;
            }
            // The int overload of Random.Range excludes the upper bound, so any index from 0 to
            // Count-1 can be picked.
            return candidates[UnityEngine.Random.Range(0, candidates.Count)];
        }

        /// <summary>
        /// Adds the source's current attack and health on top of the target's (a 1/1 copy gives
        /// +1/+1), plus each source ability the target lacks, skipping None and repeats.
        /// </summary>
        private void MergeCardStats(PlayableCard target, PlayableCard source)
        {
            if (target == null || source == null)
            {
                return;
            }

            CardModificationInfo mod = new CardModificationInfo();
            mod.fromCardMerge = true;
            mod.attackAdjustment = source.Attack;
            mod.healthAdjustment = source.Health;
            mod.abilities = new List<Ability>();

            foreach (Ability ability in source.Info.Abilities)
            {
                if (ability == Ability.None || target.HasAbility(ability) || mod.abilities.Contains(ability))
                {
                    continue;
                }
                mod.abilities.Add(ability);
            }

            // When nothing would change, no mod is added and the card is not redrawn.
            if (mod.attackAdjustment == 0 && mod.healthAdjustment == 0 && mod.abilities.Count == 0)
            {
                return;
            }

            target.AddTemporaryMod(mod);
            target.OnStatsChanged();
            target.RenderCard();
        }
    }
}

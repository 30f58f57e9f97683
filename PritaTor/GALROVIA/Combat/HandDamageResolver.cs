/*
 * Applies damage to a card in the player's hand outside the board's normal combat path, playing
 * its hit or death sequence and firing its triggers directly.
 */
using System.Collections;
using HarmonyLib;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Combat
{
    public static class HandDamageResolver
    {
        /// <summary>
        /// damageTaken is raised first so TakeDamage responders see the new health, and a card left
        /// above zero health only plays its hit animation. Otherwise the card is marked dead and
        /// animated, gives one bone on the first player slot, fires its own Die trigger and then
        /// the global OtherCardDie trigger, and is removed from the hand and destroyed, in that
        /// order.
        /// </summary>
        public static IEnumerator Deal(PlayableCard card, int damage, PlayableCard attacker)
        {
            if (card == null) yield break;

            card.Status.damageTaken += damage;

            if (card.TriggerHandler.RespondsToTrigger(Trigger.TakeDamage, attacker))
                yield return card.TriggerHandler.OnTrigger(Trigger.TakeDamage, attacker);

            if (card.Health > 0)
            {
                if (card.Anim != null) card.Anim.PlayHitAnimation();
                yield break;
            }

            card.Dead = true;
            if (card.Anim != null)
            {
                card.Anim.PlayDeathAnimation(true);
                yield return new WaitForSeconds(1f);
            }
            
            BoardManager board = Singleton<BoardManager>.Instance;
            if (Singleton<ResourcesManager>.Instance != null && board != null && board.PlayerSlotsCopy.Count > 0)
                yield return Singleton<ResourcesManager>.Instance.AddBones(1, board.PlayerSlotsCopy[0]);
            
            if (card.TriggerHandler.RespondsToTrigger(Trigger.Die, false, attacker))
                yield return card.TriggerHandler.OnTrigger(Trigger.Die, false, attacker);
                
            // Uses board.PlayerSlotsCopy[0], so it relies on the board and its first slot being
            // present.
            if (Singleton<GlobalTriggerHandler>.Instance != null)
                yield return Singleton<GlobalTriggerHandler>.Instance.TriggerAll(
                    Trigger.OtherCardDie,
                    false,
                    new object[] { card, board.PlayerSlotsCopy[0], true, attacker });
                
            if (Singleton<PlayerHand>.Instance != null)
                Singleton<PlayerHand>.Instance.CardsInHand.Remove(card);
                
            // Destroying the object last lets every trigger above still read the card.
            Object.Destroy(card.gameObject);
        }
    }
}

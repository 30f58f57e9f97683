using DiskCardGame;
using System.Collections;
using UnityEngine;

namespace GALROVIA.Combat
{
    public static class ExtraCombatBridge
    {
        /// <summary>
        /// Static and overwritten by every attack, so it only holds the latest attack's damage.
        /// </summary>
        public static int DamageThisAttack = 0;

        public static CombatPhaseManager Manager;

        public static IEnumerator ExecuteAttack(
        CardSlot attacker,
        CardSlot target)
        {
            Manager =
                Singleton<CombatPhaseManager>.Instance;

            if (Manager == null)
                yield break;

            if (attacker == null ||
                target == null ||
                attacker.Card == null ||
                attacker.Card.Dead)
            {
                yield break;
            }

            /*
             记录本次攻击总伤害
             */
            DamageThisAttack = 0;

            // Damage is measured as the change in the phase total around the attack; for example 4
            // before and 7 after gives 3.
            int before =
                Manager.DamageDealtThisPhase;

            /*
             走原版完整攻击流程
             */
            yield return Manager.SlotAttackSlot(
                attacker,
                target,
                0f
            );

            DamageThisAttack =
                Manager.DamageDealtThisPhase
                - before;

            // The damage is only queued here; the scale does not move until ExtraDamageQueue
            // resolves it. Zero damage is dropped by Add.
            ExtraDamageQueue.Add(
                attacker.IsPlayerSlot,
                DamageThisAttack
            );
        }
    }
}

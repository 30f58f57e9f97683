using DiskCardGame;
using Pixelplacement;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.Combat
{
    public static class ExtraDamageResolver
    {
        public static IEnumerator Resolve(
            bool playerAttack,
            int damage)
        {
            if (damage <= 0)
            {
                yield break;
            }

            yield return new WaitForSeconds(0.4f);

            yield return SwitchToCombatView();

            yield return MoveOriginalWeights(
                playerAttack);

            // Only player attacks can overflow; damage from opponent attacks always goes onto the
            // scale in full.
            int excessDamage = 0;

            if (playerAttack)
            {
                // Overflow is damage past a balance of 5. For example, with balance 3 and 4
                // damage, 2 goes to the scale and 2 becomes currency.
                excessDamage =
                    LifeManager
                        .Instance
                        .Balance +
                    damage -
                    5;

                excessDamage =
                    Mathf.Max(
                        0,
                        excessDamage);
            }

            int scaleDamage =
                damage -
                excessDamage;

            if (scaleDamage > 0)
            {
                yield return
                    LifeManager.Instance
                    .ShowDamageSequence(
                        scaleDamage,
                        scaleDamage,
                        !playerAttack);
            }

            // The non-short-circuit & still gives the right result here because both sides are
            // plain bools.
            if (excessDamage > 0 &
                playerAttack)
            {
                // The full excess is added to currency, but ShowGain only animates up to 20 of it.
                RunState.Run.currency +=
                    excessDamage;

                yield return
                    ShowCurrencyGain(
                        excessDamage);
            }
        }

        private static IEnumerator SwitchToCombatView()
        {
            if (ViewManager.Instance == null)
            {
                yield break;
            }

            ViewManager.Instance
                .SwitchToView(
                    BoardManager.Instance
                        .CombatView,
                    false,
                    false);

            yield return new WaitForSeconds(0.1f);
        }

        private static IEnumerator ShowCurrencyGain(
            int amount)
        {
            if (
                ViewManager.Instance != null &&
                BoardManager.Instance != null)
            {
                ViewManager.Instance
                    .SwitchToView(
                        BoardManager.Instance
                            .DefaultView,
                        false,
                        false);

                yield return new WaitForSeconds(0.25f);
            }

            if (
                CurrencyBowl.Instance != null)
            {
                yield return
                    CurrencyBowl.Instance
                    .ShowGain(
                        Mathf.Min(
                            20,
                            amount),
                        false);
            }
        }

        /// <summary>
        /// Moves the manager's leftover damage weights onto the scale side being damaged and
        /// destroys them, so the damage does not leave stray weights on the board.
        /// </summary>
        private static IEnumerator MoveOriginalWeights(
            bool playerAttack)
        {
            var manager =
                CombatPhaseManager.Instance
                    as CombatPhaseManager3D;

            if (manager == null)
            {
                yield break;
            }

            // damageWeights is private, so it is read by reflection; if the field cannot be found
            // this step is skipped and damage still resolves.
            var field =
                typeof(CombatPhaseManager3D)
                    .GetField(
                        "damageWeights",
                        BindingFlags.NonPublic |
                        BindingFlags.Instance);

            if (field == null)
            {
                yield break;
            }

            var weights =
                field.GetValue(manager) as
                List<Transform>;

            if (weights == null ||
                weights.Count == 0)
            {
                yield break;
            }

            if (LifeManager.Instance.Scales3D == null)
            {
                yield break;
            }

            Vector3 scalePos =
                playerAttack
                    ? LifeManager.Instance.Scales3D.OpponentSide
                    : LifeManager.Instance.Scales3D.PlayerSide;

            foreach (Transform weight in weights)
            {
                if (weight == null)
                {
                    continue;
                }

                Tween.Position(
                    weight,
                    scalePos,
                    0.2f,
                    0f,
                    Tween.EaseOut);

                Object.Destroy(
                    weight.gameObject,
                    0.2f);

                yield return new WaitForSeconds(0.02f);
            }

            // Clearing the live list stops the manager from using weights that have already been
            // scheduled for destruction.
            weights.Clear();

            yield return new WaitForSeconds(0.25f);
        }
    }
}

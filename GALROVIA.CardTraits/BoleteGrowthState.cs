/*
 * A per-card component holding a growth form, clamped to 0–2, and a healing counter. Evolving by
 * healing requires form 1 and at least 2 accumulated healing, and the counter keeps growing until
 * ResetHealing clears it.
 */
using DiskCardGame;
using UnityEngine;
namespace GALROVIA.CardTraits
{
    public class BoleteGrowthState : MonoBehaviour
    {
        public PlayableCard Card => GetComponent<PlayableCard>();
         
        public int Form = 0;

        public int HealingProgress = 0;

        public void SetForm(int value)
        {
            Form = Mathf.Clamp(value, 0, 2);
        }

        public void AddHealing(int amount)
        {
            HealingProgress += amount;
        }

        public bool CanEvolveByHealing()
        {
            return Form == 1 && HealingProgress >= 2;
        }

        public void ResetHealing()
        {
            HealingProgress = 0;
        }
    }
}

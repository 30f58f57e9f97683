/*
 * A trait behaviour that only carries the BloodDevourer ID constant and adds no hooks.
 */
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    public class BloodDevourerTrait : CardTraitBehaviour
    {
        public const string Trait = CardTraitIds.BloodDevourer;
    }
}

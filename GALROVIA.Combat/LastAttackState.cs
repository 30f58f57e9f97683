using DiskCardGame;

namespace GALROVIA.Combat
{
    /// <summary>
    /// Holds the card from the most recent SlotAttackSequence; OverkillPatch reads it as the source
    /// of overkill damage.
    /// </summary>
    public static class LastAttackState
    {
        public static PlayableCard
            Attacker;

        public static CardSlot AttackSlot;

        public static void Start(
        PlayableCard attacker,
        CardSlot slot)
        {
            Attacker = attacker;
            AttackSlot = slot;
        }

        public static void Clear()
        {
            Attacker = null;

            AttackSlot = null;
        }
    }
}

using DiskCardGame;

namespace GALROVIA.WolfJackal
{
    public static class WolfAndJackalAttackPatch
    {
        /// <summary>
        /// A wolf is a card of the Canine tribe; ExtraAttackState doubles the extra attacks it gets.
        /// </summary>
        public static bool HasWolf(PlayableCard card)
        {
            return card != null && card.Info != null && card.Info.IsOfTribe(Tribe.Canine);
        }
    }
}

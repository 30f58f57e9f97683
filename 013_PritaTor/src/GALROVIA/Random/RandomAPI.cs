using DiskCardGame;

namespace GALROVIA.Random
{
    public static class RandomAPI
    {
        /// <summary>The Random sigil, set when the ringfort plugin registers it; None until then.</summary>
        public static Ability RandomAbility;
    }

    public class RandomBehaviour : AbilityBehaviour
    {
        public override Ability Ability => RandomAPI.RandomAbility;
    }
}

using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.RedirectStrike
{
    public static class RedirectStrikeAPI
    {
        /// <summary>The Redirect Strike sigil, set when the ringfort plugin registers it.</summary>
        public static AbilityManager.FullAbility ability;
    }

    public class RedirectStrikeBehaviour : AbilityBehaviour
    {
        public override Ability Ability => RedirectStrikeAPI.ability.Id;
    }
}

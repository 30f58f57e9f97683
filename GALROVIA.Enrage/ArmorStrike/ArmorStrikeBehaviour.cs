/*
 * Ties this behaviour to the ability id stored by ArmorStrikeAPI.Init.
 */
using DiskCardGame;

namespace GALROVIA.ArmorStrike;

public class ArmorStrikeBehaviour : AbilityBehaviour
{
    public override Ability Ability
    {
        get
        {
            return ArmorStrikeAPI.ArmorStrikeAbility;
        }
    }
}

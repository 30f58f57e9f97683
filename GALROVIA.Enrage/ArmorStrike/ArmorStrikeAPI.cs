/*
 * Registers the Armor Strike ability's rulebook entry, icon and behaviour type under the GALROVIA
 * id. The resulting Ability value is kept in ArmorStrikeAbility, which ArmorStrikeBehaviour
 * returns as its Ability, so Init must run before any card carrying the behaviour is used.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.ArmorStrike;

public static class ArmorStrikeAPI
{
    public static AbilityManager.FullAbility ability;
    public static Ability ArmorStrikeAbility;

    public static void Init()
    {
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

        info.name = "Armor Strike";
        info.rulebookName = "Armor Strike";

        info.metaCategories = new List<AbilityMetaCategory>
        {
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        };

        info.powerLevel = 4;
        info.opponentUsable = false;
        info.canStack = false;

        Texture icon =
            TextureHelper.GetImageAsTexture(
                "GalroVia_ArmorStrike.png",
                FilterMode.Point
            );

        // The description lives in a non-public field and is set through reflection; if the field
        // is not found, the text is left unset.
        FieldInfo descriptionField =
            typeof(AbilityInfo)
            .GetField(
                "rulebookDescription",
                BindingFlags.NonPublic | BindingFlags.Instance
            );

        if (descriptionField != null)
        {
            descriptionField.SetValue(
                info,
                "When [creature] attacks, it attacks once more for each layer of Armor."
            );
        }

        ability = AbilityManager.Add(
            "GALROVIA",
            info,
            typeof(ArmorStrikeBehaviour),
            icon
        );

        // Read after Add so it holds whatever value registration left on info.
        ArmorStrikeAbility = info.ability;
    }
}

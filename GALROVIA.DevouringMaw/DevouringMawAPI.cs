/*
 * Builds the rulebook entry for a sigil the opponent cannot use and registers it with the ability
 * manager, together with its behaviour class and icon texture. The stored registration result is
 * where the behaviour reads its Ability id.
 */
using GALROVIA.DevouringMaw;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.DevouringMaw;

public static class DevouringMawAPI
{
    public static AbilityManager.FullAbility ability;

    public static void Init() {
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.name = "Devouring Maw";
        info.rulebookName = "Devouring Maw";
        info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook };
        info.powerLevel = 5;
        info.opponentUsable = false;
        Texture texture = TextureHelper.GetImageAsTexture("GalroVia_Devouring_Maw.png", FilterMode.Point);
        // The description field is non-public, so it is set through reflection; if the field is
        // not found, the ability is registered without that description.
        var field = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        if (field != null) {
            field.SetValue(info, "When [creature] kills a creature, it gains that creature's Power, Health, and sigils.");
        }
        // The ability is registered under the "GALROVIA" prefix, and its Id is what
        // DevouringMawBehaviour.Ability returns, so Init must run before any card uses the
        // behaviour.
        ability = AbilityManager.Add(
            "GALROVIA",
            info,
            typeof(DevouringMawBehaviour),
            texture
        );
    }
}

/*
 * Builds the Forced March ability and registers it with the game. Init fills an AbilityInfo with
 * its rulebook name, categories, power level and flags, and loads a card icon plus an optional
 * pixel icon. It then writes the rulebook text through reflection, registers everything under the
 * GALROVIA prefix bound to ForcedMarchBehaviour, and stores the result in both static fields. Init
 * must run before either field is read.
 */
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.ForcedMarch;

public static class ForcedMarchAPI
{
    public static AbilityManager.FullAbility ability;
    public static Ability ForcedMarchAbility;
    public static void Init()
    {
        AbilityInfo ab = ScriptableObject.CreateInstance<AbilityInfo>();
        ab.name = "Forced March";
        ab.rulebookName = "Forced March";
        ab.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory> { 
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
            };
        ab.powerLevel = 3;
        ab.opponentUsable = true;
        ab.canStack = false;

        Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Forced_March.png", FilterMode.Point);
        Texture2D pxIcon = TextureHelper.GetImageAsTexture("GalroVia_Forced_March_px.png", FilterMode.Point);
        if (pxIcon != null)
        {
            // The sprite spans the whole texture with a centred pivot, and it is built only when
            // the pixel image loads.
            ab.pixelIcon = Sprite.Create(pxIcon, new Rect(0f, 0f, pxIcon.width, pxIcon.height), new Vector2(0.5f, 0.5f));
        }

        // rulebookDescription is set through reflection as a non-public instance field; if the
        // lookup returns null, the text is skipped without an error.
        FieldInfo rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        if (rulebookField != null)
        {
            rulebookField.SetValue(ab, "When a friendly creature moves, [creature] gains 1 Power until the end of its next turn.");
        }

        ability = AbilityManager.Add("GALROVIA", ab, typeof(ForcedMarchBehaviour), icon);
        // The id is read from ab after Add, because Add assigns the new ability id to the info it
        // registers.
        ForcedMarchAbility = ab.ability;
    }
}

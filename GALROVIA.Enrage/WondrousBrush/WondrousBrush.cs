/*
 * Defines Wondrous Brush: when its card kills another creature, it gains Power and Health equal to
 * the number of sigils the victim had. RespondsToOtherCardDie passes only deaths where this card
 * is the killer. OnOtherCardDie then counts the victim's sigils with GetSigilCount and applies a
 * single temporary mod of +N/+N. WondrousBrushAPI.Init must run before the behaviour reads its id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.WondrousBrush;

public static class WondrousBrushAPI
{
    public static AbilityManager.FullAbility ability;
    public static void Init()
    {
        AbilityInfo ab = ScriptableObject.CreateInstance<AbilityInfo>();
        ab.name = "Wondrous Brush";
        ab.rulebookName = "Wondrous Brush";
        ab.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
        ab.powerLevel = 5;
        ab.opponentUsable = false;
        ab.canStack = false;

        Texture icon = TextureHelper.GetImageAsTexture("GalroVia_WondrousBrush.png", FilterMode.Point);
        FieldInfo rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
        if (rulebookField != null)
        {
            rulebookField.SetValue(ab, "When [creature] kills another creature, it gains Power and Health equal to the number of sigils that creature had.");
        }

        ability = AbilityManager.Add("GALROVIA", ab, typeof(WondrousBrushBehaviour), icon);
    }
}

public class WondrousBrushBehaviour : ExtendedAbilityBehaviour
{
    public override Ability Ability => WondrousBrushAPI.ability.Id;

    public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        if (Card == null || Card.Dead || !Card.OnBoard)
            return false;
        return killer == Card;
    }

    public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        // With a null victim there is nothing to count, so the trigger is skipped entirely.
        if (card == null)
            yield break;

        yield return PreSuccessfulTriggerSequence();

        int count = GetSigilCount(card);
        // A victim with no sigils adds no mod, but the learn step below still runs.
        if (count > 0)
        {
            CardModificationInfo mod = new CardModificationInfo();
            mod.attackAdjustment = count;
            mod.healthAdjustment = count;
            Card.AddTemporaryMod(mod);
            Card.RenderCard();
            Card.Anim.LightNegationEffect();
        }

        yield return LearnAbility(0.25f);
    }

    /// <summary>
    /// The count is Info.Abilities plus the abilities listed in each temporary mod, with repeats
    /// counted; the negateAbilities lists are not read. Example: two base sigils and one mod adding
    /// one sigil give 3, so the killer gains +3/+3.
    /// </summary>
    private int GetSigilCount(PlayableCard card)
    {
        int count = 0;
        if (card.Info != null && card.Info.Abilities != null)
        {
            count += card.Info.Abilities.Count;
        }
        if (card.TemporaryMods != null)
        {
            foreach (CardModificationInfo mod in card.TemporaryMods)
            {
                if (mod != null && mod.abilities != null)
                {
                    count += mod.abilities.Count;
                }
            }
        }
        return count;
    }
}

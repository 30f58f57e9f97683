/*
 * Defines Osteophagia, an activated ability that only the player can use; each click costs one
 * bone and gives its card 1 Health. OsteophagiaAPI.Init registers the ability and must run before
 * the behaviour reads its id. StartingBonesCost sets the one-bone price, which the
 * ExtendedActivatedAbilityBehaviour base class handles. Activate runs the effect only after
 * checking that the card is alive and on the board.
 */
using System.Collections;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Osteophagia;

public static class OsteophagiaAPI
{
    public static AbilityManager.FullAbility ability;
    public static Ability OsteophagiaAbility;

    public static void Init()
    {
        AbilityInfo ab = ScriptableObject.CreateInstance<AbilityInfo>();
        ab.name = "Osteophagia";
        ab.rulebookName = "Osteophagia";
        ab.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory> {
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        };
        ab.powerLevel = 1;
        ab.opponentUsable = false;
        ab.canStack = false;
        ab.activated = true;

        Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Osteophagia.png", FilterMode.Point);
        FieldInfo rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
        if (rulebookField != null)
        {
            rulebookField.SetValue(ab, "When you click [creature], consume 1 bone and gain 1 Health.");
        }

        ability = AbilityManager.Add("GALROVIA", ab, typeof(OsteophagiaBehaviour), icon);
        OsteophagiaAbility = ability.Id;
    }
}

public class OsteophagiaBehaviour : ExtendedActivatedAbilityBehaviour
{
    public override Ability Ability => OsteophagiaAPI.ability.Id;

    /// <summary>
    /// The bone price is charged by the base class; Activate itself never touches the bone count.
    /// </summary>
    public override int StartingBonesCost => 1;

    public override IEnumerator Activate()
    {
        if (Card == null || Card.Dead || !Card.OnBoard)
            yield break;

        yield return PreSuccessfulTriggerSequence();

        // The constructor arguments are 0 attack and 1 health. Each click adds a separate
        // temporary mod, so three clicks give +3 Health.
        CardModificationInfo mod = new CardModificationInfo(0, 1);
        Card.AddTemporaryMod(mod);
        if (Card.Anim != null)
        {
            Card.Anim.LightNegationEffect();
        }

        yield return LearnAbility(0.25f);
    }
}

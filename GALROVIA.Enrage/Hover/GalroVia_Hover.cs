/*
 * Defines Hover, an activated ability that only the player can use and that toggles Flying on its
 * own card. HoverAPI.Init registers the ability and must run first, because HoverBehaviour reads
 * its id from HoverAPI.ability. On a click, the behaviour checks that the card is alive and on the
 * board, plays the trigger sequence, and checks again. It then adds a temporary mod that either
 * negates Flying or grants it, chosen from the card's state at that moment.
 */
using System.Collections;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Hover;

public static class HoverAPI
{
    public static AbilityManager.FullAbility ability;
    public static Ability HoverAbility;

    public static void Init()
    {
        AbilityInfo ab = ScriptableObject.CreateInstance<AbilityInfo>();
        ab.name = "Hover";
        ab.rulebookName = "Hover";
        ab.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory> {
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        };
        ab.powerLevel = 1;
        ab.opponentUsable = false;
        ab.canStack = false;
        ab.activated = true;

        Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Hover.png", FilterMode.Point);
        FieldInfo rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
        if (rulebookField != null)
        {
            rulebookField.SetValue(ab, "When you click [creature], toggle its Airborne ability.");
        }

        ability = AbilityManager.Add("GALROVIA", ab, typeof(HoverBehaviour), icon);
        // Unlike some sibling abilities, the id is read from the returned FullAbility rather than
        // from ab.
        HoverAbility = ability.Id;
    }
}

public class HoverBehaviour : ExtendedActivatedAbilityBehaviour
{
    public override Ability Ability => HoverAPI.ability.Id;

    public override IEnumerator Activate()
    {
        if (Card == null || Card.Dead || !Card.OnBoard)
            yield break;

        yield return PreSuccessfulTriggerSequence();

        // The card is checked again because it can die or leave the board while the trigger
        // sequence is running.
        if (Card == null || Card.Dead || !Card.OnBoard)
            yield break;

        CardModificationInfo mod = new CardModificationInfo();
        mod.singletonId = "GALROVIA_Hover_Toggle";
        // The toggle is decided from HasAbility at click time. A card that flies gets a mod that
        // negates Flying; one that doesn't gets a mod that grants it.
        if (Card.HasAbility(Ability.Flying))
        {
            mod.negateAbilities = new System.Collections.Generic.List<Ability> { Ability.Flying };
        }
        else
        {
            mod.abilities = new System.Collections.Generic.List<Ability> { Ability.Flying };
        }
        Card.AddTemporaryMod(mod);

        // The card is redrawn before the learn step so that the sigil change is visible right
        // away.
        Card.RenderCard();
        yield return LearnAbility(0.25f);
    }
}

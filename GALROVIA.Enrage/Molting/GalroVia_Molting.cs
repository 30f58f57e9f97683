/*
 * Defines Molting, an ability that switches its card between two phases at the end of each of its
 * owner's turns. In one phase the card takes 1 extra damage from each hit. At the next turn end
 * that phase ends and the card gains Armored, or a point of GALROVIA_LifeShield if it carries the
 * BloodBoleteArmor trait. MoltingBehaviour keeps the phase in molting, raises incoming damage
 * through IModifyDamageTaken while molting is set, and flips it in ProcessTurnEnd. Each instance
 * lists itself in the static ActiveMolting while its object exists, and OnWaterborneTurnEnd is a
 * public entry point into the same turn-end step.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Molting;

public static class MoltingAPI
{
    public static AbilityManager.FullAbility ability;
    public static void Init()
    {
        AbilityInfo ab = ScriptableObject.CreateInstance<AbilityInfo>();
        ab.name = "Molting";
        ab.rulebookName = "Molting";
        ab.metaCategories = new List<AbilityMetaCategory> {
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        };
        ab.powerLevel = 3;
        ab.opponentUsable = false;
        ab.canStack = false;

        Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Molting.png", FilterMode.Point);
        FieldInfo rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
        if (rulebookField != null)
        {
            rulebookField.SetValue(ab, "At the end of the turn, [creature] takes 1 additional damage. At the end of the next turn, remove this effect and gain Armored. This repeats.");
        }

        ability = AbilityManager.Add("GALROVIA", ab, typeof(MoltingBehaviour), icon);
    }
}

public class MoltingBehaviour : ExtendedAbilityBehaviour, InscryptionAPI.Triggers.IModifyDamageTaken
{
    /// <summary>
    /// Each instance adds itself in Awake and removes itself in OnDestroy. Entries can therefore
    /// belong to cards that are dead or not on the board; IsActiveForMolting tells the live ones
    /// apart.
    /// </summary>
    public static List<MoltingBehaviour> ActiveMolting = new List<MoltingBehaviour>();

    /// <summary>
    /// This is true during the extra-damage phase. It starts false, so the first qualifying turn
    /// end enters that phase.
    /// </summary>
    private bool molting;
    /// <summary>
    /// This flag blocks re-entry while ProcessTurnEnd is still running, since that method is
    /// reachable from both OnTurnEnd and OnWaterborneTurnEnd.
    /// </summary>
    private bool processingTurnEnd;

    public override Ability Ability => MoltingAPI.ability.Id;

    private void Awake()
    {
        RegisterMolting();
    }

    private void RegisterMolting()
    {
        // The Contains check keeps at most one entry per instance.
        if (!ActiveMolting.Contains(this))
        {
            ActiveMolting.Add(this);
        }
    }

    private void RemoveMolting()
    {
        ActiveMolting.Remove(this);
    }

    private void OnDestroy()
    {
        RemoveMolting();
    }

    public bool IsActiveForMolting()
    {
        return Card != null && !Card.Dead;
    }

    public bool RespondsToModifyDamageTaken(PlayableCard card, int damage, PlayableCard attacker, int amount)
    {
        // Only damage dealt to this behaviour's own card is changed, and only while that card is
        // alive and on the board.
        if (Card == null || Card.Dead || !Card.OnBoard || card != Card)
            return false;
        return molting;
    }

    public int OnModifyDamageTaken(PlayableCard card, int damage, PlayableCard attacker, int amount)
    {
        if (!molting)
            return damage;
        // The method adds exactly one point, so a hit of 2 becomes 3.
        return damage + 1;
    }

    public override bool RespondsToTurnEnd(bool playerTurnEnd)
    {
        // While processingTurnEnd is set, no second turn-end trigger is accepted.
        if (Card == null || Card.Dead || !Card.OnBoard || processingTurnEnd)
            return false;
        bool isPlayerCard = !Card.OpponentCard;
        // The ability fires only at its owner's turn end: a player card when playerTurnEnd is
        // true, an opponent card when it is false.
        return playerTurnEnd == isPlayerCard;
    }

    public override IEnumerator OnTurnEnd(bool playerTurnEnd)
    {
        yield return ProcessTurnEnd();
    }

    public IEnumerator OnWaterborneTurnEnd(bool playerTurnEnd)
    {
        if (!IsActiveForMolting())
            yield break;

        // This uses the same owner filter as RespondsToTurnEnd, but it does not require the card
        // to be on the board.
        bool isPlayerCard = !Card.OpponentCard;
        if (playerTurnEnd != isPlayerCard)
            yield break;

        yield return ProcessTurnEnd();
    }

    private IEnumerator ProcessTurnEnd()
    {
        if (Card == null || Card.Dead || processingTurnEnd)
            yield break;

        // The flag is set before the first yield, and the finally block clears it on every exit,
        // including the early yield breaks inside the try.
        processingTurnEnd = true;

        try
        {
            yield return PreSuccessfulTriggerSequence();

            if (Card == null || Card.Dead)
                yield break;

            if (molting)
            {
                molting = false;
                // Cards carrying this trait get one point on an GALROVIA_LifeShield component,
                // added if absent, instead of the Armored sigil.
                if (GALROVIA.CardTraits.CardTraitAPI.HasCardTrait(Card, GALROVIA.CardTraits.CardTraitIds.BloodBoleteArmor))
                {
                    var shield = Card.GetComponent<GALROVIA_LifeShield>();
                    if (shield == null)
                    {
                        shield = Card.gameObject.AddComponent<GALROVIA_LifeShield>();
                    }
                    shield.AddShield(1);
                }
                else
                {
                    // Ability.DeathShield is the Armored sigil. Each full cycle adds another
                    // temporary mod that carries it.
                    CardModificationInfo armor = new CardModificationInfo(Ability.DeathShield);
                    Card.AddTemporaryMod(armor);
                }
                if (Card.Anim != null)
                {
                    Card.Anim.LightNegationEffect();
                }
                Card.RenderCard();
                // After waiting one frame, the code checks again that the card survived before
                // refreshing its on-board effects.
                yield return null;

                if (Card == null || Card.Dead)
                    yield break;

                Card.UpdateFaceUpOnBoardEffects();

                yield return LearnAbility(0.25f);
            }
            else
            {
                // Entering the molting phase changes no stats; only this flag causes the extra
                // damage.
                molting = true;
                if (Card.Anim != null)
                {
                    Card.Anim.LightNegationEffect();
                }

                yield return LearnAbility(0.25f);
            }
        }
        finally
        {
            processingTurnEnd = false;
        }
    }

    /// <summary>
    /// The method returns 0 for every card and amount of damage.
    /// </summary>
    public int TriggerPriority(PlayableCard card, int damage, PlayableCard attacker)
    {
        return 0;
    }
}

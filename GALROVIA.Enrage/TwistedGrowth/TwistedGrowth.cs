/*
 * Defines Twisted Growth, which makes its card grow at the end of each of its owner's turns, and
 * grow more if it killed something during that turn. The behaviour keeps a single flag,
 * killedThisTurn. The owner's upkeep clears it, and any death whose killer is this card sets it.
 * At the owner's turn end the flag is read to add +0/+1 or +1/+2 as a temporary mod, then cleared
 * again. TwistedGrowthAPI.Init must run first, since the behaviour reads its id from it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.TwistedGrowth;

public static class TwistedGrowthAPI
{
    public static AbilityManager.FullAbility ability;
    public static void Init()
    {
        AbilityInfo ab = ScriptableObject.CreateInstance<AbilityInfo>();
        ab.name = "Twisted Growth";
        ab.rulebookName = "Twisted Growth";
        ab.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
        ab.powerLevel = 3;
        ab.opponentUsable = false;
        ab.canStack = false;

        Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Twisted_Growth.png", FilterMode.Point);
        FieldInfo rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
        if (rulebookField != null)
        {
            rulebookField.SetValue(ab, "At the end of the owner's turn, [creature] gains 1 Health. If [creature] killed a creature this turn, it gains 1 Power and 2 Health instead.");
        }

        ability = AbilityManager.Add("GALROVIA", ab, typeof(TwistedGrowthBehaviour), icon);
    }
}

public class TwistedGrowthBehaviour : ExtendedAbilityBehaviour
{
    public override Ability Ability => TwistedGrowthAPI.ability.Id;

    /// <summary>
    /// This is a yes/no flag, so two kills in one turn still give only +1/+2.
    /// </summary>
    private bool killedThisTurn;

    public override bool RespondsToUpkeep(bool playerUpkeep)
    {
        if (Card == null || Card.Dead || !Card.OnBoard)
            return false;
        // OpponentCard != playerUpkeep selects the owner's upkeep: a player card on the player's
        // upkeep (false != true), and an opponent card on the opponent's upkeep.
        return Card.OpponentCard != playerUpkeep;
    }

    public override IEnumerator OnUpkeep(bool playerUpkeep)
    {
        killedThisTurn = false;
        yield break;
    }

    public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        if (Card == null || Card.Dead || !Card.OnBoard)
            return false;
        // A kill during the opponent's turn also sets the flag, but the owner's next upkeep clears
        // it before any turn end reads it.
        return killer == Card;
    }

    public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        if (killer == Card)
        {
            killedThisTurn = true;
        }
        yield break;
    }

    public override bool RespondsToTurnEnd(bool playerTurnEnd)
    {
        if (Card == null || Card.Dead || !Card.OnBoard)
            return false;

        // This uses the same owner test as RespondsToUpkeep, applied to the end of the turn.
        return Card.OpponentCard != playerTurnEnd;
    }

    public override IEnumerator OnTurnEnd(bool playerTurnEnd)
    {
        if (Card == null || Card.Dead || !Card.OnBoard)
            yield break;

        yield return PreSuccessfulTriggerSequence();

        CardModificationInfo mod = new CardModificationInfo();
        if (killedThisTurn)
        {
            mod.attackAdjustment = 1;
            mod.healthAdjustment = 2;
        }
        else
        {
            mod.healthAdjustment = 1;
        }

        Card.AddTemporaryMod(mod);
        // The flag is cleared here as well, so a later turn end with no kill gives only +1 Health.
        killedThisTurn = false;

        yield return LearnAbility(0.25f);
    }
}

/*
 * Registers a player-only ability that, on its owner's upkeep, deals 1 damage to a random living
 * opposing card several times in a row. Init builds the AbilityInfo and registers it with
 * ArbiterBehaviour, and the behaviour's Ability property reads ability.Id, so Init must run first.
 * DealDamage reports through a callback whether its hit killed. Each behaviour instance keeps its
 * own hit count, which grows by one after any upkeep in which no hit killed.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.Arbiter;

public class ArbiterAPI
{
    public static AbilityManager.FullAbility ability;

    public static void Init()
    {
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.name = "Arbiter";
        info.rulebookName = "Arbiter";
        info.powerLevel = 4;
        info.opponentUsable = false;
        info.canStack = false;

        Texture2D tex = TextureHelper.GetImageAsTexture(
            "GalroVia_Arbiter.png",
            FilterMode.Point
        );

        ability = AbilityManager.Add(
            "GALROVIA",
            info,
            typeof(ArbiterBehaviour),
            tex
        );

        info.metaCategories = new List<AbilityMetaCategory>
        {
            AbilityMetaCategory.Part1Rulebook
        };

        // The description is written into a non-public field through reflection; if the field is
        // not found, the rulebook text is silently left unset.
        FieldInfo field = typeof(AbilityInfo).GetField(
            "rulebookDescription",
            BindingFlags.NonPublic | BindingFlags.Instance
        );

        if (field != null)
        {
            field.SetValue(
                info,
                "At the start of the turn, [creature] deals 1 damage to a random enemy. If it does not kill, the next trigger repeats one additional time."
            );
        }
    }

    public static IEnumerator DealDamage(
    PlayableCard source,
    Action<bool> killedCallback
)
    {
        // Only occupied slots whose card is not dead can be chosen, so dead cards still on the
        // board are never targeted.
        List<CardSlot> occupied = new List<CardSlot>();

        foreach (CardSlot slot in BoardManager.Instance.OpponentSlotsCopy)
        {
            if (slot.Card != null && !slot.Card.Dead)
            {
                occupied.Add(slot);
            }
        }

        if (occupied.Count == 0)
        {
            killedCallback?.Invoke(false);
            yield break;
        }

        // Range with int arguments excludes the upper bound: with 3 targets it returns 0, 1 or 2.
        CardSlot target =
            occupied[
                UnityEngine.Random.Range(0, occupied.Count)
            ];

        PlayableCard targetCard = target.Card;

        if (targetCard == null || targetCard.Dead)
        {
            killedCallback?.Invoke(false);
            yield break;
        }

        yield return targetCard.TakeDamage(
            1,
            source
        );

        // Read after TakeDamage has finished, so the flag reflects the hit's result.
        bool died = targetCard.Dead;

        killedCallback?.Invoke(died);
    }
}

public class ArbiterBehaviour : AbilityBehaviour
{
    public override Ability Ability => ArbiterAPI.ability.Id;

    public int triggerCount = 1;
    private bool killedThisTrigger = false;

    public override bool RespondsToUpkeep(bool playerUpkeep)
    {
        if (
            Card == null ||
            Card.Dead ||
            !Card.OnBoard
        )
            return false;

        // Fires only on its controller's upkeep: a player card (OpponentCard false) responds when
        // playerUpkeep is true.
        return Card.OpponentCard != playerUpkeep;
    }

    public override IEnumerator OnUpkeep(bool playerUpkeep)
    {
        if (
            Card == null ||
            Card.Dead ||
            !Card.OnBoard
        )
            yield break;

        yield return PreSuccessfulTriggerSequence();

        killedThisTrigger = false;

        // The count is read once, so changes to triggerCount during the loop don't change how many
        // hits this upkeep deals.
        int count = triggerCount;

        for (int i = 0; i < count; i++)
        {
            // Checked before every hit because an earlier hit can remove or kill this card.
            if (
                Card == null ||
                Card.Dead ||
                !Card.OnBoard
            )
                break;

            yield return ArbiterAPI.DealDamage(
                Card,
                killed =>
                {
                    if (killed)
                        killedThisTrigger = true;
                }
            );

            yield return new WaitForSeconds(0.15f);
        }

        // With triggerCount 1 and no kill, the next upkeep deals 2 hits; if any of those 2 kills,
        // the count stays at 2.
        if (!killedThisTrigger)
        {
            triggerCount++;
        }
    }
}

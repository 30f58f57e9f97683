/*
 * Registers a Part 1 rulebook and modular sigil with InscryptionAPI and supplies the behaviour
 * that runs it. Init fills an AbilityInfo, sets its non-public rulebook description by reflection
 * and stores the returned FullAbility, whose Id the behaviour reports, so Init must run before any
 * card uses the sigil. When the bearer deals positive damage, the struck card gains one Blood
 * stack through SmallSigilManager and is remembered. When a remembered card, or any card the
 * bearer kills, dies, a card named GALROVIA_BROKEN_FLESH is spawned to hand with stats equal to
 * the blood total and the dead card's tribes and abilities.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using GALROVIA.SmallSigils;
using UnityEngine;

namespace GALROVIA.BloodyGear;

public static class BloodyGearAPI
{
    /// <summary>
    /// Assigned only by Init; the behaviour's Ability property dereferences it, so it must be set
    /// first.
    /// </summary>
    public static AbilityManager.FullAbility ability;
    public static void Init()
    {
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.name = "Bloody Gear";
        info.rulebookName = "Bloody Gear";
        info.metaCategories = new List<AbilityMetaCategory> {
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        };
        info.powerLevel = 4;
        info.opponentUsable = false;

        Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Bloody_Gear.png", FilterMode.Point);
        // The description field is non-public, so it is written by reflection; if the lookup
        // returns null, the ability is registered without one.
        FieldInfo rulebookDescriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
        if (rulebookDescriptionField != null)
        {
            rulebookDescriptionField.SetValue(info, "When [creature] deals damage, give the struck creature 1 Blood. When it dies, create a Flesh in your hand.");
        }

        ability = AbilityManager.Add("GALROVIA", info, typeof(BloodyGearBehaviour), tex);
    }
}

public class BloodyGearBehaviour : AbilityBehaviour
{
    public override Ability Ability => BloodyGearAPI.ability.Id;

    /// <summary>
    /// Cards this behaviour instance has bled on; an entry is dropped when that card's death is
    /// handled.
    /// </summary>
    private readonly HashSet<PlayableCard> BloodTargets = new();

    public override bool RespondsToDealDamage(int amount, PlayableCard target)
    {
        if (Card == null)
            return false;
        if (amount <= 0)
            return false;
        if (target == null)
            return false;
        return true;
    }

    public override IEnumerator OnDealDamage(int amount, PlayableCard target)
    {
        yield return PreSuccessfulTriggerSequence();

        if (Card == null || target == null)
            yield break;

        SmallSigilManager.AddStacks(target, SmallSigilType.BloodSigil, 1);
        // Repeat hits add another stack each time, while the set keeps one entry per card.
        BloodTargets.Add(target);

        yield return new WaitForSeconds(0.15f);
    }

    public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        if (Card == null)
            return false;
        if (card == null)
            return false;
        // A kill by the bearer triggers even if the victim was never hit by it before.
        return BloodTargets.Contains(card) || killer == Card;
    }

    public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        yield return PreSuccessfulTriggerSequence();

        if (Card == null || card == null)
            yield break;

        bool trackedHit = BloodTargets.Contains(card);
        bool killedByUs = killer == Card;
        if (!trackedHit && !killedByUs)
            yield break;

        int bloodOnCard = SmallSigilManager.GetStacks(card, SmallSigilType.BloodSigil);
        // A card holding 2 stacks that the bearer kills gives 3; a tracked card with 2 stacks that
        // dies to something else gives 2.
        int totalBlood = bloodOnCard + (killedByUs ? 1 : 0);

        List<Tribe> inheritedTribes = null;
        if (card.Info != null && card.Info.tribes != null)
            inheritedTribes = new List<Tribe>(card.Info.tribes);

        // Removal happens before the zero check, so the card leaves the set even when nothing
        // spawns.
        BloodTargets.Remove(card);

        if (totalBlood <= 0)
            yield break;

        // If no card with this name is loaded, nothing spawns.
        CardInfo fleshInfo = CardLoader.GetCardByName("GALROVIA_BROKEN_FLESH");
        if (!fleshInfo)
            yield break;

        CardInfo spawnInfo = fleshInfo.Clone() as CardInfo;
        if (!spawnInfo)
            yield break;

        CardModificationInfo statMod = new CardModificationInfo();
        // Mods hold offsets, not final values: with a total of 3 and base stats 1/2, the
        // adjustments +2/+1 give 3/3.
        statMod.attackAdjustment = totalBlood - spawnInfo.Attack;
        statMod.healthAdjustment = totalBlood - spawnInfo.Health;
        spawnInfo.Mods.Add(statMod);

        if (inheritedTribes != null)
            spawnInfo.tribes = new List<Tribe>(inheritedTribes);

        // Abilities are gathered in order from base info, permanent mods, then the card's private
        // temporaryMods list, each added once.
        List<Ability> inheritedAbilities = new List<Ability>();
        if (card.Info != null && card.Info.Abilities != null)
        {
            foreach (Ability ability in card.Info.Abilities)
                AddInheritedAbility(inheritedAbilities, ability);
        }
        if (card.Info != null && card.Info.Mods != null)
        {
            foreach (CardModificationInfo mod in card.Info.Mods)
            {
                if (mod == null || mod.abilities == null)
                    continue;
                foreach (Ability ability in mod.abilities)
                    AddInheritedAbility(inheritedAbilities, ability);
            }
        }
        FieldInfo temporaryModsField = AccessTools.Field(typeof(PlayableCard), "temporaryMods");
        if (temporaryModsField != null)
        {
            List<CardModificationInfo> temporaryMods = temporaryModsField.GetValue(card) as List<CardModificationInfo>;
            if (temporaryMods != null)
            {
                foreach (CardModificationInfo mod in temporaryMods)
                {
                    if (mod == null || mod.abilities == null)
                        continue;
                    foreach (Ability ability in mod.abilities)
                        AddInheritedAbility(inheritedAbilities, ability);
                }
            }
        }

        if (inheritedAbilities.Count > 0)
        {
            CardModificationInfo abilityMod = new CardModificationInfo();
            foreach (Ability ability in inheritedAbilities)
                abilityMod.abilities.Add(ability);
            spawnInfo.Mods.Add(abilityMod);
        }

        // The view is returned to default, with short pauses, before the card goes to hand.
        if (ViewManager.Instance.CurrentView != View.Default)
        {
            yield return new WaitForSeconds(0.2f);
            ViewManager.Instance.SwitchToView(View.Default, false, false);
            yield return new WaitForSeconds(0.2f);
        }

        yield return CardSpawner.Instance.SpawnCardToHand(spawnInfo);

        yield return new WaitForSeconds(0.45f);
        yield return LearnAbility(0.1f);
        yield return new WaitForSeconds(0.2f);

        // After the spawn, a default view is moved to BoardAlternate1.
        if (ViewManager.Instance.CurrentView == View.Default)
            ViewManager.Instance.SwitchToView(View.BoardAlternate1, false, false);
    }

    /// <summary>
    /// Skips Ability.None and abilities already in the list.
    /// </summary>
    private static void AddInheritedAbility(List<Ability> abilities, Ability ability)
    {
        if (ability != Ability.None && !abilities.Contains(ability))
        {
            abilities.Add(ability);
        }
    }
}

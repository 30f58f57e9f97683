/*
 * Implements the sigil: when its holder kills another card, the holder gains the victim's attack,
 * health and non-negative abilities as one temporary modification. RespondsToOtherCardDie accepts
 * only deaths caused by a living holder. OnOtherCardDie then gathers abilities from the victim's
 * info, permanent mods and temporary mods, and PlayDevouringAnimation applies the result. The
 * holder is rechecked after each yield because it may die while a sequence runs.
 */
using GALROVIA.DevouringMaw;
using DiskCardGame;
using HarmonyLib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.DevouringMaw;

public class DevouringMawBehaviour : AbilityBehaviour
{
    public override Ability Ability => DevouringMawAPI.ability.Id;

    public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) {
        if (Card == null || Card.Dead) return false;
        if (card == null) return false;
        return killer == Card;
    }

    /// <summary>
    /// Ability.None and any ability with a power level below zero count as negative; an ability
    /// without info is kept.
    /// </summary>
    private bool IsNegativeAbility(Ability ability) {
        if (ability == Ability.None) return true;
        AbilityInfo info = AbilitiesUtil.GetInfo(ability);
        if (info == null) return false;
        return info.powerLevel < 0;
    }

    /// <summary>
    /// Abilities found in several sources are added only once.
    /// </summary>
    private void AddInheritedAbility(List<Ability> abilities, Ability ability) {
        if (ability == Ability.None) return;
        if (IsNegativeAbility(ability)) return;
        if (!abilities.Contains(ability)) abilities.Add(ability);
    }

    public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) {
        if (Card == null || Card.Dead) yield break;
        if (card == null) yield break;
        if (killer != Card) yield break;

        // Attack is the victim's current value, while health comes from its card info, not its
        // remaining health.
        int attack = card.Attack;
        int health = card.Info.Health;
        List<Ability> abilities = new List<Ability>();
        if (card.Info != null && card.Info.Abilities != null) {
            foreach (Ability ability in card.Info.Abilities) {
                AddInheritedAbility(abilities, ability);
            }
        }
        if (card.Info != null && card.Info.Mods != null) {
            foreach (CardModificationInfo mod in card.Info.Mods) {
                if (mod == null || mod.abilities == null) continue;
                foreach (Ability ability in mod.abilities) {
                    AddInheritedAbility(abilities, ability);
                }
            }
        }
        // Temporary mods sit in a private field and are read through reflection; if the field is
        // not found, only info and permanent-mod abilities are inherited.
        var temporaryModsField = AccessTools.Field(typeof(PlayableCard), "temporaryMods");
        if (temporaryModsField != null) {
            var temporaryMods = temporaryModsField.GetValue(card) as List<CardModificationInfo>;
            if (temporaryMods != null) {
                foreach (CardModificationInfo tempModInfo in temporaryMods) {
                    if (tempModInfo == null || tempModInfo.abilities == null) continue;
                    foreach (Ability ability in tempModInfo.abilities) {
                        AddInheritedAbility(abilities, ability);
                    }
                }
            }
        }

        yield return PreSuccessfulTriggerSequence();

        if (Card == null || Card.Dead) yield break;

        var devourerMod = new CardModificationInfo();
        // The adjustments add to the holder's stats, so killing a 2/3 card gives the holder +2
        // attack and +3 health.
        devourerMod.attackAdjustment = attack;
        devourerMod.healthAdjustment = health;
        foreach (Ability ability in abilities) {
            devourerMod.abilities.Add(ability);
        }

        yield return PlayDevouringAnimation(devourerMod);

        if (Card == null || Card.Dead) yield break;

        yield return LearnAbility(0.5f);
    }

    private IEnumerator PlayDevouringAnimation(CardModificationInfo mod) {
        if (Card == null) yield break;
        Card.Anim.PlayTransformAnimation();
        // The mod is applied before re-rendering so the card shows the new stats and sigils during
        // the half-second wait.
        Card.AddTemporaryMod(mod);
        Card.RenderCard();
        yield return new WaitForSeconds(0.5f);
    }
}

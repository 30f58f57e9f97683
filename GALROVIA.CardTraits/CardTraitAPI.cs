/*
 * Extension methods that read traits from the PelreVexs extended property, which holds a
 * comma-separated list, plus accessors for two dialogue properties. The PlayableCard overload
 * delegates to the CardInfo one. A null input, a blank trait or a blank property gives false.
 */
using System;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.CardTraits
{
/// <summary>
/// Traits are stored as one comma separated extended property, for example "GALROVIA_BEE,
/// GALROVIA_BLOOD_ARMOR".
/// </summary>
public static class CardTraitAPI
{
    private const string TraitProperty = "PelreVexs";

    /// <summary>
    /// 检查 CardInfo 是否拥有某个特性。
    /// </summary>
    public static bool HasCardTrait(
        this CardInfo info,
        string trait)
    {
        if (info == null || string.IsNullOrWhiteSpace(trait))
            return false;

        string traits = info.GetExtendedProperty(TraitProperty);

        if (string.IsNullOrWhiteSpace(traits))
            return false;

        // Entries are trimmed and compared ordinally. For "GALROVIA_BEE, GALROVIA_BLOOD_ARMOR"
        // both IDs match, but "galrovia_bee" would not.
        return traits
            .Split(',')
            .Select(x => x.Trim())
            .Any(x =>
                string.Equals(
                    x,
                    trait,
                    StringComparison.Ordinal
                )
            );
    }

    /// <summary>
    /// 检查实际卡牌对象是否拥有某个特性。
    /// </summary>
    public static bool HasCardTrait(
        this PlayableCard card,
        string trait)
    {
        if (card == null || card.Info == null)
            return false;

        return card.Info.HasCardTrait(trait);
    }

    /// <summary>
    /// Both dialogue accessors return null for a null info instead of reading the property.
    /// </summary>
    public static string GetTraitDialogueID(this CardInfo info)
        => info == null ? null : info.GetExtendedProperty("PelreVexDialogueID");

    public static string GetTraitDialogue(this CardInfo info)
        => info == null ? null : info.GetExtendedProperty("PelreVexDialogue");
}
}

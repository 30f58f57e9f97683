using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DiskCardGame;

namespace GALROVIA.SmallSigils;

public enum SmallSigilType
{
    BloodSigil
}

/// <summary>
/// Small sigils are marks that stack on a card; the stacks are kept per card and per type.
/// </summary>
public static class SmallSigilManager
{
    private static readonly ConditionalWeakTable<PlayableCard, Dictionary<SmallSigilType, int>> Stacks = new();

    public static void AddStacks(PlayableCard card, SmallSigilType type, int amount)
    {
        Dictionary<SmallSigilType, int> stacks = Stacks.GetOrCreateValue(card);
        stacks[type] = GetStacks(card, type) + amount;
    }

    public static int GetStacks(PlayableCard card, SmallSigilType type)
    {
        return Stacks.TryGetValue(card, out Dictionary<SmallSigilType, int> stacks) && stacks.TryGetValue(type, out int count) ? count : 0;
    }
}

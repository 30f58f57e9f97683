using System.Collections;
using System.Collections.Generic;
using DiskCardGame;

namespace GALROVIA.CardTraits
{
/// <summary>
/// Shows a card's trait line (its PelreVexDialogue property) through the text box, once per
/// dialogue id: the given trait id, else the card's PelreVexDialogueID, else the line itself.
/// </summary>
public static class CardTraitDialogueManager
{
    private static readonly HashSet<string> ShownIds = new HashSet<string>();

    public static IEnumerator TryTrigger(PlayableCard card)
    {
        return TryTrigger(card, null);
    }

    public static IEnumerator TryTrigger(PlayableCard card, string traitId)
    {
        if (card == null || card.Info == null)
            yield break;

        string line = card.Info.GetTraitDialogue();

        if (string.IsNullOrEmpty(line))
            yield break;

        string id = string.IsNullOrEmpty(traitId) ? card.Info.GetTraitDialogueID() : traitId;

        if (!ShownIds.Add(string.IsNullOrEmpty(id) ? line : id))
            yield break;

        yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(line);
    }
}
}

using DiskCardGame;
using UnityEngine;

namespace GALROVIA.CardTraits
{
/// <summary>
/// GALROVIA 卡牌特性用的行为基类。
/// </summary>
public class CardTraitBehaviour : SpecialCardBehaviour
{
    /// <summary>
    /// Checks the card's PelreVexs property, not its components.
    /// </summary>
    protected bool HasTrait(string trait)
    {
        return PlayableCard.HasCardTrait(trait);
    }

    protected void TriggerTraitDialogue()
    {
        base.StartCoroutine(CardTraitDialogueManager.TryTrigger(PlayableCard));
    }
}
}

/*
 * A per-card counter of side-pile draws that GreedyCardPatch increments. Once it reaches five,
 * further draws are blocked, and it returns to zero when the game calls OnCleanUp. Dialogue is
 * triggered through the GreedyCard trait ID.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.CardTraits
{
/// <summary>
/// 小妖“贪吃鬼”卡牌特性。
///
/// 配置示例：
/// PelreVexs = GALROVIA_GREEDY_CARD
/// </summary>
public class GreedyCardTrait : CardTraitBehaviour
{
    private int sideDeckDrawCount = 0;

    public PlayableCard OwnerCard => PlayableCard;

    public void AddDrawCount()
    {
        sideDeckDrawCount++;
    }

    public bool ShouldBlock()
    {
        return sideDeckDrawCount >= 5;
    }

    public override void OnCleanUp()
    {
        sideDeckDrawCount = 0;
    }

    public IEnumerator PlayDialogue()
    {
        yield return CardTraitDialogueManager.TryTrigger(OwnerCard, CardTraitIds.GreedyCard);
    }
}
}

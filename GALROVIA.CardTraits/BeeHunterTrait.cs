/*
 * Reacts when an opposing card tagged with the Bee trait resolves. The owning card first yields to
 * the BeeHunter dialogue trigger, then deals damage equal to its own current Attack to that card,
 * naming itself as the attacker.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    public class BeeHunterTrait : CardTraitBehaviour
    {
        public override bool RespondsToOtherCardResolve(PlayableCard otherCard)
        {
            return otherCard != null &&
                   otherCard.OpponentCard &&
                   otherCard.HasCardTrait(CardTraitIds.Bee);
        }

        public override IEnumerator OnOtherCardResolve(PlayableCard otherCard)
        {
            // 先播放自己的台词
            yield return CardTraitDialogueManager.TryTrigger(PlayableCard, CardTraitIds.BeeHunter);

            // 用自己的攻击力伤害该蜜蜂
            yield return otherCard.TakeDamage(
                PlayableCard.Attack,
                PlayableCard
            );
        }
    }
}

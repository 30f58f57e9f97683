/*
 * Gives each other living card on the board an attack change based on its base stats. Allies get
 * their attack raised to the higher of base attack and health. Enemies get it lowered to the lower
 * of the two.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Balance
{
    public class BalanceBehaviour : ExtendedAbilityBehaviour
    {
        public override Ability Ability => BalanceAPI.ability.Id;

        public override int GetPassiveAttackBuff(PlayableCard target)
        {
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard)
                return 0;
            if (target == null || target.Dead || !target.OnBoard || target == this.Card)
                return 0;
            if (target.Info == null)
                return 0;

            int attack = target.Info.Attack;
            int health = target.Info.Health;
            // A card counts as an ally when it is on the same side as this card.
            bool isAlly = target.OpponentCard == this.Card.OpponentCard;

            int statToApply = isAlly ? Mathf.Max(attack, health) : Mathf.Min(attack, health);

            // The buff is the difference from base attack: a 1/3 ally gets +2, a 1/3 enemy gets 0,
            // and a 3/1 enemy gets -2.
            return statToApply - attack;
        }
    }
}

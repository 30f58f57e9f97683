using DiskCardGame;
using System.Collections.Generic;

namespace GALROVIA.Combat
{
    /// <summary>
    /// 每张卡额外攻击次数
    /// </summary>
    public class CardExtraAttackData
    {
        /// <summary>
        /// 本轮额外攻击
        /// </summary>
        public int Temporary = 0;

        /// <summary>
        /// 刚获得，下轮生效
        /// </summary>
        public int Stored = 0;
    }

    /// <summary>
    /// 额外攻击状态
    /// </summary>
    public static class ExtraAttackState
    {
        /// <summary>
        /// Entries are keyed by card instance and are never removed, so state persists for every
        /// card ever queried.
        /// </summary>
        private static Dictionary<PlayableCard, CardExtraAttackData>
            data =
                new Dictionary<PlayableCard, CardExtraAttackData>();

        private static bool wolfProcessing = false;

        /// <summary>
        /// Creates an empty entry on first lookup, so even read-only calls like GetTotal add to the
        /// dictionary.
        /// </summary>
        private static CardExtraAttackData Get(PlayableCard card)
        {
            if (card == null)
            {
                return null;
            }

            if (!data.ContainsKey(card))
            {
                data[card] =
                    new CardExtraAttackData();
            }

            return data[card];
        }

        /// <summary>
        /// 本轮额外攻击
        /// </summary>
        public static void AddTemporary(
            PlayableCard card,
            int amount)
        {
            var extra = Get(card);

            if (extra == null ||
                amount <= 0)
            {
                return;
            }

            extra.Temporary += amount;

            /*
             狼与狐狸自动补偿
             */
            if (!wolfProcessing &&
                GALROVIA.WolfJackal.WolfAndJackalAttackPatch.HasWolf(card))
            {
                wolfProcessing = true;

                try
                {
                    extra.Temporary += amount;
                }
                finally
                {
                    wolfProcessing = false;
                }
            }
        }

        /// <summary>
        /// 下轮生效
        /// </summary>
        public static void AddStored(
            PlayableCard card,
            int amount)
        {
            var extra = Get(card);

            if (extra == null ||
                amount <= 0)
            {
                return;
            }

            extra.Stored += amount;

            /*
             狼与狐狸自动补偿
             */
            if (!wolfProcessing &&
                GALROVIA.WolfJackal.WolfAndJackalAttackPatch.HasWolf(card))
            {
                wolfProcessing = true;

                try
                {
                    extra.Stored += amount;
                }
                finally
                {
                    wolfProcessing = false;
                }
            }
        }

        /// <summary>
        /// 准备本轮攻击使用
        /// </summary>
        public static int TakeForAttack(
            PlayableCard card)
        {
            var extra = Get(card);

            if (extra == null)
            {
                return 0;
            }

            // Only Temporary is used now; Stored becomes the next round's Temporary.
            int total =
                extra.Temporary;

            // With Temporary 1 and Stored 2 this returns 1 and leaves Temporary 2, Stored 0.
            extra.Temporary = extra.Stored;
            extra.Stored = 0;

            return total;
        }

        /// <summary>
        /// 查询当前总数
        /// </summary>
        public static int GetTotal(
            PlayableCard card)
        {
            var extra = Get(card);

            if (extra == null)
            {
                return 0;
            }

            return extra.Temporary +
                   extra.Stored;
        }
    }
}

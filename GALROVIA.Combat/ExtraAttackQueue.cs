using DiskCardGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Combat
{
    /// <summary>
    /// Runs queued extra attacks one at a time on a single coroutine, then settles the scale damage
    /// they produced before it marks any request completed.
    /// </summary>
    public static class ExtraAttackQueue
    {
        private static Queue<AttackRequest> queue =
            new Queue<AttackRequest>();

        /// <summary>
        /// Holds every request handed out during this run so that all of them get completed
        /// together once both queues are empty, not as each is dequeued.
        /// </summary>
        private static List<AttackRequest> waitingRequests =
            new List<AttackRequest>();

        /// <summary>
        /// Guards against a second ProcessQueue; Enqueue starts one only while this is false.
        /// </summary>
        private static bool running = false;

        public class AttackRequest
        {
            public CardSlot attacker;
            public CardSlot target;
            public bool completed;
        }

        /// <summary>
        /// Returns null for a missing slot, an empty attacker slot or a dead attacker, so callers
        /// must null-check before waiting on completed.
        /// </summary>
        public static AttackRequest Enqueue(
            CardSlot attacker,
            CardSlot target)
        {
            if (attacker == null ||
                target == null ||
                attacker.Card == null ||
                attacker.Card.Dead)
            {
                return null;
            }

            var request =
                new AttackRequest
                {
                    attacker = attacker,
                    target = target,
                    completed = false
                };

            queue.Enqueue(request);

            waitingRequests.Add(request);

            if (!running)
            {
                running = true;

                GameFlowManager.Instance
                    .StartCoroutine(
                        ProcessQueue());
            }

            return request;
        }

        private static IEnumerator ProcessQueue()
        {
            /*
             队列归零 ≠ 自己可以结束。
             
             队伍中有可能有些登场前置效果的卡片会受到溢出伤害，如果不循环就会
             提前结尾，导致登场前置效果结束后发生溢出伤害。
             */
            while (queue.Count > 0 ||
                   ExtraDamageQueue.HasDamage())
            {
                while (queue.Count > 0)
                {
                    var request = queue.Dequeue();

                    // The attacker may have died or left its slot while it waited in the queue, so
                    // it is checked again here.
                    if (request.attacker != null &&
                        request.target != null &&
                        request.attacker.Card != null &&
                        !request.attacker.Card.Dead)
                    {
                        yield return ExtraCombatBridge
                            .ExecuteAttack(
                                request.attacker,
                                request.target);
                    }

                    // The 0.1s pause runs even for a skipped request, so every dequeued entry
                    // costs at least that long.
                    yield return new WaitForSeconds(0.1f);
                }

                // Damage is settled only after the attack queue drains, and the outer loop repeats
                // if resolving it queued more attacks.
                if (ExtraDamageQueue.HasDamage())
                {
                    yield return ExtraDamageQueue
                        .ResolveAll();
                }
            }

            /*
             全部完成后
             通知所有 Wolf Coroutine
             */
            foreach (var request in waitingRequests)
            {
                request.completed = true;
            }

            // Cleared here so the next run's requests are never marked completed early by this
            // run.
            waitingRequests.Clear();

            running = false;

            /*
             再检查
             */
            if (queue.Count > 0 || ExtraDamageQueue.HasDamage())
            {
                running = true;

                GameFlowManager.Instance
                    .StartCoroutine(
                        ProcessQueue());
            }
        }
    }
}

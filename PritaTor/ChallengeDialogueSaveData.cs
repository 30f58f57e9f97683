/*
 * Keeps, in memory only, the set of challenge names whose first-time dialogue has been shown.
 * GetSaveList and LoadFromList convert it to and from a list for an outside save step. Null or
 * empty names are ignored on every path.
 */
using System.Collections.Generic;

namespace PritaTor
{
    /// <summary>
    /// 挑战对话保存类，用于管理挑战首次出现的对话逻辑
    /// </summary>
    public static class ChallengeDialogueSaveData
    {
        /// <summary>
        /// Static and shared by all callers. The default comparer makes names case-sensitive, and
        /// adding a name twice keeps one entry.
        /// </summary>
        private static readonly HashSet<string> TriggeredChallenges = new HashSet<string>();

        /// <summary>
        /// 检查挑战是否已经触发过
        /// </summary>
        /// <param name="challengeName">挑战名称</param>
        /// <returns>true 表示已触发过，false 表示未触发过</returns>
        public static bool HasTriggered(string challengeName)
        {
            if (string.IsNullOrEmpty(challengeName))
            {
                return false;
            }

            return TriggeredChallenges.Contains(challengeName);
        }

        /// <summary>
        /// 添加已触发的挑战
        /// </summary>
        /// <param name="challengeName">挑战名称</param>
        public static void AddTriggered(string challengeName)
        {
            if (string.IsNullOrEmpty(challengeName))
            {
                return;
            }

            TriggeredChallenges.Add(challengeName);
        }

        /// <summary>
        /// 获取保存列表
        /// </summary>
        /// <returns>已触发的挑战列表</returns>
        public static List<string> GetSaveList()
        {
            // Returns a copy, so changing the list doesn't alter the set.
            return new List<string>(TriggeredChallenges);
        }

        /// <summary>
        /// 从列表加载已触发的挑战
        /// </summary>
        /// <param name="list">保存的列表</param>
        public static void LoadFromList(List<string> list)
        {
            // Clears first, so a null list leaves nothing marked as triggered.
            TriggeredChallenges.Clear();

            if (list == null)
            {
                return;
            }

            foreach (var challengeName in list)
            {
                if (!string.IsNullOrEmpty(challengeName))
                {
                    TriggeredChallenges.Add(challengeName);
                }
            }
        }
    }
}

/*
 * Coroutines that show challenge text through the TextDisplayer singleton. One shows a line once
 * per challenge, recorded in ChallengeDialogueSaveData; the other shows the fixed line for a
 * campfire under No Survivors.
 */
using System.Collections;
using DiskCardGame;
using GALROVIA;
using GALROVIA.Dialogue;
using UnityEngine;

namespace PritaTor
{
    /// <summary>
    /// 公共 API 类，用于管理一些挑战的特殊对话逻辑
    /// </summary>
    public static class ChallengeDialogueAPI
    {
        /// <summary>
        /// 挑战——挑战激活对话事件（10-第一次时的挑战激活对话）
        /// </summary>
        public static IEnumerator ShowFirstTime(string challengeName, string dialogue)
        {
            if (string.IsNullOrEmpty(challengeName))
            {
                yield break;
            }

            if (string.IsNullOrEmpty(dialogue))
            {
                yield break;
            }

            if (ChallengeDialogueSaveData.HasTriggered(challengeName))
            {
                yield break;
            }

            // Marking and saving happen before the displayer check, so a missing displayer still
            // uses up the one showing.
            ChallengeDialogueSaveData.AddTriggered(challengeName);
            GALROVIA_SaveManager.Save();

            TextDisplayer textDisplayer = Singleton<TextDisplayer>.Instance;
            if (textDisplayer == null)
            {
                yield break;
            }

            yield return textDisplayer.ShowUntilInput(dialogue, -2.5f, 0.5f);
        }

        /// <summary>
        /// 营火挑战对话（15-营火挑战事件时的无幸存者对话）
        /// </summary>
        public static IEnumerator ShowNoSurvivorsCampfire()
        {
            // With no displayer, the coroutine ends without waiting.
            TextDisplayer textDisplayer = Singleton<TextDisplayer>.Instance;
            if (textDisplayer == null)
            {
                yield break;
            }

            yield return textDisplayer.ShowUntilInput("Strange... there doesn't seem to be anyone here.", -2.5f, 0.5f);
        }
    }
}

/*
 * Shows a challenge's first-time dialogue once, like ChallengeDialogueAPI.ShowFirstTime, but locks
 * the camera view and the player's hand while the text is up. The locks are set before the try and
 * undone in finally, so finishing or disposing the enumerator mid-dialogue still frees both.
 */
using System.Collections;
using DiskCardGame;

namespace PritaTor
{
    /// <summary>
    /// 公共工具类，用于管理一些挑战的特殊对话逻辑
    /// </summary>
    public static class ChallengeDialogueManager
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

            // The challenge is marked and saved before any display, so it won't repeat even if
            // TextDisplayer is absent.
            ChallengeDialogueSaveData.AddTriggered(challengeName);
            GALROVIA.Dialogue.GALROVIA_SaveManager.Save();

            if (ViewManager.Instance != null)
            {
                ViewManager.Instance.Controller.LockState = ViewLockState.Locked;
            }

            if (PlayerHand.Instance != null)
            {
                PlayerHand.Instance.PlayingLocked = true;
            }

            try
            {
                if (TextDisplayer.Instance != null)
                {
                    yield return TextDisplayer.Instance.ShowUntilInput(dialogue, -2.5f, 0.5f);
                }
            }
            finally
            {
                if (PlayerHand.Instance != null)
                {
                    PlayerHand.Instance.PlayingLocked = false;
                }

                if (ViewManager.Instance != null)
                {
                    // This sets Unlocked rather than restoring an earlier lock state.
                    ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
                }
            }
        }
    }
}

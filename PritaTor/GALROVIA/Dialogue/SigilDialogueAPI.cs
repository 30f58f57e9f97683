using System.Collections;
using DiskCardGame;
using PritaTor;

namespace GALROVIA.Dialogue
{
    public static class SigilDialogueAPI
    {
        /// <summary>
        /// Shows the line once per id, kept in the same saved list as the challenge lines. The card
        /// may already be destroyed; the line does not need it.
        /// </summary>
        public static IEnumerator ShowFirstTime(string id, string dialogue, PlayableCard card) => ChallengeDialogueAPI.ShowFirstTime(id, dialogue);
    }
}

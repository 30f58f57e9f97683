/*
 * Harmony patch around CardDrawPiles3D.DrawOpeningHand. The prefix clears pending state and raises
 * IsOpeningHandDrawing. The postfix wraps the returned enumerator so the flag is lowered when the
 * opening draw ends or throws, and then draws the extra cards collected in PendingExtraDraws.
 */
using System.Collections;
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.DoubleDraw
{
    [HarmonyPatch(typeof(CardDrawPiles3D), nameof(CardDrawPiles3D.DrawOpeningHand))]
    public static class DoubleDrawOpeningHandPatch
    {
        [HarmonyPrefix]
        public static void Prefix()
        {
            DoubleDrawBehaviour.ClearPending();
            DoubleDrawBehaviour.IsOpeningHandDrawing = true;
        }

        [HarmonyPostfix]
        public static void Postfix(ref IEnumerator __result)
        {
            // With no enumerator nothing will run, so the flag is lowered here.
            if (__result == null)
            {
                DoubleDrawBehaviour.IsOpeningHandDrawing = false;
                return;
            }

            __result = WrapOpeningHand(__result);
        }

        private static IEnumerator WrapOpeningHand(IEnumerator original)
        {
            while (true)
            {
                bool hasNext;
                // MoveNext is called by hand because C# forbids yield inside a try that has a
                // catch, and the rethrow keeps the original exception.
                try
                {
                    hasNext = original.MoveNext();
                }
                catch
                {
                    DoubleDrawBehaviour.IsOpeningHandDrawing = false;
                    throw;
                }

                if (!hasNext)
                    break;

                yield return original.Current;
            }

            DoubleDrawBehaviour.IsOpeningHandDrawing = false;

            // The count is taken and zeroed first, so the same pending draws are not repeated on a
            // later opening hand.
            int extraDraws = DoubleDrawBehaviour.PendingExtraDraws;
            DoubleDrawBehaviour.PendingExtraDraws = 0;

            for (int i = 0; i < extraDraws; i++)
            {
                yield return DoubleDrawBehaviour.DrawOneExtraCard();
            }
        }
    }
}

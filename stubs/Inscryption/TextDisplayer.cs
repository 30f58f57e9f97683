// Stand-in for the card game's dialogue text box: a line stays until the player goes on; the lines
// shown are kept in order so that they can be read back.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public class TextDisplayer : Singleton<TextDisplayer>
    {
        public readonly List<string> Shown = new List<string>();

        /// <summary>Shows the line until the player goes on (a moment of the virtual clock).</summary>
        public IEnumerator ShowUntilInput(string message, float fovOffset = 0f, float eyelidIntensity = 0f)
        {
            Shown.Add(message);
            yield return new WaitForSeconds(0.5f);
        }
    }
}

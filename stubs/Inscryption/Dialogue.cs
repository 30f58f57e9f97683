// Stand-in for the card game's text box: it shows dialogue lines (through the game's translation)
// and keeps each line it showed so that it can be read back; the player reads and clicks at once.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public class TextDisplayer : Singleton<TextDisplayer>
    {
        public enum MessageAdvanceMode { Input, Auto }

        public enum EventIntersectMode { Wait, Interrupt }

        /// <summary>Every line shown, in order, as the player saw it.</summary>
        public readonly List<string> Shown = new List<string>();

        public IEnumerator ShowUntilInput(string message, float lifetime = 0f, float letterDelay = 0f)
        {
            Shown.Add(Localization.Translate(message));
            yield return new WaitForSeconds(0.1f);
        }

        public void Clear() { }

        /// <summary>Plays a dialogue event of the game's data; the stand-in has no dialogue data, so the
        /// event's one line is its id.</summary>
        public IEnumerator PlayDialogueEvent(string eventId, MessageAdvanceMode advanceMode, EventIntersectMode intersectMode, string[] variableStrings, Action<DialogueEvent.Line> newLineCallback)
        {
            newLineCallback?.Invoke(new DialogueEvent.Line { text = eventId });
            yield return ShowUntilInput(eventId);
        }
    }

    public class DialogueEvent
    {
        public class Line
        {
            public string text;
        }
    }
}

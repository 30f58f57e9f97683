// Replacement of InscryptionAPI's dialogue registry: mods add dialogue events made of their own lines.
using System.Collections.Generic;
using InscryptionAPI.Pelts;

namespace InscryptionAPI.Dialogue
{
    /// <summary>One line of dialogue; a plain string is a line.</summary>
    public class CustomLine
    {
        public string text;

        public static implicit operator CustomLine(string text) => new CustomLine { text = text };
    }

    public static class DialogueManager
    {
        /// <summary>The dialogue events added by mods, by id.</summary>
        public static readonly Dictionary<string, List<CustomLine>> Events = new Dictionary<string, List<CustomLine>>();

        /// <summary>Adds the trader's dialogue event for the pelt, under the pelt's own id.</summary>
        public static void GenerateTraderPeltsEvent(string peltId, PeltManager.PeltData data, List<CustomLine> dialogue)
            => Events[peltId + "_" + data.peltCardName + "_Trader"] = dialogue;
    }
}

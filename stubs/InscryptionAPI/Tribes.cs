// Replacement of InscryptionAPI's tribe registry: a new tribe gets a Tribe value of its own.
using System.Collections.Generic;
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public static class TribeManager
    {
        public class TribeInfo
        {
            public Tribe tribe;
            public string name;
        }

        public static readonly List<TribeInfo> NewTribes = new List<TribeInfo>();

        public static Tribe Add(string guid, string name)
        {
            var tribe = (Tribe)((int)Tribe.NUM_TRIBES + 1 + NewTribes.Count);
            NewTribes.Add(new TribeInfo { tribe = tribe, name = name });
            return tribe;
        }
    }
}

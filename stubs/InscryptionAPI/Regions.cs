// Replacement of InscryptionAPI's region registry: the game's region list is rebuilt from the base
// game's regions through every ModifyRegionsList handler.
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;

namespace InscryptionAPI.Regions
{
    public static class RegionManager
    {
        private static List<RegionData> baseGameRegions;

        public static List<RegionData> BaseGameRegions => baseGameRegions ??= RegionProgression.Instance.regions.ToList();

        public static event Func<List<RegionData>, List<RegionData>> ModifyRegionsList;

        public static void SyncRegionList()
        {
            List<RegionData> regions = BaseGameRegions.ToList();
            if (ModifyRegionsList != null)
                foreach (Func<List<RegionData>, List<RegionData>> handler in ModifyRegionsList.GetInvocationList())
                    regions = handler(regions);
            RegionProgression.Instance.regions = regions;
        }
    }
}

/*
 * Holds the per-map count of Fungal Stitch nodes placed by the CreateNode postfix.
 */
namespace GALROVIA.Node
{
    public static class FungalStitchSpawnState
    {
        public static int SpawnedCount = 0;
    }
}

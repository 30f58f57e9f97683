// Stand-in for Unity's physics: there are no colliders, so syncing transforms into it has nothing to do.
namespace UnityEngine
{
    public static class Physics
    {
        public static void SyncTransforms() { }
    }
}

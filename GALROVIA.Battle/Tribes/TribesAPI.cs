using DiskCardGame;

namespace GALROVIA.Tribes
{
    /// <summary>
    /// The tribes the encounters use; set by the tribes plugin's Awake.
    /// </summary>
    public static class TribesAPI
    {
        public static Tribe Crustacean;
        public static Tribe Magic;
        public static Tribe Feline;
    }
}

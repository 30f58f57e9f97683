// Replacement of the InscryptionAPI modding library. It is itself a plugin: its Awake patches the
// game stand-in with Harmony wherever the library hooks the game.
using BepInEx;
using HarmonyLib;

namespace InscryptionAPI
{
    [BepInPlugin(ModGUID, ModName, ModVer)]
    public class InscryptionAPIPlugin : BaseUnityPlugin
    {
        public const string ModGUID = "cyantist.inscryption.api";
        public const string ModName = "InscryptionAPI";
        public const string ModVer = "2.0.0";

        private void Awake()
        {
            new Harmony(ModGUID).PatchAll(typeof(InscryptionAPIPlugin).Assembly);
        }
    }
}

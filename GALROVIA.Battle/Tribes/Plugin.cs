/*
 * Registers three tribes under this plugin's GUID when the plugin wakes, and stores each in
 * TribesAPI for the encounter code to read.
 */
using BepInEx;
using InscryptionAPI.Card;

namespace GALROVIA.Tribes
{
    [BepInPlugin("GALROVIA.Tribes", "GALROVIA Tribes", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            TribesAPI.Crustacean = TribeManager.Add("GALROVIA.Tribes", "Crustacean");
            TribesAPI.Magic = TribeManager.Add("GALROVIA.Tribes", "Magic");
            TribesAPI.Feline = TribeManager.Add("GALROVIA.Tribes", "Feline");
        }
    }
}

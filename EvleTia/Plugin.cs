/*
 * Loads the mod under BepInEx: Awake registers every translation table, then applies this
 * assembly's Harmony patches and logs.
 */
using BepInEx;
using HarmonyLib;


namespace EvleTia;

[BepInPlugin(PluginGuid, PluginName, PluginVersion)]
public class Plugin : BaseUnityPlugin
{
    public const string PluginGuid = "GALROVIA.Chinese";
    public const string PluginName = "EvleTia";
    public const string PluginVersion = "1.0.0";

    private void Awake()
    {
        RulebookTranslations.Init();
        AbilityTranslations.Init();
        CardTranslations.Init();
        DialogueTranslations.Init();
        ChallengeTranslations.Init();

        // The Harmony id reuses the plugin GUID; PatchAll applies the patch classes in this
        // assembly.
        var harmony = new Harmony(PluginGuid);
        
        harmony.PatchAll();
        
        
        Logger.LogInfo("EvleTia loaded");
    }
}

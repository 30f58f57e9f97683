/*
 * Loads as a BepInEx plugin and, on startup, registers the starter decks before logging success.
 */
using BepInEx;
using UnityEngine;

namespace GALROVIA.Decks;

[BepInPlugin(PluginGuid,PluginName,PluginVersion)]
public class Plugin : BaseUnityPlugin
{
	private const string PluginGuid = "GALROVIA.Decks";
	private const string PluginName = "GALROVIA Decks";
	private const string PluginVersion = "1.0.0";

	private void Awake()
	{
		// If Init throws, the load message below is never logged.
		StarterDeck.Init();
		Logger.LogInfo("GALROVIA Decks Loaded");
	}
}

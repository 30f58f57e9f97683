/*
 * Registers the Split sigil once at plugin load by calling SplitAPI.Init from Awake.
 */
using BepInEx;

namespace GALROVIA.Split;

[BepInPlugin(GUID, NAME, VERSION)]
public class Plugin : BaseUnityPlugin
{
	public const string GUID = "GALROVIA.Split";
	public const string NAME = "GALROVIA Split";
	public const string VERSION = "1.0.0";

	private void Awake()
	{
		SplitAPI.Init();
	}
}

/*
 * BepInEx plugin whose Awake registers the Balance ability and then logs that it has loaded.
 */
using BepInEx;
using GALROVIA.Balance;

namespace GALROVIA.Balance
{
    [BepInPlugin("GALROVIA.Balance", "GALROVIA Balance", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        void Awake()
        {
            BalanceAPI.Init();
            Logger.LogInfo("GALROVIA Balance loaded.");
        }
    }
}

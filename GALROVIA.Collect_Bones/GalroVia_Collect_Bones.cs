/*
 * Defines a card ability that gives one Bone whenever another creature dies, and registers it with
 * the Inscryption API when the BepInEx plugin starts. Init builds the ability's info, icons and
 * rulebook text, then stores the registered result in a static field. The behaviour reads that
 * field to report its ability id, so Init must run before any card with the ability is used.
 */
using DiskCardGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using BepInEx;

namespace GALROVIA.Collect_Bones
{
    public static class CollectBonesAPI
    {
        /// <summary>
        /// Null until Init assigns it.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Collect Bones";
            info.rulebookName = "Collect Bones";
            info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            info.powerLevel = 3;
            info.opponentUsable = false;
            info.canStack = false;

            var tex = TextureHelper.GetImageAsTexture("GalroVia_Collect_Bones.png");
            var pxTex = TextureHelper.GetImageAsTexture("GalroVia_Collect_Bones_px.png");
            
            // If the pixel image fails to load, the pixel icon is left unset and loading carries
            // on.
            if (pxTex != null)
            {
                info.pixelIcon = Sprite.Create(pxTex, new Rect(0f, 0f, pxTex.width, pxTex.height), new Vector2(0.5f, 0.5f));
            }

            // The description is written through reflection to the non-public rulebookDescription
            // field; if that field isn't found, the text is silently left unset.
            var field = typeof(AbilityInfo).GetField("rulebookDescription", 
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (field != null)
            {
                field.SetValue(info, "When another creature dies, if [creature] is on the board, gain 1 Bone.");
            }

            ability = AbilityManager.Add("GALROVIA", info, typeof(CollectBonesBehaviour), tex);
        }
    }

    public class CollectBonesBehaviour : AbilityBehaviour
    {
        public override Ability Ability => CollectBonesAPI.ability.Id;

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            // Excludes the holder's own death and any death while the holder is off the board.
            return Card.OnBoard && card != Card;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            yield return base.PreSuccessfulTriggerSequence();
            
            Card.Anim.LightNegationEffect();
            // The Bone is added from the dying card's slot.
            yield return Singleton<ResourcesManager>.Instance.AddBones(1, deathSlot);
            
            yield return base.LearnAbility(0f);
            yield return new WaitForSeconds(0.25f);
        }
    }

    [BepInPlugin("GALROVIA.Collect_Bones", "GALROVIA Collect Bones", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static BepInEx.Logging.ManualLogSource Log;
        private void Awake()
        {
            Log = Logger;
            Log.LogInfo("[GALROVIA] Loading Collect Bones...");
            // Registration happens once, on plugin load.
            CollectBonesAPI.Init();
            Log.LogInfo("[GALROVIA] Collect Bones loaded successfully.");
        }
    }
}

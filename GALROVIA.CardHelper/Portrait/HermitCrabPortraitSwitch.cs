/*
 * Switches a card's portrait between a normal and an armored image as its shield comes and goes.
 * The patch class runs after each PlayableCard.UpdateFaceUpOnBoardEffects call, and only for cards
 * whose CardInfo names both a normal and an armored portrait in its extended properties. It
 * remembers the last shield state seen per card. On a first sighting or a change, it starts a
 * coroutine on the card that waits one frame, rechecks the shield, and calls SwitchToArmored or
 * ResetPortrait, which read the image names from the extended properties, load them and apply
 * them. Starting a new coroutine for a card stops the one tracked before it.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.CardHelper.Portrait
{
    public static class HermitCrabPortraitSwitch
    {
        /// <summary>
        /// Extended property keys on CardInfo that hold image file names; the .png extension may be
        /// left off, and the emission keys are optional.
        /// </summary>
        private const string NORMAL_PORTRAIT = "GALROVIA.NormalPortrait";
        private const string NORMAL_EMISSION = "GALROVIA.NormalEmission";
        private const string ARMORED_PORTRAIT = "GALROVIA.ArmoredPortrait";
        private const string ARMORED_EMISSION = "GALROVIA.ArmoredEmission";

        /// <summary>
        /// There is no yield before the work, so the portrait change happens on the first step, in
        /// the frame the enumerator is started. It ends without any change when the armored
        /// portrait key is blank or the image does not load.
        /// </summary>
        public static IEnumerator SwitchToArmored(PlayableCard card)
        {
            if (card == null || card.Info == null)
            {
                yield break;
            }

            string portraitName = card.Info.GetExtendedProperty(ARMORED_PORTRAIT);
            string emissionName = card.Info.GetExtendedProperty(ARMORED_EMISSION);

            if (string.IsNullOrWhiteSpace(portraitName))
            {
                yield break;
            }

            Sprite portrait = LoadPortrait(portraitName, emissionName);
            if (portrait == null)
            {
                yield break;
            }

            card.SwitchToPortrait(portrait);
            card.RenderCard();
            yield break;
        }

        /// <summary>
        /// Mirrors SwitchToArmored using the normal portrait keys; PortraitRefresh also calls it to
        /// restore the base look.
        /// </summary>
        public static IEnumerator ResetPortrait(PlayableCard card)
        {
            if (card == null || card.Info == null)
            {
                yield break;
            }

            string portraitName = card.Info.GetExtendedProperty(NORMAL_PORTRAIT);
            string emissionName = card.Info.GetExtendedProperty(NORMAL_EMISSION);

            if (string.IsNullOrWhiteSpace(portraitName))
            {
                yield break;
            }

            Sprite portrait = LoadPortrait(portraitName, emissionName);
            if (portrait == null)
            {
                yield break;
            }

            card.SwitchToPortrait(portrait);
            card.RenderCard();
            yield break;
        }

        /// <summary>
        /// Builds a sprite that covers the whole portrait texture with a centered pivot, and
        /// attaches an emission sprite through the API when one is named and loads. Returns null
        /// only when the portrait itself cannot be loaded; a missing or failing emission is logged,
        /// and the plain portrait is still returned.
        /// </summary>
        private static Sprite LoadPortrait(string portraitName, string emissionName)
        {
            portraitName = NormalizeTextureName(portraitName);

            Texture2D portraitTexture = null;
            // A throw from the loader is treated the same as a missing image, so a bad file name
            // ends in a log line instead of an exception in the calling coroutine.
            try
            {
                portraitTexture =
                    TextureHelper.GetImageAsTexture(
                        portraitName,
                        FilterMode.Point);
            }
            catch
            {
                portraitTexture = null;
            }

            if (portraitTexture == null)
            {
                Debug.Log("[GALROVIA] Missing portrait: " + portraitName);
                return null;
            }

            Sprite portrait = Sprite.Create(
                portraitTexture,
                new Rect(
                    0,
                    0,
                    portraitTexture.width,
                    portraitTexture.height),
                new Vector2(0.5f, 0.5f));

            // The sprite takes the normalized file name, e.g. 'crab_armored.png'.
            portrait.name = portraitName;

            if (string.IsNullOrWhiteSpace(emissionName))
            {
                return portrait;
            }

            emissionName = NormalizeTextureName(emissionName);

            Texture2D emissionTexture = null;
            try
            {
                emissionTexture =
                    TextureHelper.GetImageAsTexture(
                        emissionName,
                        FilterMode.Point);
            }
            catch
            {
                emissionTexture = null;
            }

            if (emissionTexture == null)
            {
                Debug.Log("[GALROVIA] Missing emission: " + emissionName);
                return portrait;
            }

            Sprite emissionSprite = Sprite.Create(
                emissionTexture,
                new Rect(
                    0,
                    0,
                    emissionTexture.width,
                    emissionTexture.height),
                new Vector2(0.5f, 0.5f));

            emissionSprite.name = emissionName;

            TextureHelper.RegisterEmissionForSprite(
                portrait,
                emissionSprite);

            return portrait;
        }

        /// <summary>
        /// Trims whitespace and appends .png unless the name already ends with it in any letter
        /// case: ' crab ' becomes 'crab.png', and 'crab.PNG' stays as is. Blank input comes back
        /// unchanged.
        /// </summary>
        private static string NormalizeTextureName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return name;
            }

            name = name.Trim();

            if (name.EndsWith(
                ".png",
                System.StringComparison.OrdinalIgnoreCase))
            {
                return name;
            }

            return name + ".png";
        }
    }

    [HarmonyLib.HarmonyPatch(typeof(PlayableCard), "UpdateFaceUpOnBoardEffects")]
    public static class HermitCrabShieldPortraitPatch
    {
        /// <summary>
        /// Last shield state seen per card. It is written before the portrait coroutine runs, so a
        /// repeat call in the same frame sees the new state and does nothing.
        /// </summary>
        private static readonly Dictionary<PlayableCard, bool> ShieldState =
            new Dictionary<PlayableCard, bool>();

        /// <summary>
        /// The running portrait coroutine per card; an entry is removed when its coroutine finishes
        /// or restarts itself.
        /// </summary>
        private static readonly Dictionary<PlayableCard, Coroutine> PortraitCoroutines =
            new Dictionary<PlayableCard, Coroutine>();

        [HarmonyLib.HarmonyPostfix]
        public static void Postfix(PlayableCard __instance)
        {
            if (__instance == null || __instance.Info == null)
                return;

            // These literal keys equal NORMAL_PORTRAIT and ARMORED_PORTRAIT in
            // HermitCrabPortraitSwitch; both must be set for the card to take part.
            string normalPortrait =
                __instance.Info.GetExtendedProperty(
                    "GALROVIA.NormalPortrait");

            string armoredPortrait =
                __instance.Info.GetExtendedProperty(
                    "GALROVIA.ArmoredPortrait");

            if (string.IsNullOrWhiteSpace(normalPortrait) ||
                string.IsNullOrWhiteSpace(armoredPortrait))
                return;

            bool hasShield =
                __instance.HasShield();

            if (ShieldState.TryGetValue(__instance, out bool oldState) &&
                oldState == hasShield &&
                PortraitCoroutines.ContainsKey(__instance))
            {
                return;
            }

            // Any call whose shield state equals the recorded one ends here, with or without a
            // pending coroutine, so an update starts only on a card's first sighting or on a
            // change. On a first sighting without a shield, this still runs ResetPortrait once.
            if (ShieldState.TryGetValue(__instance, out oldState) &&
                oldState == hasShield)
            {
                return;
            }

            ShieldState[__instance] = hasShield;

            StartPortraitUpdate(__instance, hasShield);
        }

        /// <summary>
        /// Stops and forgets any coroutine still tracked for the card before starting the new one,
        /// so the newest shield state wins. Example: the shield is gained and then lost before the
        /// first coroutine resumes; the second call stops the armored switch and starts a reset.
        /// </summary>
        private static void StartPortraitUpdate(PlayableCard card, bool armored)
        {
            if (card == null)
                return;

            if (PortraitCoroutines.TryGetValue(card, out Coroutine oldCoroutine))
            {
                if (oldCoroutine != null)
                    card.StopCoroutine(oldCoroutine);

                PortraitCoroutines.Remove(card);
            }

            PortraitCoroutines[card] =
                card.StartCoroutine(
                    UpdatePortrait(card, armored));
        }

        private static IEnumerator UpdatePortrait(
            PlayableCard card,
            bool expectedShield)
        {
            // Waits one frame so the shield change that triggered the call has settled before the
            // state is read again.
            yield return null;

            if (card == null || card.Info == null)
                yield break;

            bool currentShield = card.HasShield();

            // 如果等待期间护盾状态又变了
            // 说明这个协程已经过时
            if (currentShield != expectedShield)
            {
                // The entry is removed before restarting so StartPortraitUpdate does not find and
                // stop this coroutine, which is the one now running.
                ShieldState[card] = currentShield;
                PortraitCoroutines.Remove(card);

                StartPortraitUpdate(
                    card,
                    currentShield);

                yield break;
            }

            if (expectedShield)
            {
                yield return HermitCrabPortraitSwitch
                    .SwitchToArmored(card);
            }
            else
            {
                yield return HermitCrabPortraitSwitch
                    .ResetPortrait(card);
            }

            // 正常完成后清理协程记录
            if (card != null)
            {
                // The shield is read again after the switch. If it no longer matches, the recorded
                // state is corrected and one more update is started for the new state.
                bool finalShield = card.HasShield();

                PortraitCoroutines.Remove(card);

                // 如果刷新过程中状态再次变化
                // 自动补一轮新的刷新
                if (finalShield != expectedShield)
                {
                    ShieldState[card] = finalShield;

                    StartPortraitUpdate(
                        card,
                        finalShield);
                }
            }
        }
    }
}

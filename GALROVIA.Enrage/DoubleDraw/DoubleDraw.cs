/*
 * Registers a Double Draw sigil and the behaviour that, when its card is drawn, draws one more
 * card from the main deck. Init builds the AbilityInfo and registers it with the API, keeping the
 * returned FullAbility whose Id the behaviour reports as its Ability. While IsOpeningHandDrawing
 * is true, triggers are counted in PendingExtraDraws instead of being carried out, and
 * ClearPending resets that count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.DoubleDraw
{
    public static class DoubleDrawAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability DoubleDrawAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Double Draw";
            info.rulebookName = "Double Draw";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part3Rulebook
            };
            info.powerLevel = 4;
            info.opponentUsable = false;
            info.canStack = false;
            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_DoubleDraw.png", FilterMode.Point);

            // rulebookDescription is set through reflection on the non-public field by name; if
            // the lookup finds nothing, the sigil is registered without a description.
            System.Reflection.FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
            {
                descField.SetValue(info, "When [creature] is drawn, draw an additional card.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(DoubleDrawBehaviour),
                tex
            );
            // Read from info only after AbilityManager.Add, which is where the registered id is
            // assigned.
            DoubleDrawAbility = info.ability;
        }
    }

    public class DoubleDrawBehaviour : AbilityBehaviour
    {
        public override Ability Ability => DoubleDrawAPI.ability.Id;

        /// <summary>
        /// Both fields are static, so every Double Draw card shares the same flag and count.
        /// </summary>
        public static bool IsOpeningHandDrawing = false;
        public static int PendingExtraDraws = 0;

        public override bool RespondsToDrawn()
        {
            return true;
        }

        public override IEnumerator OnDrawn()
        {
            yield return PreSuccessfulTriggerSequence();

            if (Card == null) yield break;

            // Defers the draw: each triggering card adds one to the shared count and returns
            // without drawing.
            if (IsOpeningHandDrawing)
            {
                PendingExtraDraws++;
                yield break;
            }

            yield return DrawOneExtraCard();
        }

        public static IEnumerator DrawOneExtraCard()
        {
            CardDrawPiles3D piles = CardDrawPiles3D.Instance;
            if (piles == null) yield break;
            if (piles.Deck == null) yield break;
            // Stops when there is no draw-pile manager, no deck or an empty deck, so the trigger
            // never tries to draw from nothing.
            if (piles.Deck.CardsInDeck <= 0) yield break;

            if (piles.Pile != null)
            {
                piles.Pile.Draw();
            }

            yield return piles.DrawCardFromDeck(null, null);
        }
        
        public static void ClearPending()
        {
            PendingExtraDraws = 0;
        }
    }
}

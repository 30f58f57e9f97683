/*
 * Updates a card's tail portrait after TailOnHit.SetTailLost runs: when lost is true it switches
 * to the lost-tail image, otherwise back to the normal one. The owning PlayableCard is found by
 * reflection on a member named Card.
 */
using System;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.CardHelper.Portrait
{
    [HarmonyPatch(typeof(TailOnHit), "SetTailLost")]
    public static class TailPortraitPatch
    {
        public static void Postfix(
            TailOnHit __instance,
            bool lost)
        {
            if (__instance == null)
            {
                return;
            }

            PlayableCard card = GetCard(__instance);

            if (card == null || card.Info == null)
            {
                return;
            }

            if (lost)
            {
                TailPortraitSwitch.SwitchToLostTail(card);
            }
            else
            {
                TailPortraitSwitch.Reset(card);
            }
        }

        /// <summary>
        /// Tries a property named Card first, then a field named Card on the behaviour's type and
        /// on each base type in turn. It takes the first member whose type is
        /// PlayableCard-compatible and which holds a non-null card. Exceptions from reading a
        /// member are swallowed and the search continues; null is returned when nothing matches.
        /// </summary>
        private static PlayableCard GetCard(
            TailOnHit behaviour)
        {
            if (behaviour == null)
            {
                return null;
            }

            PropertyInfo prop =
                AccessTools.Property(
                    behaviour.GetType(),
                    "Card");

            // The type check keeps a Card member of some other type from being read and cast.
            if (prop != null &&
                typeof(PlayableCard)
                    .IsAssignableFrom(prop.PropertyType))
            {
                try
                {
                    PlayableCard card =
                        prop.GetValue(
                            behaviour,
                            null) as PlayableCard;

                    if (card != null)
                    {
                        return card;
                    }
                }
                catch (Exception)
                {
                }
            }

            Type type = behaviour.GetType();

            while (type != null)
            {
                FieldInfo field =
                    AccessTools.Field(
                        type,
                        "Card");

                if (field != null &&
                    typeof(PlayableCard)
                        .IsAssignableFrom(
                            field.FieldType))
                {
                    try
                    {
                        PlayableCard card =
                            field.GetValue(behaviour)
                            as PlayableCard;

                        if (card != null)
                        {
                            return card;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                type = type.BaseType;
            }

            return null;
        }
    }
}

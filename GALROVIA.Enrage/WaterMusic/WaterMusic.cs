/*
 * Defines Water Music, which changes the Power of any creature that resurfaces from Submerge: +1
 * if it is on the same side as the Water Music card, and -1 if it is not. A Harmony postfix on
 * Submerge.OnResurface finds the resurfacing card and passes it to each WaterMusicBehaviour in the
 * static ActiveWaterMusic list. Each behaviour joins that list in Awake and leaves it in
 * OnDestroy. Every valid behaviour adds its own mod, so two allied Water Music cards give +2.
 */
using System.Collections.Generic;
using HarmonyLib;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.WaterMusic;

public static class WaterMusicAPI
{
    public static AbilityManager.FullAbility ability;
    public static Ability WaterMusicAbility;

    public static void Init()
    {
        AbilityInfo ab = ScriptableObject.CreateInstance<AbilityInfo>();
        ab.name = "Water Music";
        ab.rulebookName = "Water Music";
        ab.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
        ab.powerLevel = 4;
        ab.opponentUsable = false;
        ab.canStack = false;

        Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Water_Music.png", FilterMode.Point);
        System.Reflection.FieldInfo rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        if (rulebookField != null)
        {
            rulebookField.SetValue(ab, "When a creature emerges, if it is an ally, [creature] gives it 1 Power; if it is an enemy, [creature] reduces it by 1.");
        }

        ability = AbilityManager.Add("GALROVIA", ab, typeof(WaterMusicBehaviour), icon);
        WaterMusicAbility = ab.ability;
    }
}

public class WaterMusicBehaviour : ExtendedAbilityBehaviour
{
    public static List<WaterMusicBehaviour> ActiveWaterMusic = new List<WaterMusicBehaviour>();

    /// <summary>
    /// This holds the net Power change this behaviour has given each creature; for example, two
    /// resurfaces of one ally record 2.
    /// </summary>
    private Dictionary<PlayableCard, int> AppliedBuff = new Dictionary<PlayableCard, int>();

    public override Ability Ability => WaterMusicAPI.ability.Id;

    private void Awake()
    {
        if (!ActiveWaterMusic.Contains(this))
        {
            ActiveWaterMusic.Add(this);
        }
    }

    private void OnDestroy()
    {
        ActiveWaterMusic.Remove(this);
        AppliedBuff.Clear();
    }

    public bool IsValid()
    {
        return Card != null && !Card.Dead && Card.OnBoard;
    }

    public void OnCreatureResurface(PlayableCard creature)
    {
        // A registered behaviour may belong to a card that has died but whose object still exists,
        // or to one held in hand.
        if (!IsValid())
            return;

        if (creature == null || creature.Dead)
            return;

        // Matching OpponentCard values mean the two cards are on the same side, so an ally gets +1
        // and an enemy gets -1.
        int direction = Card.OpponentCard == creature.OpponentCard ? 1 : -1;
        if (AppliedBuff.ContainsKey(creature))
        {
            AppliedBuff[creature] += direction;
        }
        else
        {
            AppliedBuff.Add(creature, direction);
        }

        CardModificationInfo mod = new CardModificationInfo();
        mod.attackAdjustment = direction;
        // Every call adds a new temporary mod, so the changes build up across repeated resurfaces.
        creature.AddTemporaryMod(mod);
        creature.OnStatsChanged();
    }
}

[HarmonyPatch(typeof(Submerge), "OnResurface")]
public static class WaterMusicResurfacePatch
{
    /// <summary>
    /// The postfix runs after the game's own OnResurface has finished.
    /// </summary>
    [HarmonyPostfix]
    public static void Postfix(Submerge __instance)
    {
        if (__instance == null)
            return;

        PlayableCard resurfaced = GetCard(__instance);
        if (resurfaced == null)
            return;

        // The loop walks a copy of the list, because changing a List during foreach would throw.
        WaterMusicBehaviour[] activeCopy = WaterMusicBehaviour.ActiveWaterMusic.ToArray();
        foreach (WaterMusicBehaviour behaviour in activeCopy)
        {
            if (behaviour == null)
                continue;

            behaviour.OnCreatureResurface(resurfaced);
        }
    }

    /// <summary>
    /// Finds the card by reflection. The search starts at the runtime type and climbs through base
    /// types, checking properties before fields at each level. It returns the value of the first
    /// member whose declared type is exactly PlayableCard, so a member typed as a subclass is not
    /// matched. If no such member exists, it returns null and the postfix does nothing.
    /// </summary>
    private static PlayableCard GetCard(Submerge submerge)
    {
        System.Type submergeType = submerge.GetType();
        while (submergeType != null)
        {
            System.Reflection.PropertyInfo[] props = submergeType.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            foreach (System.Reflection.PropertyInfo prop in props)
            {
                if (prop.PropertyType == typeof(PlayableCard))
                {
                    return prop.GetValue(submerge) as PlayableCard;
                }
            }

            System.Reflection.FieldInfo[] fields = submergeType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            foreach (System.Reflection.FieldInfo field in fields)
            {
                if (field.FieldType == typeof(PlayableCard))
                {
                    return field.GetValue(submerge) as PlayableCard;
                }
            }

            submergeType = submergeType.BaseType;
        }

        return null;
    }
}

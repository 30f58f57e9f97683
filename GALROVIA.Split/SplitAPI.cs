/*
 * Builds the Split ability's info, loads its sigil texture, sets its rulebook description and
 * registers it with the ability manager. The registered result is kept in a static field, which
 * SplitBehaviour reads for its ability id.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Split;

public static class SplitAPI
{
	/// <summary>
	/// Stays null until Init runs; SplitBehaviour dereferences it with the null-forgiving operator,
	/// so Init must run before any Split card is used.
	/// </summary>
	public static AbilityManager.FullAbility? ability;

	public static void Init()
	{
		AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

		info.name = "Split";
		info.rulebookName = "Split";
		info.metaCategories = new List<AbilityMetaCategory>
		{
			AbilityMetaCategory.Part1Rulebook
		};
		info.powerLevel = 5;
		info.opponentUsable = false;

		Texture sigilTexture = TextureHelper.GetImageAsTexture("GalroVia_Split.png");

		// rulebookDescription is non-public, so it is written through reflection; if the field is
		// not found, the description is silently left unset.
		var descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		if (descField is not null)
		{
			descField.SetValue(info, "When [creature] dies, place a Split card on its left and right. The Split card's stats are half of this card's.");
		}

		ability = AbilityManager.Add("GALROVIA", info, typeof(SplitBehaviour), sigilTexture);
	}
}

using UnityEngine;
using BepInEx;
using InscryptionAPI.Ascension;
using InscryptionAPI.Card;

/// <summary>
/// Registers the extra starter decks with InscryptionAPI's StarterDeckManager; each call takes an
/// ID, title, texture file name, card name list and an unlock level.
/// </summary>
public static class StarterDeck
{
	/// <summary>
	/// Must run before challenge mode builds its deck list, so Plugin.Awake calls it once at load.
	/// Calling it twice would register each ID again.
	/// </summary>
	public static void Init()
	{
		//HIVE WILL
		StarterDeckManager.New(
						"com.galrovia.hive", // ID
						"Hive Will", // Title
						"GALROVIA_HiveDeck.png", // Texture name
						new string[]{"Beehive","GALROVIA_BEE_WORKER","GALROVIA_BEE_QUEEN"}, // Card list
						0 // Unlock level
					);
		//POISON
		StarterDeckManager.New(
						"com.galrovia.poison", // ID
						"Poison", // Title
						"GALROVIA_Poison.png", // Texture name
						new string[]{"Skink","GALROVIA_DART_FROG","Adder"}, // Card list
						0 // Unlock level
					);
		//STRAFE
		StarterDeckManager.New(
						"com.galrovia.strafe", // ID
						"Strafe", // Title
						"GALROVIA_Strafe.png", // Texture name
						new string[]{"ElkCub","GALROVIA_ANTELOPE","Bull"}, // Card list
						0 // Unlock level
					);
		//CAT
		StarterDeckManager.New(
						"com.galrovia.cat", // ID
						"Cat", // Title
						"GALROVIA_Cat.png", // Texture name
						new string[]{"Cat","GALROVIA_LYNX","GALROVIA_CAT_OF_ULTHAR"}, // Card list
						0 // Unlock level
					);
		//BONES
		StarterDeckManager.New(
						"com.galrovia.bones", // ID
						"Bones", // Title
						"GALROVIA_Bones.png", // Texture name
						new string[]{"GALROVIA_FILES","GALROVIA_BONEGULL","Lammergeier"}, // Card list
						0 // Unlock level
					);
		//ATTACK
		StarterDeckManager.New(
						"com.galrovia.attack", // ID
						"Attack", // Title
						"GALROVIA_Attack.png", // Texture name
						new string[]{"Mantis","GALROVIA_STAG_BEETLE","GALROVIA_MANTIS_SHRIMP"}, // Card list
						0 // Unlock level
					);
		//SHIELD
		StarterDeckManager.New(
						"com.galrovia.shield", // ID
						"Shield", // Title
						"GALROVIA_Shield.png", // Texture name
						new string[]{"GALROVIA_HONEY_BADGER","GALROVIA_SNAIL","GALROVIA_TRICERATOPS"}, // Card list
						0 // Unlock level
					);
		//PURE
		StarterDeckManager.New(
						"com.galrovia.pure", // ID
						"Pure", // Title
						"GALROVIA_Pure.png", // Texture name
						new string[]{"GALROVIA_PURE_PELT","GALROVIA_PURE_PELT","GALROVIA_PURE_PELT"}, // Card list
						0 // Unlock level
					);
		//RUNNING
		StarterDeckManager.New(
						"com.galrovia.running", // ID
						"Running", // Title
						"GALROVIA_Running.png", // Texture name
						new string[]{"SquirrelBall","GALROVIA_OSTRICH","GALROVIA_CHEETAH"}, // Card list
						0 // Unlock level
					);
	}
}

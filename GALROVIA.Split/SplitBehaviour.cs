/*
 * Implements the Split sigil: when the card carrying it dies in combat, up to two cards are
 * spawned in the slots beside the death slot. Each spawned card gets half the dead card's current
 * attack and half its base health. Card names come from extended properties on the dead card, with
 * a default when a property is empty. When the death slot has no neighbour on a side, that side's
 * slot is taken from the far end of the owner's row, and cards are spawned only into empty slots.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Split;

public class SplitBehaviour : ExtendedAbilityBehaviour
{
	private const string LEFT_PROPERTY = "Split_0";
	private const string RIGHT_PROPERTY = "Split_1";
	private const string DEFAULT_LEFT_CARD = "Skeleton";
	private const string DEFAULT_RIGHT_CARD = "Skeleton";

	public override Ability Ability => SplitAPI.ability!.Id;

	/// <summary>
	/// Although this hook fires for any card's death, it responds only when its own card dies from
	/// combat.
	/// </summary>
	public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
	{
		if (Card == null) return false;
		if (card == null) return false;
		if (!fromCombat) return false;
		return card == Card;
	}

	public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
	{
		// Repeats the trigger checks, so the routine does nothing if it runs without them holding.
		if (Card == null || card == null) yield break;
		if (card != Card) yield break;
		if (!fromCombat) yield break;

		int originalAttack = card.Attack;
		int baseHealth = card.Info.Health;

		// Attack halves the current value and health halves the printed base. For example, attack
		// 5 and health 3 give 2/1, and health 1 floors to 0 but is raised to 1.
		int splitAttack = Mathf.Max(0, Mathf.FloorToInt(originalAttack / 2f));
		int splitHealth = Mathf.Max(1, Mathf.FloorToInt(baseHealth / 2f));

		string leftCardName = card.Info.GetExtendedProperty(LEFT_PROPERTY);
		if (string.IsNullOrEmpty(leftCardName)) leftCardName = DEFAULT_LEFT_CARD;

		string rightCardName = card.Info.GetExtendedProperty(RIGHT_PROPERTY);
		if (string.IsNullOrEmpty(rightCardName)) rightCardName = DEFAULT_RIGHT_CARD;

		BoardManager board = Singleton<BoardManager>.Instance;
		if (board == null) yield break;

		// Slots are picked before the trigger sequence but checked for emptiness only after it.
		CardSlot? leftSlot = GetLeftSplitSlot(board, deathSlot, card.OpponentCard);
		CardSlot? rightSlot = GetRightSplitSlot(board, deathSlot, card.OpponentCard);

		yield return PreSuccessfulTriggerSequence();

		if (leftSlot != null && leftSlot.Card == null)
		{
			yield return SpawnSplitCard(leftCardName, leftSlot, splitAttack, splitHealth);
		}

		if (rightSlot != null && rightSlot.Card == null)
		{
			yield return SpawnSplitCard(rightCardName, rightSlot, splitAttack, splitHealth);
		}

		yield return LearnAbility(0.5f);
	}

	/// <summary>
	/// Gives the left neighbour, or the last slot of the owner's row when there is none. For
	/// example, dying at index 0 of a four-slot row targets index 3.
	/// </summary>
	CardSlot? GetLeftSplitSlot(BoardManager board, CardSlot deathSlot, bool opponentCard)
	{
		if (board == null || deathSlot == null) return null;

		CardSlot? adjacent = board.GetAdjacent(deathSlot, true);
		if (adjacent != null) return adjacent;

		var allSlots = opponentCard ? board.OpponentSlotsCopy : board.PlayerSlotsCopy;
		if (allSlots == null || allSlots.Count == 0) return null;

		return allSlots[allSlots.Count - 1];
	}

	/// <summary>
	/// Mirrors the left lookup: it gives the right neighbour, otherwise index 0 of the owner's row.
	/// </summary>
	CardSlot? GetRightSplitSlot(BoardManager board, CardSlot deathSlot, bool opponentCard)
	{
		if (board == null || deathSlot == null) return null;

		CardSlot? adjacent = board.GetAdjacent(deathSlot, false);
		if (adjacent != null) return adjacent;

		var allSlots = opponentCard ? board.OpponentSlotsCopy : board.PlayerSlotsCopy;
		if (allSlots == null || allSlots.Count == 0) return null;

		return allSlots[0];
	}

	IEnumerator SpawnSplitCard(string cardName, CardSlot targetSlot, int attack, int health)
	{
		if (string.IsNullOrEmpty(cardName)) yield break;
		if (targetSlot == null) yield break;
		if (targetSlot.Card != null) yield break;

		CardInfo? splitInfo = CardLoader.GetCardByName(cardName);
		if (splitInfo == null) yield break;

		// Works on a clone of the looked-up CardInfo rather than on the returned object itself.
		splitInfo = splitInfo.Clone() as CardInfo;
		if (splitInfo == null) yield break;

		PlayableCard splitCard = CardSpawner.SpawnPlayableCardWithCopiedMods(splitInfo, Card, SplitAPI.ability!.Id);
		if (splitCard == null) yield break;

		CardModificationInfo splitStatMod = new CardModificationInfo();
		// Adjustments are differences from the spawned stats, so the final stats equal the
		// targets. For example, a 1/1 card aimed at 2/3 gets +1 attack and +2 health.
		splitStatMod.attackAdjustment = attack - splitCard.Attack;
		splitStatMod.healthAdjustment = health - splitCard.MaxHealth;
		splitCard.AddTemporaryMod(splitStatMod);
		splitCard.RenderCard();

		// Positions the card above and behind the target slot before it is resolved onto the
		// board.
		splitCard.transform.position = targetSlot.transform.position + Vector3.back * 2f + Vector3.up * 2f;
		splitCard.transform.rotation = Quaternion.Euler(110f, 90f, 90f);

		BoardManager board = Singleton<BoardManager>.Instance;
		if (board == null) yield break;

		// Checks occupancy again after spawning; if the slot has filled in the meantime, the
		// spawned object is destroyed instead of placed.
		if (targetSlot.Card != null)
		{
			if (splitCard != null) UnityEngine.Object.Destroy(splitCard.gameObject);
			yield break;
		}

		yield return board.ResolveCardOnBoard(splitCard, targetSlot, 0.1f, null, true);

		// Plays the effect only if the card actually ended up in a slot and has an animation
		// controller.
		if (splitCard != null && splitCard.Slot != null && splitCard.Anim != null)
		{
			splitCard.Anim.StrongNegationEffect();
		}
	}
}

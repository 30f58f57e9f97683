/*
 * Defines Lightning, a Strafe variant that slides its card through as many empty slots as it can
 * in one direction. LightningAPI.Init registers the ability with LightningBehaviour. That class
 * subclasses the game's Strafe and replaces only DoStrafe, so the base class decides when the move
 * runs and supplies the two neighbouring slots. DoStrafe settles on a direction, steps one slot at
 * a time until it is blocked, then plays the trigger sequence if the card moved, or a negation
 * shake if it did not.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Lightning;

public static class LightningAPI
{
    public static AbilityManager.FullAbility ability;
    public static Ability LightningAbility;

    public static void Init()
    {
        AbilityInfo ab = ScriptableObject.CreateInstance<AbilityInfo>();
        ab.name = "Lightning";
        ab.rulebookName = "Lightning";
        ab.metaCategories = new List<AbilityMetaCategory> {
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        };
        ab.powerLevel = 2;
        ab.opponentUsable = true;
        ab.canStack = false;

        Texture icon = TextureHelper.GetImageAsTexture("GALROVIA_Lightning.png", FilterMode.Point);

        Texture2D pxIcon = TextureHelper.GetImageAsTexture("GALROVIA_Lightning_px.png", FilterMode.Point);
        if (pxIcon != null)
        {
            ab.pixelIcon = Sprite.Create(pxIcon, new Rect(0f, 0f, pxIcon.width, pxIcon.height), new Vector2(0.5f, 0.5f));
        }

        FieldInfo rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
        if (rulebookField != null)
        {
            rulebookField.SetValue(ab, "At the end of the owner's turn, [creature] moves repeatedly in one direction until it can move no further.");
        }

        ability = AbilityManager.Add("GALROVIA", ab, typeof(LightningBehaviour), icon);
        LightningAbility = ab.ability;
    }
}
public class LightningBehaviour : Strafe
{
    public override Ability Ability => LightningAPI.ability.Id;

    protected override IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
    {
        // A side counts as open only when the slot exists and holds no card.
        bool leftAvailable = toLeft != null && toLeft.Card == null;
        bool rightAvailable = toRight != null && toRight.Card == null;

        // The card reverses only when its current direction is blocked. Example: movingLeft is
        // true, the left is blocked and the right is open, so the card goes right. When both sides
        // are blocked, movingLeft always ends up true and the left loop breaks on its first check.
        if (movingLeft && !leftAvailable)
        {
            movingLeft = false;
        }

        if (!movingLeft && !rightAvailable)
        {
            movingLeft = true;
        }

        // currentSlot is advanced after each step, so each GetAdjacent call looks beyond the slot
        // the card has just entered.
        CardSlot currentSlot = Card.Slot;
        bool moved = false;

        if (movingLeft)
        {
            while (true)
            {
                // With true, GetAdjacent returns the left neighbour. The loop stops at the board
                // edge (null) or at the first occupied slot, leaving the card beside the obstacle.
                CardSlot next = BoardManager.Instance.GetAdjacent(currentSlot, true);
                if (next == null || next.Card != null)
                {
                    break;
                }

                yield return MoveToSlot(next, true);
                currentSlot = next;
                moved = true;
                // This short pause separates the steps so that each one shows as its own movement.
                yield return new WaitForSeconds(0.05f);
            }
        }
        else
        {
            while (true)
            {
                // With false, GetAdjacent looks right; the stopping rule is the same as in the
                // left loop.
                CardSlot next = BoardManager.Instance.GetAdjacent(currentSlot, false);
                if (next == null || next.Card != null)
                {
                    break;
                }

                yield return MoveToSlot(next, true);
                currentSlot = next;
                moved = true;
                yield return new WaitForSeconds(0.05f);
            }
        }

        // moved stays false only when the first neighbour in the chosen direction was already
        // blocked.
        if (moved)
        {
            yield return PreSuccessfulTriggerSequence();
            yield return LearnAbility(0f);
        }
        else
        {
            Card.Anim.StrongNegationEffect();
            yield return new WaitForSeconds(0.15f);
        }
    }
}

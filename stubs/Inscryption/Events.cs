// Stand-in for the pieces a map event's sequence drives: the rulebook on the table, the
// opponent's masks and head, cards the player picks by clicking, and the deck pile. Nothing here
// shows or animates them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public class TableRuleBook : Singleton<TableRuleBook>
    {
        public void SetOnBoard(bool onBoard) { }
    }

    public class DoctorMask : MonoBehaviour
    {
        public void SetEyesActive(bool active) { }
    }

    public class LeshyAnimationController : Singleton<LeshyAnimationController>
    {
        public enum Mask { Doctor }

        public GameObject CurrentMask { get; private set; }

        public bool EyeAnimationsDisabled { get; set; }

        public void PutOnMask(Mask mask, bool immediate = false)
        {
            CurrentMask = new GameObject(mask + "Mask");
            CurrentMask.transform.SetParent(transform);
            if (mask == Mask.Doctor) CurrentMask.AddComponent<DoctorMask>();
        }

        public IEnumerator TakeOffMask()
        {
            Destroy(CurrentMask);
            CurrentMask = null;
            yield return new WaitForSeconds(0.25f);
        }

        public void PlayPrepareSpecialAbility() { }
    }

    public class OpponentAnimationController : Singleton<OpponentAnimationController>
    {
        public void SetHeadTrigger(string trigger) { }

        public void SetHeadBool(string name, bool value) { }
    }

    /// <summary>A card the player picks by clicking it; the click calls OnCardSelected.</summary>
    public class SelectableCard : PlayableCard
    {
        public Action<SelectableCard> OnCardSelected;

        public void SetEnabled(bool enabled) => this.enabled = enabled;

        public void SetInteractionEnabled(bool interactionEnabled) { }

        public void SetFaceUp(bool faceUp, bool immediate = false) => SetFaceDown(!faceUp, immediate);

        public void MoveToPosition(Vector3 position, float duration) => transform.position = position;
    }

    /// <summary>The pile of cards on the table (the deck).</summary>
    public class InteractablePileCardSlot : MonoBehaviour
    {
        public void ConfigureForPileOfCards(List<CardInfo> cards, float spacing) { }
    }
}

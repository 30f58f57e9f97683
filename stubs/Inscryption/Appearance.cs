// Stand-in for the card game's card appearance behaviours: components that change how a card
// renders; ApplyAppearance runs each time the card renders.
using UnityEngine;

namespace DiskCardGame
{
    public abstract class CardAppearanceBehaviour : MonoBehaviour
    {
        public enum Appearance { None, RareCardBackground, TerrainBackground, AnimatedPortrait, GoldEmission, HologramPortrait, NUM_APPEARANCES }

        public Card Card => GetComponent<Card>();

        public abstract void ApplyAppearance();
    }
}

// Stand-in for the card game's special stat icons: a card with one carries the icon's
// VariableStatBehaviour, whose values are added to the card's power and health.
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public class StatIconInfo : ScriptableObject
    {
        public SpecialStatIcon iconType;
        public string rulebookName;
        public string rulebookDescription;
        public Texture iconGraphic;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
        public bool appliesToAttack;
        public bool appliesToHealth;
    }

    public abstract class VariableStatBehaviour : SpecialCardBehaviour
    {
        protected abstract SpecialStatIcon IconType { get; }

        /// <summary>The icon's power and health for the card as the board stands now.</summary>
        protected abstract int[] GetStatValues();

        public int[] StatValues => GetStatValues();
    }
}

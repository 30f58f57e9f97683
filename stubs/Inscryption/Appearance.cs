// Stand-in for the card game's card appearance behaviours: components that change how a card
// renders; ApplyAppearance runs each time the card renders. And the stats layer, whose material
// shows the card's rendered face.
using UnityEngine;

namespace DiskCardGame
{
    public abstract class CardAppearanceBehaviour : MonoBehaviour
    {
        public enum Appearance { None, RareCardBackground, TerrainBackground, AnimatedPortrait, GoldEmission, HologramPortrait, NUM_APPEARANCES }

        public Card Card => GetComponent<Card>();

        public abstract void ApplyAppearance();
    }

    /// <summary>The layer showing the card's rendered face: its material holds the rendered texture and emission.</summary>
    public class RenderStatsLayer : MonoBehaviour
    {
        public Material Material { get; set; } = new Material(Shader.Find("Card/StatsLayer"));

        public PlayableCard PlayableCard => GetComponent<PlayableCard>();

        /// <summary>The layer's glow; nothing here draws it.</summary>
        public void SetEmissionColor(Color color) { }

        /// <summary>Puts a newly rendered face (or its emission) on the layer's material.</summary>
        public void AssignCopiedRenderTexture(Texture tex, bool emission) => Material.SetTexture(emission ? "_EmissionMap" : "_MainTex", tex);
    }
}

/*
 * Registers the Fungal Stitch node type with the Inscryption API's node manager and keeps the
 * returned handle in a static field that the map patches read.
 */
using DiskCardGame;
using InscryptionAPI.Helpers;
using InscryptionAPI.Nodes;
using System.Collections.Generic;
using UnityEngine;


namespace GALROVIA.Node
{
    public static class FungalStitchNode
    {
        /// <summary>
        /// Null until Register runs; both map patches skip their work while it is null.
        /// </summary>
        public static NewNodeManager.FullNode Node;

        public static void Register()
        {
            var assembly = typeof(FungalStitchNode).Assembly;

            // Registered as a special event run by FungalStitchNodeSequencer, with four images
            // loaded through this assembly and a condition limiting it to region index 3.
            Node = NewNodeManager.New(
                "GALROVIA_FUNGAL_STITCH",
                "Fungal Stitch",
                GenerationType.SpecialEvent,
                typeof(FungalStitchNodeSequencer),
                new List<Texture2D>
                {
                    TextureHelper.GetImageAsTexture("FungalStitch_1.png", assembly),
                    TextureHelper.GetImageAsTexture("FungalStitch_2.png", assembly),
                    TextureHelper.GetImageAsTexture("FungalStitch_3.png", assembly),
                    TextureHelper.GetImageAsTexture("FungalStitch_4.png", assembly),
                },
                new List<NodeData.SelectionCondition>
                {
                    new NodeData.WithinRegionIndexRange(3, 3)
                }
            );
        }
    }
}

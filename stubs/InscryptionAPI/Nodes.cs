// Replacement of InscryptionAPI's custom map nodes: a registered node carries its sequencer type and
// map art; entering its node data on the map runs that sequencer's custom sequence.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace InscryptionAPI.Nodes
{
    public enum GenerationType { None, SpecialEvent }

    public static class NewNodeManager
    {
        public class FullNode
        {
            public string guid;
            public string name;
            public Type nodeSequencerType;
            public List<Texture2D> nodeAnimation;
        }

        public static readonly List<FullNode> NewNodes = new List<FullNode>();

        public static FullNode New(string guid, string name, GenerationType generationType, Type nodeSequencerType, List<Texture2D> nodeAnimation, List<NodeData.SelectionCondition> generationPrerequisites)
        {
            var node = new FullNode
            {
                guid = guid,
                name = name,
                nodeSequencerType = nodeSequencerType,
                nodeAnimation = nodeAnimation
            };
            NewNodes.Add(node);
            return node;
        }

        [HarmonyPatch(typeof(SpecialNodeHandler), nameof(SpecialNodeHandler.StartSpecialNodeSequence))]
        private static class EnterNodePatch
        {
            private static bool Prefix(SpecialNodeData nodeData, ref IEnumerator __result)
            {
                if (!(nodeData is CustomSpecialNodeData custom)) return true;
                __result = RunNode(custom);
                return false;
            }
        }

        /// <summary>Runs the node's sequencer, then returns to the map.</summary>
        private static IEnumerator RunNode(CustomSpecialNodeData node)
        {
            var go = new GameObject(node.Node.guid);
            go.transform.SetParent(GameScene.Root);
            var sequencer = (CustomCardChoiceNodeSequencer)go.AddComponent(node.Node.nodeSequencerType);
            yield return sequencer.DoCustomSequence(node);
            if (sequencer.ShouldDestroyOnEnd(node)) UnityEngine.Object.Destroy(sequencer.gameObject);
            if (!sequencer.ShouldNotReturnToMapOnEnd(node)) Singleton<ViewManager>.Instance.SwitchToView(View.MapDefault);
        }
    }

    public class CustomSpecialNodeData : SpecialNodeData
    {
        public NewNodeManager.FullNode Node { get; }

        public CustomSpecialNodeData(NewNodeManager.FullNode node) { Node = node; }
    }

    /// <summary>The sequencer of a custom node that lets the player pick cards.</summary>
    public abstract class CustomCardChoiceNodeSequencer : ManagedBehaviour
    {
        public virtual bool ShouldDestroyOnEnd(CustomSpecialNodeData node) => false;

        public virtual bool ShouldNotReturnToMapOnEnd(CustomSpecialNodeData node) => false;

        public abstract IEnumerator DoCustomSequence(CustomSpecialNodeData node);

        /// <summary>Takes over the game's card-choice table for the node: its deck pile is laid out when missing.</summary>
        public void Inherit(CustomSpecialNodeData node)
        {
            if (!UnityEngine.Object.FindObjectOfType<InteractablePileCardSlot>())
                new GameObject("DeckPile").AddComponent<InteractablePileCardSlot>().transform.SetParent(GameScene.Root);
        }
    }
}

// Stand-in for the card game's scene: every object of a battle hangs under one root, so that a new
// battle (or a new test) starts from an empty table.
using UnityEngine;

namespace DiskCardGame
{
    public static class GameScene
    {
        private static GameObject root;

        /// <summary>The root the game's objects hang under.</summary>
        public static Transform Root => (root ? root : root = new GameObject("Scene")).transform;

        /// <summary>Clears the table: every card and manager goes; a new board with empty slots comes.</summary>
        public static void NewBattle()
        {
            if (root) Object.Destroy(root);
            root = null;
            new GameObject("Board").AddComponent<BoardManager3D>().transform.SetParent(Root);
            new GameObject("Combat").AddComponent<CombatPhaseManager3D>().transform.SetParent(Root);
        }

        /// <summary>Starts a new save: no run, no Ascension.</summary>
        public static void NewSave()
        {
            SaveManager.SaveFile = new SaveFile();
            AscensionSaveData.Data = new AscensionSaveData();
        }
    }
}

using System.IO;
using System.Linq;
using DiskCardGame;
using PritaTor;

namespace GALROVIA.Dialogue
{
    /// <summary>
    /// Keeps the names of the first-time lines already shown in the game's save: a text file beside
    /// the save file, one name a line.
    /// </summary>
    public static class GALROVIA_SaveManager
    {
        private static string FilePath => Path.Combine(Path.GetDirectoryName(SaveManager.SaveFilePath), "GALROVIA_Dialogue.txt");

        public static void Save() => File.WriteAllLines(FilePath, ChallengeDialogueSaveData.GetSaveList());

        /// <summary>With no file yet, nothing has been shown.</summary>
        public static void Load() => ChallengeDialogueSaveData.LoadFromList(File.Exists(FilePath) ? File.ReadAllLines(FilePath).ToList() : null);
    }
}

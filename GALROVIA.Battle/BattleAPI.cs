/*
 * Builds eleven enemy encounter blueprints with the Inscryption API. Each blueprint is a sequence
 * of turns whose card entries carry difficulty bounds, plus a dominant tribe and an encounter-wide
 * difficulty range. Init fills the static fields, then hooks AddEncountersToRegions into the
 * region manager's list-modification event, which places the blueprints into the Forest, Wetlands
 * and Alpine regions. Later, the EncounterDifficultyPatch postfix reads the encounter-wide ranges
 * set here. It uses them to replace a battle picked for a node whose difficulty lies outside them.
 */
using BepInEx;
using BepInEx.Logging;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Encounters;
using InscryptionAPI.Regions;
using GALROVIA.Tribes;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Battle
{
    /// <summary>
    /// Holds the blueprint fields shared by Init and the region handler, along with the difficulty
    /// bands used to build them.
    /// </summary>
    public static class BattleAPI
    {
        // 难度范围定义
        private const int EASY_MIN = 1;
        /// <summary>
        /// The four bands are contiguous and together cover 1 through 20 with no gap or overlap:
        /// 1–3, 4–8, 9–12 and 13–20. Card entries and encounter ranges below are built from these
        /// bounds, so changing one constant shifts every entry that uses it.
        /// </summary>
        private const int EASY_MAX = 3;
        private const int LOW_MIN = 4;
        private const int LOW_MAX = 8;
        private const int MEDIUM_MIN = 9;
        private const int MEDIUM_MAX = 12;
        private const int HIGH_MIN = 13;
        private const int HIGH_MAX = 20;

        /// <summary>
        /// These fields are assigned only inside Init and stay null until it runs. Any field after
        /// a step that throws also stays null, because the catch ends the rest of Init.
        /// </summary>
        public static EncounterBlueprintData WolfPack;
        public static EncounterBlueprintData SwarmCrisis;
        public static EncounterBlueprintData BoneCrisis;
        public static EncounterBlueprintData Attack;
        public static EncounterBlueprintData HoovedPack;
        public static EncounterBlueprintData Magic;
        public static EncounterBlueprintData Cat;
        public static EncounterBlueprintData Snake;
        public static EncounterBlueprintData Bird;
        public static EncounterBlueprintData Mosquito;
        public static EncounterBlueprintData Crab;

        /// <summary>
        /// Wraps NewCardBlueprint with the band constants. With both defaults an entry spans the
        /// whole 1–20 scale, so callers pass narrower bounds to limit a card to some bands.
        /// </summary>
        private static CardBlueprint Card(string cardName, int minDifficulty = EASY_MIN, int maxDifficulty = HIGH_MAX) =>
            EncounterManager.NewCardBlueprint(cardName, minDifficulty: minDifficulty, maxDifficulty: maxDifficulty);

        /// <summary>
        /// Every blueprint is built and given its range before the handler is subscribed. That way
        /// the first SyncRegionList already sees all fields set.
        /// </summary>
        public static void Init()
        {
            // Any exception in this block is logged and swallowed. A failure stops the remaining
            // setup, including the region hook, but does not stop the plugin from loading.
            try
            {
                // Every blueprint name starts with "VELRILIN"; the difficulty patch relies on that
                // prefix to tell these battles from built-in ones, so a renamed battle would no
                // longer be swapped out.
                WolfPack = EncounterManager.New("VELRILIN_WOLF_PACK");
                // Entries inside one turn act as alternatives by band. At difficulty 2 the first
                // turn keeps GALROVIA_WARG and Rabbit, at 10 GALROVIA_WARG and WolfCub, and at 15
                // GALROVIA_WARG and Wolf. The last turn's only entry, Alpha, is limited to 13–20,
                // so below 13 that turn has nothing in range.
                WolfPack.AddTurns
                (
                    // 枭狼（狼系入口）
                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_WARG", EASY_MIN, HIGH_MAX),
                        Card("Rabbit", EASY_MIN, EASY_MAX),
                        Card("WolfCub", LOW_MIN, MEDIUM_MAX),
                        Card("Wolf", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("WolfCub", EASY_MIN, LOW_MAX),
                        Card("Wolf", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Mole", LOW_MIN, LOW_MAX),
                        Card("WolfCub", MEDIUM_MIN, MEDIUM_MAX),
                        Card("Wolf", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_WARG", LOW_MIN, HIGH_MAX),
                        Card("WolfCub", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Alpha", HIGH_MIN, HIGH_MAX)
                    )
                );

                WolfPack.AddDominantTribes(Tribe.Canine);

                SwarmCrisis = EncounterManager.New("VELRILIN_SWARM_CRISIS");
                // GALROVIA_WHORLTOOTH_WORM opens the battle at every difficulty but returns in the
                // fourth turn only from 13. The last turn's only entry, Mole, starts at 4, so at
                // difficulties 1–3 that turn has nothing in range.
                SwarmCrisis.AddTurns
                (
                    // 蠕虫（虫系入口）
                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_WHORLTOOTH_WORM", EASY_MIN, HIGH_MAX),
                        Card("Bee", LOW_MIN, LOW_MAX),
                        Card("AntQueen", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Bee", EASY_MIN, LOW_MAX),
                        Card("Ant", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Bee", MEDIUM_MIN, MEDIUM_MAX),
                        Card("GALROVIA_WASP", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_WHORLTOOTH_WORM", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Mole", LOW_MIN, HIGH_MAX)
                    )
                );

                SwarmCrisis.AddDominantTribes(Tribe.Insect);

                BoneCrisis = EncounterManager.New("VELRILIN_BONE_CRISIS");
                // The empty list is a turn with no cards, which keeps the later turns in their
                // positions. Only the first turn and DireWolfCub (13–20) are banded here. In that
                // first turn, GALROVIA_GULPER_EEL joins from 9 while GALROVIA_ARMORED_CATFISH
                // appears at every difficulty.
                BoneCrisis.AddTurns
                (
                    // 巨骸鳣（鱼系入口）
                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_GULPER_EEL", MEDIUM_MIN, HIGH_MAX),
                        Card("GALROVIA_ARMORED_CATFISH", EASY_MIN, HIGH_MAX)
                    ),

                    // 白骨鸥（骨架平民单卡入口）
                    EncounterManager.CreateTurn("GALROVIA_BONEGULL"),

                    new List<CardBlueprint>(),

                    EncounterManager.CreateTurn("Mole"),
                    EncounterManager.CreateTurn("GALROVIA_BONEGULL"),

                    EncounterManager.CreateTurn(Card("DireWolfCub", HIGH_MIN, HIGH_MAX))
                );

                BoneCrisis.AddDominantTribes(Tribe.Bird);

                Attack = EncounterManager.New("VELRILIN_ATTACK");
                // Plain-name turns mix with banded ones. Because the fifth turn is empty, the
                // GALROVIA_MANTIS_SHRIMP entry at 13–20 arrives in the sixth. Mole and Porcupine
                // split the second turn at 12/13 with no overlap.
                Attack.AddTurns
                (
                    // 甲壳兽（兽系入口）
                    EncounterManager.CreateTurn("Mantis", "GALROVIA_MANTIS_SHRIMP"),

                    EncounterManager.CreateTurn
                    (
                        Card("Mole", EASY_MIN, MEDIUM_MAX),
                        Card("Porcupine", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn("Mantis"),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_STAG_BEETLE", MEDIUM_MIN, HIGH_MAX)
                    ),

                    new List<CardBlueprint>(),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_MANTIS_SHRIMP", HIGH_MIN, HIGH_MAX)
                    )
                );

                // TribesAPI.Crustacean comes from the GALROVIA.Tribes plugin rather than the
                // game's Tribe enum, and Crab reuses the same tribe further down.
                Attack.AddDominantTribes(TribesAPI.Crustacean);

                HoovedPack = EncounterManager.New("VELRILIN_HoovedPack");
                // At difficulty 5 the first turn holds Mole and GALROVIA_ANTELOPE, the second
                // ElkCub and the third ElkCub. The fourth to sixth turns (Bull, Pronghorn, Elk)
                // only have entries in range from 13.
                HoovedPack.AddTurns
                (
                    // 斑羚（鹿系入口）
                    EncounterManager.CreateTurn
                    (
                        Card("Mole", LOW_MIN, HIGH_MAX),
                        Card("GALROVIA_ANTELOPE", EASY_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("ElkCub", EASY_MIN, LOW_MAX),
                        Card("Elk", MEDIUM_MIN, MEDIUM_MAX),
                        Card("Bull", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("ElkCub", LOW_MIN, LOW_MAX),
                        Card("GALROVIA_ANTELOPE", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Bull", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Pronghorn", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Elk", HIGH_MIN, HIGH_MAX)
                    )
                );

                HoovedPack.AddDominantTribes(Tribe.Hooved);

                Magic = EncounterManager.New("VELRILIN_MAGIC");
                // Every turn here is built from plain names, so no entry is narrowed by
                // difficulty. The encounter as a whole is limited to 9–20 further down.
                Magic.AddTurns
                (
                    // 悲伤铰线木偶（术法入口）
                    EncounterManager.CreateTurn("GALROVIA_PUPPET_SAD", "GALROVIA_PUPPETEER_FEAR"),

                    EncounterManager.CreateTurn("Alpha", "GALROVIA_PUPPETEER_HAPPY"),

                    EncounterManager.CreateTurn("GALROVIA_PUPPET_SAD"),

                    EncounterManager.CreateTurn("GALROVIA_PUPPETEER_FEAR"),

                    EncounterManager.CreateTurn("Mole")
                );

                Magic.AddDominantTribes(TribesAPI.Magic);

                Cat = EncounterManager.New("VELRILIN_CAT");
                // The first and third turns are identical: GALROVIA_LYNX at every difficulty plus
                // GALROVIA_BLACK_PANTHER from 9. In the last two turns the bands split at 12/13.
                // For example, difficulty 10 gives GALROVIA_BLACK_PANTHER then GALROVIA_LYNX, and
                // difficulty 15 gives GALROVIA_LION then GALROVIA_BLACK_PANTHER.
                Cat.AddTurns
                (
                    // 猞猁（猫系入口）
                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_LYNX", EASY_MIN, HIGH_MAX),
                        Card("GALROVIA_BLACK_PANTHER", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn("Mole"),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_LYNX", EASY_MIN, HIGH_MAX),
                        Card("GALROVIA_BLACK_PANTHER", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_BLACK_PANTHER", LOW_MIN, MEDIUM_MAX),
                        Card("GALROVIA_LION", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_LYNX", LOW_MIN, MEDIUM_MAX),
                        Card("GALROVIA_BLACK_PANTHER", HIGH_MIN, HIGH_MAX)
                    )
                );

                Cat.AddDominantTribes(TribesAPI.Feline);

                Snake = EncounterManager.New("VELRILIN_SNAKE");
                // At difficulty 6 the first turn holds GALROVIA_DART_FROG and Skink, and the third
                // holds Mole. From 9, GALROVIA_INK_ADDER takes the places of Skink and Mole in
                // those turns. The last turn has an entry only at 13–20.
                Snake.AddTurns
                (
                    // 箭毒蛙（天然毒素入口）
                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_DART_FROG", EASY_MIN, HIGH_MAX),
                        Card("Skink", LOW_MIN, LOW_MAX),
                        Card("GALROVIA_INK_ADDER", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn("Skink"),

                    EncounterManager.CreateTurn
                    (
                        Card("Mole", LOW_MIN, LOW_MAX),
                        Card("GALROVIA_INK_ADDER", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Skink", MEDIUM_MIN, MEDIUM_MAX),
                        Card("GALROVIA_INK_ADDER", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_TRICERATOPS", HIGH_MIN, HIGH_MAX)
                    )
                );

                Snake.AddDominantTribes(Tribe.Reptile);

                Bird = EncounterManager.New("VELRILIN_BIRD");
                // Raven opens at every difficulty, paired with Porcupine at 9–12 or RavenEgg at
                // 13–20. MoleMan in the fourth turn exists only at 13–20 and Kingfisher in the
                // fifth only at 9–12, so no difficulty fills both turns.
                Bird.AddTurns
                (
                    EncounterManager.CreateTurn
                    (
                        Card("Raven", EASY_MIN, HIGH_MAX),
                        Card("Porcupine", MEDIUM_MIN, MEDIUM_MAX),
                        Card("RavenEgg", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn("Sparrow"),

                    EncounterManager.CreateTurn
                    (
                        Card("RavenEgg", MEDIUM_MIN, MEDIUM_MAX),
                        Card("GALROVIA_HUNTER_DOVE", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("MoleMan", HIGH_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Kingfisher", MEDIUM_MIN, MEDIUM_MAX)
                    )
                );

                Bird.AddDominantTribes(Tribe.Bird);

                Mosquito = EncounterManager.New("VELRILIN_MOSQUITO");
                // The whole blueprint is one turn holding a single card, with no bounds set here.
                Mosquito.AddTurns
                (
                    // 疟蚊公爵（疟灵蚊圈入口）
                    EncounterManager.CreateTurn("GALROVIA_MOSQUITO_DUKE")
                );

                Mosquito.AddDominantTribes(Tribe.Insect);

                Crab = EncounterManager.New("VELRILIN_CRAB");
                // GALROVIA_LOBSTER appears in the first turn only at 4–8 and returns in the fourth
                // from 9. The hermit-crab turn has an entry only at 4–8, so at 1–3 and from 9 the
                // second turn is empty.
                Crab.AddTurns
                (
                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_CRAB", EASY_MIN, HIGH_MAX),
                        Card("GALROVIA_LOBSTER", LOW_MIN, LOW_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_HERMIT_CRAB", LOW_MIN, LOW_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("Mole", LOW_MIN, HIGH_MAX),
                        Card("Kingfisher", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_LOBSTER", MEDIUM_MIN, HIGH_MAX)
                    ),

                    EncounterManager.CreateTurn
                    (
                        Card("GALROVIA_CRAB", HIGH_MIN, HIGH_MAX)
                    )
                );

                Crab.AddDominantTribes(TribesAPI.Crustacean);

                // 设置遭遇战的难度匹配范围
                WolfPack.SetDifficulty(EASY_MIN, HIGH_MAX);           // 所有难度
                SwarmCrisis.SetDifficulty(EASY_MIN, HIGH_MAX);        // 所有难度
                // BoneCrisis and Attack start at 6, inside the low band rather than on a band
                // edge. A node of difficulty 1–5 that draws either one is therefore rerolled by
                // EncounterDifficultyPatch.
                BoneCrisis.SetDifficulty(6, HIGH_MAX);
                Attack.SetDifficulty(6, HIGH_MAX);
                HoovedPack.SetDifficulty(EASY_MIN, HIGH_MAX);         // 所有难度
                Magic.SetDifficulty(MEDIUM_MIN, HIGH_MAX);            // 中等以上
                Cat.SetDifficulty(EASY_MIN, HIGH_MAX);                // 所有难度
                Snake.SetDifficulty(LOW_MIN, HIGH_MAX);               // 低难度以上
                Bird.SetDifficulty(EASY_MIN, HIGH_MAX);               // 所有难度
                // The minimum here is LOW_MAX, so this range starts at 8, the top of the low band,
                // and covers 8–20.
                Mosquito.SetDifficulty(LOW_MAX, HIGH_MAX);
                Crab.SetDifficulty(EASY_MIN, HIGH_MAX);               // 所有难度

                // 添加到各区域地图
                RegionManager.ModifyRegionsList += AddEncountersToRegions;
                // Syncing makes the region manager run the subscribed handler now, so the
                // encounters are in the region lists right after Init.
                RegionManager.SyncRegionList();
            }
            catch (System.Exception ex)
            {
                // The exception is not rethrown, so Awake continues to PatchAll after a failed
                // Init.
                UnityEngine.Debug.LogError("[GALROVIA] BattleAPI 初始化失败：\n" + ex);
            }
        }

        /// <summary>
        /// 将本 mod 的遭遇战添加到对应区域中
        /// </summary>
        private static List<RegionData> AddEncountersToRegions(List<RegionData> regions)
        {
            // A null list is handed back unchanged rather than dereferenced.
            if (regions == null)
                return regions;

            // Regions are matched by exact, case-sensitive name.
            RegionData forest = regions.Find(x => x != null && x.name == "Forest");
            // If no Forest region is present, its encounters are simply not added anywhere.
            if (forest != null)
            {
                // Creating the list here lets the Add calls below run even for a region that had
                // no encounter list.
                if (forest.encounters == null)
                {
                    forest.encounters = new List<EncounterBlueprintData>();
                }
                // The handler edits regions in place and can run again on a later sync. The
                // Contains guards stop each blueprint from being added twice when that happens.
                if (!forest.encounters.Contains(WolfPack))
                {
                    forest.encounters.Add(WolfPack);
                }
                if (!forest.encounters.Contains(Magic))
                {
                    forest.encounters.Add(Magic);
                }
                if (!forest.encounters.Contains(Cat))
                {
                    forest.encounters.Add(Cat);
                }
                // Mosquito is added to all three regions and is the only blueprint shared between
                // them.
                if (!forest.encounters.Contains(Mosquito))
                {
                    forest.encounters.Add(Mosquito);
                }
            }

            // Wetlands receives five blueprints, the most of any region, including both crustacean
            // battles, Attack and Crab.
            RegionData wetlands = regions.Find(x => x != null && x.name == "Wetlands");
            if (wetlands != null)
            {
                if (wetlands.encounters == null)
                {
                    wetlands.encounters = new List<EncounterBlueprintData>();
                }
                if (!wetlands.encounters.Contains(SwarmCrisis))
                {
                    wetlands.encounters.Add(SwarmCrisis);
                }
                if (!wetlands.encounters.Contains(BoneCrisis))
                {
                    wetlands.encounters.Add(BoneCrisis);
                }
                if (!wetlands.encounters.Contains(Attack))
                {
                    wetlands.encounters.Add(Attack);
                }
                if (!wetlands.encounters.Contains(Mosquito))
                {
                    wetlands.encounters.Add(Mosquito);
                }
                if (!wetlands.encounters.Contains(Crab))
                {
                    wetlands.encounters.Add(Crab);
                }
            }

            // Alpine gets the hooved, reptile and bird battles plus Mosquito.
            RegionData alpine = regions.Find(x => x != null && x.name == "Alpine");
            if (alpine != null)
            {
                if (alpine.encounters == null)
                {
                    alpine.encounters = new List<EncounterBlueprintData>();
                }
                if (!alpine.encounters.Contains(HoovedPack))
                {
                    alpine.encounters.Add(HoovedPack);
                }
                if (!alpine.encounters.Contains(Snake))
                {
                    alpine.encounters.Add(Snake);
                }
                if (!alpine.encounters.Contains(Bird))
                {
                    alpine.encounters.Add(Bird);
                }
                if (!alpine.encounters.Contains(Mosquito))
                {
                    alpine.encounters.Add(Mosquito);
                }
            }

            // The same list instance is returned after the in-place edits, as the handler's return
            // type requires a list back.
            return regions;
        }
    }
}

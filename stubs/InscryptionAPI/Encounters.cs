// Replacement of InscryptionAPI's encounter builder: new battles (encounter blueprints), their turns
// of card blueprints with difficulty bounds, dominant tribes and difficulty range.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Encounters
{
    public static class EncounterManager
    {
        public static readonly List<EncounterBlueprintData> NewEncounters = new List<EncounterBlueprintData>();

        public static EncounterBlueprintData New(string name)
        {
            var blueprint = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            blueprint.name = name;
            NewEncounters.Add(blueprint);
            return blueprint;
        }

        public static CardBlueprint NewCardBlueprint(string cardName, int minDifficulty = 0, int maxDifficulty = 20)
            => new CardBlueprint { cardName = cardName, minDifficulty = minDifficulty, maxDifficulty = maxDifficulty };

        /// <summary>One turn: the cards given.</summary>
        public static List<CardBlueprint> CreateTurn(params CardBlueprint[] cards) => cards.ToList();

        /// <summary>One turn of these cards, each at every difficulty.</summary>
        public static List<CardBlueprint> CreateTurn(params string[] cardNames) => cardNames.Select(n => NewCardBlueprint(n)).ToList();

        public static EncounterBlueprintData AddTurns(this EncounterBlueprintData blueprint, params List<CardBlueprint>[] turns)
        {
            blueprint.turns.AddRange(turns);
            return blueprint;
        }

        public static EncounterBlueprintData AddDominantTribes(this EncounterBlueprintData blueprint, params Tribe[] tribes)
        {
            blueprint.dominantTribes.AddRange(tribes);
            return blueprint;
        }

        public static EncounterBlueprintData SetDifficulty(this EncounterBlueprintData blueprint, int min, int max)
        {
            blueprint.minDifficulty = min;
            blueprint.maxDifficulty = max;
            return blueprint;
        }
    }
}

// The host's part and no more: points the plugin folder at this program's output folder, loads
// every plugin through the chainloader, lets the game load its data, runs the frames, and prints
// what each plugin registered.
using System;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using DiskCardGame;
using InscryptionAPI.Ascension;
using InscryptionAPI.Card;
using InscryptionAPI.Pelts;
using InscryptionAPI.Encounters;
using InscryptionAPI.Nodes;
using InscryptionAPI.Slots;
using UnityEngine;

Paths.PluginPath = AppContext.BaseDirectory;
Chainloader.Start();
LoadingScreenManager.LoadGameData();
Frames.RunUntilIdle();

Console.WriteLine();
var listed = new System.Collections.Generic.HashSet<AbilityManager.FullAbility>();
foreach (PluginInfo plugin in Chainloader.PluginInfos.Values)
{
    Console.WriteLine($"{plugin.Metadata.GUID} ({plugin.Metadata.Name})");
    var assembly = plugin.PluginType.Assembly;
    // Two plugins of one assembly (Ringfort and PritaTor) list its sigils once, under the first loaded.
    foreach (var ability in AbilityManager.NewAbilities.Where(a => a.AbilityBehavior?.Assembly == assembly && listed.Add(a)))
        Console.WriteLine($"  sigil: {ability.Info.rulebookName}");
    foreach (var icon in StatIconManager.NewStatIcons.Where(i => i.VariableStatBehavior.Assembly == assembly))
        Console.WriteLine($"  stat icon: {icon.Info.rulebookName}");
}
Console.WriteLine($"starter decks: {string.Join(", ", StarterDeckManager.NewDecks.Select(d => d.Info.title))}");
Console.WriteLine($"challenges: {string.Join(", ", ChallengeManager.NewChallenges.Select(c => $"{c.Challenge.title} ({c.Challenge.pointValue})"))}");
Console.WriteLine($"cards from GALROVIA_DLC: {CardManager.NewCards.Count}");
Console.WriteLine($"pelts at the trader: {string.Join(", ", PeltManager.AllPeltsAvailableAtTrader().Select(p => p.peltCardName))}");
Console.WriteLine($"encounters: {string.Join(", ", EncounterManager.NewEncounters.Select(e => e.name))}");
Console.WriteLine($"nodes: {string.Join(", ", NewNodeManager.NewNodes.Select(n => n.name))}");
Console.WriteLine($"slot modifications: {string.Join(", ", SlotModificationManager.AllModificationInfos.Select(i => i.RulebookName))}");

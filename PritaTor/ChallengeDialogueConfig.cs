/*
 * Holds the dialogue keys for nine challenges as compile-time string constants, so callers share
 * one spelling of each key; the class has no state or behaviour of its own.
 */
namespace PritaTor;

public static class ChallengeDialogueConfig
{
    public const string NoGrowthDialogue = "NoGrowthChallenge";
    public const string NoWoodcarverDialogue = "NoWoodcarverChallenge";
    public const string DizzyStartersDialogue = "DizzyStartersChallenge";
    public const string DoubleTrialDialogue = "DoubleTrialChallenge";
    public const string BrokenStartDialogue = "BrokenStartChallenge";
    public const string BadThingsDialogue = "BadThingsChallenge";
    public const string ElephantModeDialogue = "ElephantModeChallenge";
    public const string BrokenBagDialogue = "BrokenBagChallenge";
    public const string NeverStarvationDialogue = "NeverStarvationChallenge";
}

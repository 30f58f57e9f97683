/*
 * Hooks two custom challenges into the campfire stat-boost event. Apply adds a transpiler to the
 * MoveNext of the StatBoostSequence iterator, and a postfix to special-node entry that announces
 * active challenges. In the transpiled iterator, Fire of Famine forces the destroy risk on, No
 * Survivors makes the survivors count as dead and swaps their dialogue, and a new check right
 * after <numBuffsGiven>5__4 is stored may destroy the selected card. Each hook reads
 * AscensionSaveData at call time, so it follows the current run's challenges.
 */
using System;
using HarmonyLib;
using DiskCardGame;
using InscryptionAPI.Ascension;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using GALROVIA;
using UnityEngine;
using GALROVIA.Dialogue;

namespace PritaTor;

[HarmonyPatch]
public static class CampfireChallengesPatch
{
	private static readonly BindingFlags InstanceFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	private static bool IsFireOfFamineActive()
	{
		return AscensionSaveData.Data != null && AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.FireOfFamineChallengeType);
	}

	private static bool IsNoSurvivorsActive()
	{
		return AscensionSaveData.Data != null && AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.NoSurvivorsChallengeType);
	}

	public static void Apply(Harmony harmony)
	{
		// Takes the first nested type whose name contains <StatBoostSequence> and has a MoveNext
		// method; if none matches, the transpiler is skipped but the node entry postfix is still
		// applied.
		Type stateMachineType = (from t in typeof(CardStatBoostSequencer).GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic)
		where t.Name.Contains("<StatBoostSequence>") && t.GetMethod("MoveNext", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic) != null
		select t).FirstOrDefault();
		if (stateMachineType != null)
		{
			MethodInfo method = stateMachineType.GetMethod("MoveNext", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
			harmony.Patch(method, null, null, new HarmonyMethod(typeof(CampfireChallengesPatch), "StatBoostSequence_Transpiler"));
		}
		PatchCampfireNodeEntry(harmony);
	}

	private static void PatchCampfireNodeEntry(Harmony harmony)
	{
		MethodInfo method = AccessTools.Method(typeof(SpecialNodeHandler), "StartSpecialNodeSequence", new Type[1] { typeof(SpecialNodeData) });
		if (method != null)
		{
			harmony.Patch(method, null, new HarmonyMethod(typeof(CampfireChallengesPatch), "SpecialNodeEntry_Postfix"));
		}
	}

	/// <summary>
	/// Only stat-boost nodes show banners: Fire of Famine first, then No Survivors, each only when
	/// active.
	/// </summary>
	public static void SpecialNodeEntry_Postfix(SpecialNodeData nodeData)
	{
		if (nodeData is CardStatBoostNodeData)
		{
			if (IsFireOfFamineActive())
			{
				ChallengeActivationUI.TryShowActivation(ChallengeRegistry.FireOfFamineChallengeType);
			}
			if (IsNoSurvivorsActive())
			{
				ChallengeActivationUI.TryShowActivation(ChallengeRegistry.NoSurvivorsChallengeType);
			}
		}
	}

	public static void CampfireNodeEntry_Postfix()
	{
		if (IsFireOfFamineActive())
		{
			ChallengeActivationUI.TryShowActivation(ChallengeRegistry.FireOfFamineChallengeType);
		}
		if (IsNoSurvivorsActive())
		{
			ChallengeActivationUI.TryShowActivation(ChallengeRegistry.NoSurvivorsChallengeType);
		}
	}

	/// <summary>
	/// Receives the IsAscension bool left on the stack and returns it ORed with Fire of Famine, so
	/// outside Ascension the risk branch still runs when the challenge is on.
	/// </summary>
	private static bool EnableCampfireRisk(bool original)
	{
		return original || IsFireOfFamineActive();
	}

	/// <summary>
	/// A true survivorsDead stays true, and No Survivors forces true.
	/// </summary>
	private static bool CampfireSurvivorsDead(bool original)
	{
		return original || IsNoSurvivorsActive();
	}

	/// <summary>
	/// Takes the displayer plus the exact PlayDialogueEvent arguments, so it can replace that
	/// instance call without changing the stack.
	/// </summary>
	private static IEnumerator PlaySurvivorsDeadDialogue(TextDisplayer displayer, string eventId, TextDisplayer.MessageAdvanceMode advanceMode, TextDisplayer.EventIntersectMode intersectMode, string[] vars, Action<DialogueEvent.Line> lineCallback)
	{
		if (IsNoSurvivorsActive())
		{
			yield return ChallengeDialogueAPI.ShowNoSurvivorsCampfire();
			yield break;
		}
		yield return displayer.PlayDialogueEvent(eventId, advanceMode, intersectMode, vars, lineCallback);
	}

	/// <summary>
	/// Returns true only after destroying the selected card and setting up the iterator to yield.
	/// Returns false if survivors are already dead, Fire of Famine is off, or any field, sequencer,
	/// slot card or save file is missing.
	/// </summary>
	private static bool CheckInitialCampfireRisk(object stateMachine)
	{
		if (RunState.Run != null && RunState.Run.survivorsDead)
		{
			return false;
		}
		if (!IsFireOfFamineActive())
		{
			return false;
		}
		Type type = stateMachine.GetType();
		FieldInfo thisField = type.GetField("<>4__this", InstanceFlags);
		FieldInfo destroyedCardField = type.GetField("<destroyedCard>5__2", InstanceFlags);
		FieldInfo currentField = type.GetField("<>2__current", InstanceFlags);
		FieldInfo stateField = type.GetField("<>1__state", InstanceFlags);
		if (thisField == null || destroyedCardField == null || currentField == null || stateField == null)
		{
			return false;
		}
		CardStatBoostSequencer cardStatBoostSequencer = thisField.GetValue(stateMachine) as CardStatBoostSequencer;
		if (cardStatBoostSequencer == null)
		{
			return false;
		}
		FieldInfo selectionSlotField = AccessTools.Field(typeof(CardStatBoostSequencer), "selectionSlot");
		if (selectionSlotField == null)
		{
			return false;
		}
		SelectCardFromDeckSlot selectCardFromDeckSlot = selectionSlotField.GetValue(cardStatBoostSequencer) as SelectCardFromDeckSlot;
		if (selectCardFromDeckSlot == null || selectCardFromDeckSlot.Card == null || selectCardFromDeckSlot.Card.Info == null)
		{
			return false;
		}
		// The card is lost when the roll exceeds the threshold: in Ascension a roll of 0.6
		// destroys it (0.6 > 0.5), while outside Ascension 0.6 keeps it (0.6 ≤ 0.775).
		float destroyThreshold = (SaveFile.IsAscension ? 0.5f : 0.775f);
		SaveFile saveFile = SaveManager.SaveFile;
		if (saveFile == null)
		{
			return false;
		}
		// The seed is advanced and saved before the comparison, so each check uses up a roll
		// whether or not the card survives.
		float roll = SeededRandom.Value(saveFile.GetCurrentRandomSeed());
		FieldInfo randomSeedField = AccessTools.Field(typeof(SaveFile), "randomSeed");
		if (randomSeedField == null)
		{
			Debug.LogError("[CampfireChallengesPatch] 找不到 SaveFile.randomSeed，无法推进随机种子。");
			return false;
		}
		int randomSeed = (int)randomSeedField.GetValue(saveFile);
		randomSeedField.SetValue(saveFile, randomSeed + 1);
		SaveManager.SaveToFile(true);
		if (roll <= destroyThreshold)
		{
			return false;
		}
		CardInfo info = selectCardFromDeckSlot.Card.Info;
		destroyedCardField.SetValue(stateMachine, info);
		selectCardFromDeckSlot.Card.Anim.PlayDeathAnimation(true);
		RunState.Run.playerDeck.RemoveCard(info);
		SaveManager.SaveToFile(true);
		// The iterator gets a one-second wait as its current value and 15 as its state; the
		// injected ret then makes MoveNext return true, so the caller waits on that value.
		currentField.SetValue(stateMachine, new WaitForSeconds(1f));
		stateField.SetValue(stateMachine, 15);
		return true;
	}

	public static IEnumerable<CodeInstruction> StatBoostSequence_Transpiler(IEnumerable<CodeInstruction> instructions, ILGenerator generator)
	{
		List<CodeInstruction> codes = instructions.Select((CodeInstruction c) => new CodeInstruction(c)).ToList();
		MethodInfo getter = AccessTools.PropertyGetter(typeof(SaveFile), "IsAscension");
		MethodInfo customCheck = AccessTools.Method(typeof(CampfireChallengesPatch), "EnableCampfireRisk");
		MethodInfo customDeadCheck = AccessTools.Method(typeof(CampfireChallengesPatch), "CampfireSurvivorsDead");
		MethodInfo initialRiskCheck = AccessTools.Method(typeof(CampfireChallengesPatch), "CheckInitialCampfireRisk");
		MethodInfo customDialogue = AccessTools.Method(typeof(CampfireChallengesPatch), "PlaySurvivorsDeadDialogue");
		MethodInfo originalDialogue = AccessTools.Method(typeof(TextDisplayer), "PlayDialogueEvent", new Type[5]
		{
			typeof(string),
			typeof(TextDisplayer.MessageAdvanceMode),
			typeof(TextDisplayer.EventIntersectMode),
			typeof(string[]),
			typeof(Action<DialogueEvent.Line>)
		});
		if (getter != null && customCheck != null)
		{
			// Only the first IsAscension call is wrapped; the inserted call consumes its bool and
			// pushes the combined value.
			for (int i = 0; i < codes.Count; i++)
			{
				if (!codes[i].Calls(getter))
				{
					continue;
				}
				codes.Insert(i + 1, new CodeInstruction(OpCodes.Call, customCheck));
				break;
			}
		}
		FieldInfo survivorsDeadField = AccessTools.Field(typeof(RunState), "survivorsDead");
		if (survivorsDeadField != null && customDeadCheck != null)
		{
			// Every survivorsDead load is wrapped; j++ steps over the inserted call so it isn't
			// matched again.
			for (int j = 0; j < codes.Count; j++)
			{
				if (codes[j].opcode != OpCodes.Ldfld || !(codes[j].operand is FieldInfo fieldInfo) || fieldInfo != survivorsDeadField)
				{
					continue;
				}
				codes.Insert(j + 1, new CodeInstruction(OpCodes.Call, customDeadCheck));
				j++;
			}
		}
		if (originalDialogue != null && customDialogue != null)
		{
			// A PlayDialogueEvent call is replaced only when StatBoostSurvivorsDead is loaded
			// within the eight instructions before it.
			for (int k = 0; k < codes.Count; k++)
			{
				if (codes[k].Calls(originalDialogue) && IsDialogueEventCall(codes, k, "StatBoostSurvivorsDead"))
				{
					codes[k].opcode = OpCodes.Call;
					codes[k].operand = customDialogue;
				}
			}
		}
		if (initialRiskCheck != null)
		{
			// After the first store to <numBuffsGiven>5__4, the inserted code loads the state
			// machine and calls the risk check. On false it jumps to the labelled original
			// instruction; on true MoveNext returns true at once.
			for (int l = 0; l < codes.Count; l++)
			{
				if (codes[l].opcode != OpCodes.Stfld)
				{
					continue;
				}
				FieldInfo storedField = codes[l].operand as FieldInfo;
				if (storedField == null || !(storedField.Name == "<numBuffsGiven>5__4"))
				{
					continue;
				}
				int index = l + 1;
				if (index >= codes.Count)
				{
					break;
				}
				// The label stays on the original instruction, which now follows the inserted ret,
				// so the false path resumes where it would have.
				System.Reflection.Emit.Label label = generator.DefineLabel();
				codes[index].labels.Add(label);
				List<CodeInstruction> riskCheck = new List<CodeInstruction>
				{
					new CodeInstruction(OpCodes.Ldarg_0),
					new CodeInstruction(OpCodes.Call, initialRiskCheck),
					new CodeInstruction(OpCodes.Brfalse, label),
					new CodeInstruction(OpCodes.Ldc_I4_1),
					new CodeInstruction(OpCodes.Ret)
				};
				codes.InsertRange(index, riskCheck);
				break;
			}
		}
		return codes;
	}

	/// <summary>
	/// Scans back at most eight instructions, clamped at zero; a matching ldstr further back is
	/// missed.
	/// </summary>
	private static bool IsDialogueEventCall(List<CodeInstruction> codes, int callIndex, string eventId)
	{
		int windowStart = Math.Max(0, callIndex - 8);
		for (int i = windowStart; i < callIndex; i++)
		{
			if (codes[i].opcode == OpCodes.Ldstr && codes[i].operand is string text && text == eventId)
			{
				return true;
			}
		}
		return false;
	}
}

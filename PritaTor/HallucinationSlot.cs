/*
 * Registers the Hallucination slot modification with InscryptionAPI, giving it a board texture and
 * a Part 1 rulebook entry; HallucinationPatch detects the slot by looking for this component.
 */
using InscryptionAPI.Helpers;
using InscryptionAPI.Slots;

using SlotModificationManager = InscryptionAPI.Slots.SlotModificationManager;
using TextureHelper = InscryptionAPI.Helpers.TextureHelper;

namespace PritaTor;

public class HallucinationSlot : SlotModificationBehaviour
{
    /// <summary>
    /// Holds the handle returned by registration and stays at its default until
    /// Add_HallucinationSlot has run.
    /// </summary>
    public static SlotModificationManager.ModificationType SlotType;

    private static bool initialized;

    public static void Add_HallucinationSlot()
    {
        // The guard means repeated calls register the slot only once.
        if (initialized) return;
        initialized = true;

        SlotType = SlotModificationManager.New(
            "GALROVIA.Challenge",
            "HallucinationSlot",
            typeof(HallucinationSlot),
            TextureHelper.GetImageAsTexture(
                "hallucination_slot.png"
            )
        ).SetRulebook(
            "Hallucination Slot",
            "Creatures on this space attack random targets.",
            TextureHelper.GetImageAsTexture(
                "hallucination_rulebook.png"
            ),
            SlotModificationManager.ModificationMetaCategory.Part1Rulebook
        );
    }
}

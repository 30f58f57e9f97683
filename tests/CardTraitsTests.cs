/*
 * Checks the card traits: the life shield that turns a lethal hit into one remaining health, and
 * trait components that SetInfo adds from the PelreVexs property. It also covers what the bee
 * hunter, greedy card, blood armor and healing armor each do, the pitiful sacrifice filter, and
 * trait dialogue shown once per id. The rest covers shield-driven form changes, including
 * face-down cards, and the clamped form counter of bolete growth. Most tests place cards through
 * the shared GameTest helpers and run coroutines to idle before asserting.
 */
using DiskCardGame;
using GALROVIA;
using GALROVIA.CardTraits;
using InscryptionAPI.Card;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CardTraitsTests : GameTest
    {
        public CardTraitsTests(LoadedGame game) : base(game) { }

        [Fact]
        public void ALethalHitOnAShieldedCardLeavesOneHealthAndUsesAStack()
        {
            PlayableCard card = Place(Info("Squirrel", 0, 4), PlayerSlot(0));
            GALROVIA_LifeShield shield = card.gameObject.AddComponent<GALROVIA_LifeShield>();
            shield.AddShield(1);
            PlayableCard unshielded = Place(Info("Squirrel", 0, 4), PlayerSlot(1));

            // 2 damage on 4 health is not lethal, so the health drops to 2 and the stack is kept;
            // the next 5 is lethal, so the card is left at 1 and the stack goes 1→0; the third hit
            // has no stack left and kills, just as 5 kills the unshielded card.
            Run(card.TakeDamage(2, null));
            Assert.Equal((2, 1), (card.Health, shield.GetStacks()));
            Run(card.TakeDamage(5, null));
            Assert.Equal((1, 0), (card.Health, shield.GetStacks()));
            Run(card.TakeDamage(5, null));
            Run(unshielded.TakeDamage(5, null));

            Assert.True(card.Dead);
            Assert.True(unshielded.Dead);
        }

        [Fact]
        public void SetInfoAddsTheTraitComponentsNamedInPelreVexsOnce()
        {
            // The trait list holds two ids; SetInfo then runs again on the same info, so a second
            // pass must not add the components a second time.
            PlayableCard card = CardSpawner.SpawnPlayableCard(Traits(Info("Squirrel"), "GALROVIA_BEE_HUNTER, GALROVIA_HEALING_ARMOR"));
            card.SetInfo(card.Info);

            Assert.Single(card.GetComponents<BeeHunterTrait>());
            Assert.Single(card.GetComponents<HealingArmorTrait>());
            Assert.Empty(card.GetComponents<GreedyCardTrait>());
            Assert.Empty(card.GetComponents<BloodArmorTrait>());
        }

        [Fact]
        public void ABeeHunterSpeaksThenStrikesAnOpponentBeeThatResolves()
        {
            Place(Traits(Info("Squirrel", 2, 1), CardTraitIds.BeeHunter, "Bees!"), PlayerSlot(0));
            PlayableCard ownBee = Place(Info("Bee", 1, 3), PlayerSlot(1));
            PlayableCard wolf = Place(Info("Wolf", 1, 3), OpponentSlot(1));
            // The opponent bee is placed last, so the hunter reacts to that placement: the bee
            // goes 3→1 from the hunter's 2 attack, while the player's own bee and the non-bee wolf
            // keep 3.
            PlayableCard bee = Place(Info("Bee", 1, 3), OpponentSlot(0));

            Assert.Equal(new[] { "Bees!" }, Shown);
            Assert.Equal((1, 3, 3), (bee.Health, ownBee.Health, wolf.Health));
            // The stock Beehive card also carries the Bee trait, so a hunter treats it as a target
            // too.
            Assert.True(CardLoader.GetCardByName("Beehive").HasCardTrait(CardTraitIds.Bee));
        }

        [Fact]
        public void AGreedyCardCancelsTheSixthSideDeckDrawUntilCleanup()
        {
            Place(Traits(Info("Squirrel"), CardTraitIds.GreedyCard, "Mine!"), PlayerSlot(0));

            // Six side-deck draws leave five cards in hand because the sixth is cancelled; after
            // the cleanup phase, five more draws all succeed and bring the hand to ten.
            Draw(6);
            Assert.Equal(5, Hand.Count);
            Assert.Equal(new[] { "Mine!" }, Shown);

            Run(Turns.CleanupPhase());
            Draw(5);
            Assert.Equal(10, Hand.Count);
        }

        private static void Draw(int times)
        {
            for (int i = 0; i < times; i++)
            {
                Singleton<CardDrawPiles3D>.Instance.DrawFromSidePile();
                // Each draw runs to idle before the next one, so every draw is counted on its own;
                // RunUntilIdle has to report success.
                Assert.True(Frames.RunUntilIdle());
            }
        }

        [Fact]
        public void EverySecondKillGivesOnePlatedArmor()
        {
            PlayableCard armored = Place(Traits(Info("Squirrel", 1, 1), CardTraitIds.BloodArmor), PlayerSlot(0));

            // The first kill adds no PlatedArmor mod; the second kill adds exactly one.
            Run(Place(Info("Squirrel"), OpponentSlot(0)).TakeDamage(1, armored));
            Assert.DoesNotContain(armored.TemporaryMods, m => m.abilities.Contains(Ability.PlatedArmor));
            Run(Place(Info("Squirrel"), OpponentSlot(1)).TakeDamage(1, armored));
            Assert.Single(armored.TemporaryMods, m => m.abilities.Contains(Ability.PlatedArmor));
        }

        [Fact]
        public void EveryTwoPointsActuallyHealedGiveALifeShieldStack()
        {
            PlayableCard card = Place(Traits(Info("Squirrel", 0, 6), CardTraitIds.HealingArmor), PlayerSlot(0));
            // 5 damage on 6 health leaves 1. Heals of 3, 1 and 2 request 6, but only 5 can be
            // healed (5→2→1→0), and 5 healed points make two full pairs, so two stacks; counting
            // the requested amount would give three.
            card.Status.damageTaken = 5;

            card.HealDamage(3);
            card.HealDamage(1);
            card.HealDamage(2);
            Assert.True(Frames.RunUntilIdle());

            Assert.Equal(6, card.Health);
            Assert.Equal(2, card.GetComponent<GALROVIA_LifeShield>().GetStacks());
        }

        [Fact]
        public void PitifulSacrificesAreLeftOutAtTheSacrificeStone()
        {
            CardInfo cat = Info("Cat");
            // The deck holds a pitiful cat and a plain cat; the sacrifice stone offers only the
            // plain one.
            RunState.Run.playerDeck.AddCard(Traits(Info("Cat"), CardTraitIds.PitifulSacrifice));
            RunState.Run.playerDeck.AddCard(cat);

            Assert.Equal(new[] { cat }, Singleton<CardMergeSequencer>.Instance.GetValidCardsForSacrifice());
        }

        [Fact]
        public void TheTraitLineIsShownOncePerDialogueId()
        {
            PlayableCard card = Place(Traits(Info("Squirrel"), "", "Hello.").SetExtendedProperty("PelreVexDialogueID", "TEST_HELLO"), PlayerSlot(0));
            PlayableCard silent = Place(Info("Squirrel"), PlayerSlot(1));

            // The repeated call with the same id shows nothing; the call with another id shows the
            // line again; the card without a line shows nothing. That gives two "Hello." entries.
            Run(CardTraitDialogueManager.TryTrigger(card));
            Run(CardTraitDialogueManager.TryTrigger(card));
            Run(CardTraitDialogueManager.TryTrigger(card, "TEST_OTHER"));
            Run(CardTraitDialogueManager.TryTrigger(silent));

            Assert.Equal(new[] { "Hello.", "Hello." }, Shown);
        }

        [Fact]
        public void TheShieldFormDecidesWhichCardItIsKeepingTraitsAndCopyableMods()
        {
            // Normal and OneShield name the card used with no shield and with one shield. The info
            // carries a copyable +1 attack mod and a non-copyable +5 health mod, and the placed
            // card also gets a temporary +1 attack mod.
            CardInfo info = Traits(Info("Squirrel", 0, 3), CardTraitIds.HealingArmor)
                .SetExtendedProperty("GALROVIA.ShieldTransform.Normal", "Squirrel")
                .SetExtendedProperty("GALROVIA.ShieldTransform.OneShield", "Porcupine");
            info.Mods.Add(new CardModificationInfo(1, 0));
            info.Mods.Add(new CardModificationInfo(0, 5) { nonCopyable = true });
            PlayableCard card = Place(info, PlayerSlot(0));
            card.AddTemporaryMod(new CardModificationInfo(1, 0));

            card.gameObject.AddComponent<GALROVIA_LifeShield>().AddShield(1);
            Assert.True(Frames.RunUntilIdle());
            Assert.Equal("Porcupine", card.Info.name);
            Assert.Equal(CardTraitIds.HealingArmor, card.Info.GetExtendedProperty("PelreVexs"));
            Assert.Equal((3, 2), (card.Attack, card.Health));

            // The 9-damage hit is lethal, so the shield leaves 1 health and uses its stack, and
            // the card returns to its Normal form, Squirrel.
            Run(card.TakeDamage(9, null));
            Assert.Equal("Squirrel", card.Info.name);
            Assert.Equal((2, 1), (card.Attack, card.Health));
        }

        [Fact]
        public void AFaceDownCardSinksBackAfterItsShieldTransformOnlyIfTheNewFormSubmerges()
        {
            PlayableCard diver = ShieldedFaceDown("Kingfisher", PlayerSlot(0));
            PlayableCard walker = ShieldedFaceDown("Porcupine", PlayerSlot(1));
            // Both cards were face down when the shield turned them into their OneShield form;
            // only Kingfisher goes back face down.
            Assert.True(Frames.RunUntilIdle());

            Assert.Equal(("Kingfisher", true), (diver.Info.name, diver.FaceDown));
            Assert.Equal(("Porcupine", false), (walker.Info.name, walker.FaceDown));
        }

        private static PlayableCard ShieldedFaceDown(string oneShieldForm, CardSlot slot)
        {
            PlayableCard card = Place(Info("Squirrel").SetExtendedProperty("GALROVIA.ShieldTransform.OneShield", oneShieldForm), slot);
            card.SetFaceDown(true);
            card.gameObject.AddComponent<GALROVIA_LifeShield>().AddShield(1);
            return card;
        }

        [Fact]
        public void BoleteGrowthKeepsItsFormInRangeAndEvolvesByHealingOnlyFromFormOne()
        {
            // Form is clamped to 0–2 (5→2, −1→0). Healing counts toward evolving only at form 1: 2
            // healing at form 0 is not enough, the same 2 at form 1 is, and after a reset 1
            // healing is not.
            BoleteGrowthState state = new GameObject().AddComponent<BoleteGrowthState>();

            state.SetForm(5);
            Assert.Equal(2, state.Form);
            state.SetForm(-1);
            Assert.Equal(0, state.Form);
            state.AddHealing(2);
            Assert.False(state.CanEvolveByHealing());
            state.SetForm(1);
            Assert.True(state.CanEvolveByHealing());
            state.ResetHealing();
            state.AddHealing(1);
            Assert.False(state.CanEvolveByHealing());
        }
    }
}

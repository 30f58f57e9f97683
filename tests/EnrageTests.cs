/*
 * Tests for a set of sigils, special stat icons and card traits, driven through combat phases,
 * upkeeps, turn ends, draws and activated-ability clicks. Each test builds a board with Place or a
 * hand with ToHand, runs game coroutines to completion, and reads back stats, slots, hand names or
 * resources. In the timing tests, the order of DoTurnEnd, DoUpkeepPhase and the turn start and end
 * calls is what separates the owner's turn from the opponent's; a true argument stands for the
 * player side and false for the opponent.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using GALROVIA;
using GALROVIA.CardTraits;
using GALROVIA.Enrage;
using Xunit;

namespace Tests
{
    public class EnrageTests : GameTest
    {
        public EnrageTests(LoadedGame game) : base(game) { }

        /// <summary>
        /// Names of the cards in hand, in hand order, so a draw can be compared with an expected
        /// sequence.
        /// </summary>
        private static IEnumerable<string> HandNames => Hand.Select(c => c.Info.name);

        /// <summary>
        /// A 0/1 squirrel with no sigils, so its power can come only from the chosen stat icon.
        /// </summary>
        private static CardInfo WithIcon(SpecialStatIcon icon)
        {
            CardInfo info = Info("Squirrel", 0, 1);
            info.specialStatIcon = icon;
            return info;
        }

        /// <summary>
        /// Fires the card's activated ability as a click would, on the first
        /// ActivatedAbilityBehaviour found on the card, and runs it to its end.
        /// </summary>
        private static void Click(PlayableCard card) => Run(card.GetComponent<ActivatedAbilityBehaviour>().OnActivatedAbility());

        [Fact]
        public void EachHitByAnEnragedCardGivesTheTargetOnePower()
        {
            // The 0/5 target takes two hits of 1 power; each hit also adds 1 power to it, so it
            // ends at 0 + 2 = 2 power and 5 - 2 = 3 health.
            Place(Info("Squirrel", 1, 1, Sigil("Enrage")), PlayerSlot(0));
            PlayableCard target = Place(Info("Wolf", 0, 5), OpponentSlot(0));

            Run(Combat.DoCombatPhase(true));
            Run(Combat.DoCombatPhase(true));

            Assert.Equal((2, 3), (target.Attack, target.Health));
        }

        [Fact]
        public void DrawingADoubleDrawCardDrawsOneMore()
        {
            // The cards go onto the deck in this order. Drawing the Wolf pulls the Cat as well,
            // and the Bee stays in the deck.
            CardDrawPiles3D.Instance.Deck.Cards.AddRange(new[] { Info("Wolf", 0, 1, Sigil("Double Draw")), Info("Cat"), Info("Bee") });

            Run(CardDrawPiles3D.Instance.DrawCardFromDeck());

            Assert.Equal(new[] { "Wolf", "Cat" }, HandNames);
        }

        [Fact]
        public void InTheOpeningHandTheExtraDrawWaitsUntilTheHandIsDealt()
        {
            // The Squirrel in the expected hand is not in this deck, so it comes from elsewhere
            // during the deal. The extra draw, Porcupine, lands only after it, and Mole stays in
            // the deck.
            CardDrawPiles3D.Instance.Deck.Cards.AddRange(new[] { Info("Wolf", 0, 1, Sigil("Double Draw")), Info("Cat"), Info("Bee"), Info("Porcupine"), Info("Mole") });

            Run(CardDrawPiles3D.Instance.DrawOpeningHand());

            Assert.Equal(new[] { "Wolf", "Cat", "Bee", "Squirrel", "Porcupine" }, HandNames);
        }

        [Fact]
        public void ArbiterHitsOneMoreTimeAfterAnUpkeepWithoutAKill()
        {
            // The arbiter has no power and its target is not opposite it. The first player upkeep
            // takes the 2-health wolf to 1 and the next kills it; after an opponent upkeep, the
            // fresh 0/5 wolf loses 2 in one player upkeep.
            Place(Info("Squirrel", 0, 1, Sigil("Arbiter")), PlayerSlot(0));
            PlayableCard first = Place(Info("Wolf", 0, 2), OpponentSlot(1));

            Run(Turns.DoUpkeepPhase(true));
            Assert.Equal(1, first.Health);
            Run(Turns.DoUpkeepPhase(true));
            Assert.True(first.Dead);

            PlayableCard second = Place(Info("Wolf", 0, 5), OpponentSlot(2));
            Run(Turns.DoUpkeepPhase(false));
            Run(Turns.DoUpkeepPhase(true));
            Assert.Equal(3, second.Health);
        }

        [Fact]
        public void WaterMusicRaisesAResurfacingAllyAndLowersAResurfacingEnemy()
        {
            // A second Water Music copy sits in hand, and the ally and enemy both have Submerge.
            // After both turn ends both cards are face down; after both upkeeps they surface, the
            // ally going from 1 to 2 power and the enemy from 2 to 1.
            Place(Info("Squirrel", 0, 1, Sigil("Water Music")), PlayerSlot(0));
            ToHand(Info("Squirrel", 0, 1, Sigil("Water Music")));
            PlayableCard ally = Place(Info("Squirrel", 1, 1, Ability.Submerge), PlayerSlot(1));
            PlayableCard enemy = Place(Info("Squirrel", 2, 1, Ability.Submerge), OpponentSlot(2));

            Run(Turns.DoTurnEnd(true));
            Run(Turns.DoTurnEnd(false));
            Assert.True(ally.FaceDown && enemy.FaceDown);
            Run(Turns.DoUpkeepPhase(true));
            Run(Turns.DoUpkeepPhase(false));

            Assert.False(ally.FaceDown || enemy.FaceDown);
            Assert.Equal((2, 1), (ally.Attack, enemy.Attack));
        }

        [Fact]
        public void MoltingMakesTheCardVulnerableThenArmoredAtItsOwnersTurnEnds()
        {
            // After the owner's first turn end, one damage costs 2 health (5 to 3). After the next
            // owner turn end the first hit is blocked and the second lands, 3 to 2.
            PlayableCard card = Place(Info("Squirrel", 0, 5, Sigil("Molting")), PlayerSlot(0));

            Run(Turns.DoTurnEnd(true));
            Run(card.TakeDamage(1, null));
            Assert.Equal(3, card.Health);

            Run(Turns.DoTurnEnd(false));
            Run(Turns.DoTurnEnd(true));
            Run(card.TakeDamage(1, null));
            Assert.Equal(3, card.Health);
            Run(card.TakeDamage(1, null));
            Assert.Equal(2, card.Health);
        }

        [Fact]
        public void WithTheBloodBoleteArmorTraitMoltingGivesALifeShieldStackInstead()
        {
            // Traits writes the trait id into the card's extended properties. After two player
            // turn ends the card must hold one life shield stack and no ordinary shield.
            CardInfo info = Traits(Info("Squirrel", 0, 5, Sigil("Molting")), CardTraitIds.BloodBoleteArmor);
            PlayableCard card = Place(info, PlayerSlot(0));

            Run(Turns.DoTurnEnd(true));
            Run(Turns.DoTurnEnd(true));

            Assert.Equal(1, card.GetComponent<GALROVIA_LifeShield>().GetStacks());
            Assert.False(card.HasShield());
        }

        [Fact]
        public void ImitatorTakesThePowerOfTheLastAttacker()
        {
            // The wolf in opponent slot 1 is not opposite the imitator in slot 0, so the copied 3
            // power does not depend on the imitator being hit.
            PlayableCard imitator = Place(WithIcon(Imitator.iconType), PlayerSlot(0));
            Place(Info("Wolf", 3, 2), OpponentSlot(1));
            Assert.Equal(0, imitator.Attack);

            Run(Combat.DoCombatPhase(false));

            Assert.Equal(3, imitator.Attack);
        }

        [Fact]
        public void SageCountsTheSigilsOfEveryCardOnTheBoard()
        {
            // Two sigils on the squirrel plus Brittle and a Sharp granted through a temporary mod
            // on the wolf make 4. Mod-granted sigils count, and the sage has none of its own.
            PlayableCard sage = Place(WithIcon(SageBehaviour.iconType), PlayerSlot(0));
            Place(Info("Squirrel", 0, 1, Ability.Sharp, Ability.Reach), PlayerSlot(1));
            Place(Info("Wolf", 0, 1, Ability.Brittle), OpponentSlot(0)).AddTemporaryMod(new CardModificationInfo(Ability.Sharp));

            Assert.Equal(4, sage.Attack);
        }

        [Fact]
        public void OsteophagiaTurnsABoneIntoOneHealthAndDoesNothingWithoutBones()
        {
            // With no bones a click changes nothing. With one bone a click turns it into 1 health,
            // giving 2 health and 0 bones.
            PlayableCard card = Place(Info("Squirrel", 0, 1, Sigil("Osteophagia")), PlayerSlot(0));

            Click(card);
            Assert.Equal(1, card.Health);

            Run(Singleton<ResourcesManager>.Instance.AddBones(1));
            Click(card);
            Assert.Equal((2, 0), (card.Health, Singleton<ResourcesManager>.Instance.PlayerBones));
        }

        [Fact]
        public void WondrousBrushGrowsByTheSigilsOfWhatItKills()
        {
            // Killing the 0/1 wolf with two sigils takes the brush from 1/1 to 3/3.
            PlayableCard brush = Place(Info("Squirrel", 1, 1, Sigil("Wondrous Brush")), PlayerSlot(0));
            Place(Info("Wolf", 0, 1, Ability.Sharp, Ability.Reach), OpponentSlot(0));

            Run(Combat.DoCombatPhase(true));

            Assert.Null(OpponentSlot(0).Card);
            Assert.Equal((3, 3), (brush.Attack, brush.Health));
        }

        [Fact]
        public void LosingADeathShieldGivesEnrageArmorTwoPower()
        {
            // The first damage is taken by the death shield, so health stays 2 while power rises
            // from 1 to 3. The second damage lands, 2 to 1, with no further power, so the bonus
            // comes only once.
            PlayableCard card = Place(Info("Squirrel", 1, 2, Sigil("Enrage Armor"), Ability.DeathShield), PlayerSlot(0));

            Run(card.TakeDamage(1, null));
            Assert.Equal((3, 2), (card.Attack, card.Health));
            Run(card.TakeDamage(1, null));
            Assert.Equal((3, 1), (card.Attack, card.Health));
        }

        [Fact]
        public void ForcedMarchGainsPowerFromAnAllysMoveUntilItsOwnersNextTurnEnd()
        {
            // Moving the ally from slot 1 to slot 2 gives +1 power. The bonus survives the owner's
            // next turn end and the opponent's, and it is gone after the owner's following turn
            // end.
            PlayableCard marcher = Place(Info("Squirrel", 1, 1, Sigil("Forced March")), PlayerSlot(0));
            PlayableCard ally = Place(Info("Squirrel"), PlayerSlot(1));
            Assert.Equal(1, marcher.Attack);

            Run(Board.AssignCardToSlot(ally, PlayerSlot(2)));
            Assert.Equal(2, marcher.Attack);
            Run(Turns.DoTurnEnd(true));
            Run(Turns.DoTurnEnd(false));
            Assert.Equal(2, marcher.Attack);
            Run(Turns.DoTurnEnd(true));
            Assert.Equal(1, marcher.Attack);
        }

        [Fact]
        public void LightningSlidesAsFarAsItCanAndTurnsRoundWhenBlocked()
        {
            // From slot 1 the card slides to slot 3 with the row clear. Once slot 0 is occupied,
            // it turns back and stops at slot 1, beside the blocker.
            PlayableCard card = Place(Info("Squirrel", 0, 1, Sigil("Lightning")), PlayerSlot(1));

            Run(Turns.DoTurnEnd(true));
            Assert.Same(card, PlayerSlot(3).Card);

            Place(Info("Squirrel"), PlayerSlot(0));
            Run(Turns.DoTurnEnd(true));
            Assert.Same(card, PlayerSlot(1).Card);
        }

        [Fact]
        public void TwistedGrowthGrowsMoreAtTheEndOfATurnInWhichItKilled()
        {
            // With no kill, the first turn end grows the 1/1 to 1/2. Killing the 0/1 wolf opposite
            // it makes the next turn end grow it by +1/+2, to 2/4.
            CardInfo info = Traits(Info("Squirrel", 1, 1, Sigil("Twisted Growth")), CardTraitIds.BeeHunter);
            PlayableCard card = Place(info, PlayerSlot(0));

            Run(Turns.EndPlayerTurn());
            Assert.Equal((1, 2), (card.Attack, card.Health));

            Place(Info("Wolf", 0, 1), OpponentSlot(0));
            Run(Turns.StartPlayerTurn());
            Run(Turns.EndPlayerTurn());
            Assert.Equal((2, 4), (card.Attack, card.Health));

            // A kill in the opponent's turn is forgotten at the card's own upkeep.
            Run(Turns.DoUpkeepPhase(false));
            // The bee is placed in slot 1, not opposite the card in slot 0, and the test expects
            // only the plain +0/+1 growth, 2/4 to 2/5.
            Place(Info("Bee", 0, 1), OpponentSlot(1));
            Run(Turns.StartPlayerTurn());
            Run(Turns.EndPlayerTurn());
            Assert.Equal((2, 5), (card.Attack, card.Health));
        }

        [Fact]
        public void FatalBargainInAPlayerSlotSkipsTheTurnsDrawButNotOnTheOpponentsSide()
        {
            // Fatal Bargain on the opponent's side leaves the turn's draw alone, so the hand holds
            // one card. The hand is not cleared afterwards, so still holding one card after the
            // player-side copy means no second card was drawn.
            Place(Info("Squirrel", 0, 1, Sigil("Fatal Bargain")), OpponentSlot(0));
            Run(Turns.StartPlayerTurn());
            Assert.Single(HandNames);

            Place(Info("Squirrel", 0, 1, Sigil("Fatal Bargain")), PlayerSlot(0));
            Run(Turns.StartPlayerTurn());
            Assert.Single(HandNames);
        }

        [Fact]
        public void ClickingHoverTogglesAirborne()
        {
            // Each click switches Flying: the first adds it and the second removes it.
            PlayableCard card = Place(Info("Squirrel", 0, 1, Sigil("Hover")), PlayerSlot(0));

            Click(card);
            Assert.True(card.HasAbility(Ability.Flying));
            Click(card);
            Assert.False(card.HasAbility(Ability.Flying));
        }
    }
}

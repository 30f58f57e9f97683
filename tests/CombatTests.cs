/*
 * Checks the combat changes: rulebook metadata for some sigils, and extra attacks that are
 * temporary, stored or doubled for wolves. It also covers Armor Strike and requested attacks that
 * move the scale, with damage over five turned into currency. Other tests cover overkill carried
 * to the queued card and its protections, and the opponent's Draw Copy queuing or merging a copy.
 * The last one checks what Squirrel Strafe leaves behind. Attack counts come from the animations
 * each card played, and damage checks read card health after running a combat phase.
 */
using System.Linq;
using DiskCardGame;
using GALROVIA.Combat;
using GALROVIA.Patches;
using InscryptionAPI.Card;
using Xunit;

namespace Tests
{
    public class CombatTests : GameTest
    {
        public CombatTests(LoadedGame game) : base(game) { }

        /// <summary>
        /// Counts the attack animations a card has played so far, which adds up over all combat
        /// phases of a test.
        /// </summary>
        private static int Attacks(PlayableCard card) => card.Anim.Played.Count(p => p == "Attack");

        [Fact]
        public void SniperSentrySquirrelStrafeAndTheDrawSigilsGetTheirRulebookMetadata()
        {
            var rulebookAndModular = new[] { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            foreach (Ability ability in new[] { Ability.Sniper, Ability.Sentry, Ability.SquirrelStrafe })
            {
                AbilityInfo info = AbilitiesUtil.GetInfo(ability);
                Assert.Subset(info.metaCategories.ToHashSet(), rulebookAndModular.ToHashSet());
                // Sniper and Sentry can be used by the opponent; Squirrel Strafe cannot.
                Assert.Equal(ability != Ability.SquirrelStrafe, info.opponentUsable);
            }
            foreach (Ability ability in new[] { Ability.DrawCopy, Ability.DrawCopyOnDeath, Ability.BeesOnHit, Ability.DrawRabbits })
            {
                AbilityInfo info = AbilityManager.BaseGameAbilities.Single(a => a.Id == ability).Info;
                Assert.Contains(AbilityMetaCategory.Part1Modular, info.metaCategories);
                Assert.True(info.opponentUsable);
            }
        }

        [Fact]
        public void AnExtraAttackIsOneMoreAttackThisTurnOnlyAndRepeatsTheLastTarget()
        {
            // With Split Strike in slot 1, the card hits slots 0 and 2.
            PlayableCard card = Place(Info("Squirrel", 1, 1, Ability.SplitStrike), PlayerSlot(1));
            PlayableCard left = Place(Info("Wolf", 0, 9), OpponentSlot(0));
            PlayableCard right = Place(Info("Wolf", 0, 9), OpponentSlot(2));
            ExtraAttackState.AddTemporary(card, 1);
            ExtraAttackState.AddStored(card, 1);

            Run(Combat.DoCombatPhase(true));
            // Round 1: the split strike takes each side 9→8, and the temporary extra attack
            // repeats the last target, taking the right side 8→7.
            Assert.Equal((8, 7), (left.Health, right.Health));
            Assert.Equal(ViewLockState.Unlocked, Singleton<ViewManager>.Instance.Controller.LockState);

            // The stored extra attack counts from the next round, once.
            Run(Combat.DoCombatPhase(true));
            // Round 2: the stored extra counts now, so the left goes 8→7 and the right goes 7→5.
            Assert.Equal((7, 5), (left.Health, right.Health));

            Run(Combat.DoCombatPhase(true));
            // Round 3 has no extra attack left, so each side loses one: 6 and 4.
            Assert.Equal((6, 4), (left.Health, right.Health));
        }

        [Fact]
        public void ArmorStrikeAttacksOnceMoreForEachLayerOfArmorLeft()
        {
            PlayableCard armored = Place(Info("Squirrel", 1, 1, Sigil("Armor Strike"), Ability.DeathShield, Ability.DeathShield), PlayerSlot(0));
            PlayableCard bare = Place(Info("Squirrel", 1, 1, Sigil("Armor Strike")), PlayerSlot(1));

            Run(Combat.DoCombatPhase(true));
            // Two Death Shield layers give 1 + 2 = 3 attacks; the bare card attacks once.
            Assert.Equal((3, 1), (Attacks(armored), Attacks(bare)));

            Run(armored.TakeDamage(1, null));
            Run(Combat.DoCombatPhase(true));
            // The hit removes one layer and leaves health at 1, so the next combat adds 2 attacks,
            // for 5 in all.
            Assert.Equal(3 + 2, Attacks(armored));
            Assert.Equal(1, armored.Health);
        }

        [Fact]
        public void ARequestedAttackGoesOnTheScaleAndThePlayersDamagePastFiveBecomesCurrency()
        {
            PlayableCard player = Place(Info("Squirrel", 3, 1), PlayerSlot(0));
            PlayableCard enemy = Place(Info("Squirrel", 3, 1), OpponentSlot(1));
            // The scale starts at 4 of opponent damage, so the player's 3 would make 7; it stops
            // at 5, and the 2 over five become currency.
            Life.OpponentDamage = 4;

            Run(CustomAttackResolver.RequestAttack(player.Slot, OpponentSlot(0)));
            Assert.Equal((5, 2), (Life.Balance, RunState.Run.currency));

            // The enemy's 3 pushes the scale back from 5 to 2, and currency stays at 2 because
            // only the player's damage converts.
            Run(CustomAttackResolver.RequestAttack(enemy.Slot, PlayerSlot(1)));
            Assert.Equal((2, 2), (Life.Balance, RunState.Run.currency));
        }

        [Fact]
        public void OverkillHitsTheQueuedCardUnlessItIsProtectedOnce()
        {
            PlayableCard attacker = Place(Info("Squirrel", 4, 9), PlayerSlot(0));
            Run(Opponent.QueueCard(Info("Squirrel", 0, 5), OpponentSlot(0)));
            PlayableCard queued = Board.GetCardQueuedForSlot(OpponentSlot(0));

            Place(Info("Squirrel", 0, 1), OpponentSlot(0));
            // The 4 attack kills the 1-health card, and the 3 overkill carries to the queued card,
            // 5→2.
            Run(Combat.DoCombatPhase(true));
            Assert.Equal(2, queued.Health);

            EnemyDrawCreatedCardPatch.PendingOverkillProtection.Add(queued);
            Place(Info("Squirrel", 0, 1), OpponentSlot(0));
            Run(Combat.DoCombatPhase(true));
            // Protection blocks that overkill once and is used up, so the queued card keeps 2.
            Assert.Equal(2, queued.Health);

            Place(Info("Squirrel", 0, 1), OpponentSlot(0));
            Run(Combat.DoCombatPhase(true));
            // With the protection gone, the next overkill of 3 kills the queued card with 2
            // health.
            Assert.True(queued.Dead);
        }

        [Fact]
        public void AQueuedCardWithADeathShieldShowsTheOverkillBlocked()
        {
            Place(Info("Squirrel", 4, 9), PlayerSlot(0));
            Run(Opponent.QueueCard(Info("Squirrel", 0, 5, Ability.DeathShield), OpponentSlot(0)));
            PlayableCard queued = Board.GetCardQueuedForSlot(OpponentSlot(0));

            Place(Info("Squirrel", 0, 1), OpponentSlot(0));
            Run(Combat.DoCombatPhase(true));

            // The queued card's Death Shield takes the overkill: its health stays 5 and it plays
            // the Negation animation.
            Assert.Equal(5, queued.Health);
            Assert.Contains("Negation", queued.Anim.Played);
        }

        [Fact]
        public void AnOpponentsDrawCopyQueuesACopyWithoutItOrMergesIntoTheSameNamedQueuedCard()
        {
            Place(Info("Porcupine", -1, -1, Ability.DrawCopy), OpponentSlot(0));
            PlayableCard copy = Board.GetCardQueuedForSlot(OpponentSlot(0));
            Assert.Equal("Porcupine", copy.Info.name);
            Assert.False(copy.HasAbility(Ability.DrawCopy));

            for (int i = 1; i < 4; i++)
                Run(Opponent.QueueCard(Info("Squirrel"), OpponentSlot(i)));
            Place(Info("Porcupine", -1, -1, Ability.DrawCopy, Ability.Flying), OpponentSlot(1));

            // The queue is already full with the copy and three squirrels, so the second Porcupine
            // merges into the same-named queued copy instead of adding a card: the copy rises to
            // 2/4 and gains Flying, still without Draw Copy.
            Assert.Equal(4, Opponent.Queue.Count);
            Assert.Equal((2, 4), (copy.Attack, copy.Health));
            Assert.True(copy.HasAbility(Ability.Flying));
            Assert.False(copy.HasAbility(Ability.DrawCopy));

            Place(Info("Porcupine", -1, -1, Ability.DrawCopy), PlayerSlot(0));
            // On the player's side, the copy goes to the hand instead of a queue.
            Assert.Equal("Porcupine", Assert.Single(Hand).Info.name);
        }

        [Fact]
        public void TheSquirrelLeftBehindGetsTheStrafersCopyableSigilModsButNoStats()
        {
            CardInfo info = Info("Squirrel", 1, 1, Ability.SquirrelStrafe);
            info.Mods.Add(new CardModificationInfo(Ability.Sharp));
            info.Mods.Add(new CardModificationInfo(Ability.Flying) { nonCopyable = true });
            info.Mods.Add(new CardModificationInfo(2, 2));
            PlayableCard strafer = Place(info, PlayerSlot(0));

            Run(Turns.DoTurnEnd(true));

            // At turn end the strafer moves to slot 1 and leaves a squirrel in slot 0.
            Assert.Same(strafer, PlayerSlot(1).Card);
            PlayableCard squirrel = PlayerSlot(0).Card;
            // The squirrel keeps base 0/1 and ignores the +2/+2 stat mod; it gains only the
            // copyable Sharp, not the non-copyable Flying or Squirrel Strafe itself.
            Assert.Equal(("Squirrel", 0, 1), (squirrel.Info.name, squirrel.Attack, squirrel.Health));
            Assert.True(squirrel.HasAbility(Ability.Sharp));
            Assert.False(squirrel.HasAbility(Ability.Flying) || squirrel.HasAbility(Ability.SquirrelStrafe));
        }

        [Fact]
        public void AWolfGetsTwiceTheExtraAttacks()
        {
            PlayableCard wolf = Place(Info("Wolf"), PlayerSlot(0));

            ExtraAttackState.AddTemporary(wolf, 1);

            // Adding 1 temporary extra attack to a wolf gives a total of 2.
            Assert.Equal(2, ExtraAttackState.GetTotal(wolf));
        }
    }
}

/*
 * Tests for custom card appearances, pelts at the trader and the ghost material on a card's stats
 * layer. The appearance tests place a card with one appearance and read its RenderInfo. The pelt
 * tests read each pelt's trader terms and call Offers, which swaps the global card list for the
 * given cards during a single trade lookup. The ghost tests apply, refresh, forget and remove the
 * ghost material, then check which material the layer holds and which textures reach it.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using GALROVIA.Pelt;
using InscryptionAPI.Pelts;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AppearanceTests : GameTest
    {
        public AppearanceTests(LoadedGame game) : base(game) { }

        private static CardInfo Appearing(CardAppearanceBehaviour.Appearance appearance)
        {
            // A plain squirrel, so any base texture or glow comes from the added appearance.
            CardInfo info = Info("Squirrel");
            info.appearanceBehaviour.Add(appearance);
            return info;
        }

        [Fact]
        public void TheFiveAppearancesHaveIdsAndTheMythBackgroundBecomesTheCardsBase()
        {
            // The five ids must be distinct and all above NUM_APPEARANCES, so none can collide
            // with a built-in appearance value.
            var ids = new[] { RainbowEmission.ID, SacredSilver.ID, GalroViaEerieForestBackground.ID, GalroViaPlantBackground.ID, GalroViaMythBackground.ID };
            Assert.Equal(5, ids.Distinct().Count());
            Assert.All(ids, id => Assert.True(id > CardAppearanceBehaviour.Appearance.NUM_APPEARANCES));

            PlayableCard card = Place(Appearing(GalroViaMythBackground.ID), PlayerSlot(0));

            Assert.Equal("GalroVia_Myth_Background", card.RenderInfo.baseTextureOverride.name);
        }

        [Fact]
        public void SacredSilverGivesASilverBaseAndRainbowEmissionGlowsInChangingColours()
        {
            PlayableCard silver = Place(Appearing(SacredSilver.ID), PlayerSlot(0));
            PlayableCard rainbow = Place(Appearing(RainbowEmission.ID), PlayerSlot(1));
            // The colour is captured before a further render, so the assertion below shows that
            // rendering changes it.
            Color first = rainbow.RenderInfo.portraitColor;

            rainbow.RenderCard();

            Assert.Equal("GalroVia_Sacred_Silver_Background", silver.RenderInfo.baseTextureOverride.name);
            Assert.True(rainbow.RenderInfo.forceEmissivePortrait);
            Assert.NotEqual(first, rainbow.RenderInfo.portraitColor);
        }
    }

    public class PeltTests : GameTest
    {
        public PeltTests(LoadedGame game) : base(game) { }

        /// <summary>
        /// The pelt sold at the trader under this card name; Single fails if it is missing or
        /// listed twice.
        /// </summary>
        private static PeltManager.PeltData Pelt(string name) => PeltManager.AllPeltsAvailableAtTrader().Single(p => p.peltCardName == name);

        /// <summary>
        /// In order: buy price, base sell price, weight, whether the trapper sells it, and tier
        /// name.
        /// </summary>
        private static (int, int, int, bool, string) Terms(PeltManager.PeltData p) => (p.BuyPrice, p.baseSellPrice, p.weight, p.isSoldByTrapper, p.peltTierName);

        [Fact]
        public void TheBrokenPeltOffersCardsBrokenOnceByOneWeakness()
        {
            Assert.Equal((1, 0, 8, false, "Broken"), Terms(Pelt("GALROVIA_BROKEN_PELT")));

            // With a 2/3 raven as the only card there is a single offer. It carries one mod,
            // either -1 power or -2 health, and offering that broken raven again still yields a
            // card with one mod.
            CardInfo raven = Assert.Single(Offers("GALROVIA_BROKEN_PELT", Info("Raven", 2, 3)));

            CardModificationInfo mod = Assert.Single(raven.Mods);
            Assert.Equal("Broken Raven", raven.DisplayedNameEnglish);
            Assert.Contains((mod.attackAdjustment, mod.healthAdjustment), new[] { (-1, 0), (0, -2) });
            Assert.Single(Assert.Single(Offers("GALROVIA_BROKEN_PELT", raven)).Mods);
        }

        [Fact]
        public void AWeakCardLosesItsSigilAndAWeakCardWithoutSigilsIsNotOffered()
        {
            // Both candidates are 0/2. Only the Beehive is offered, with its stats unchanged and
            // its abilities gone.
            List<CardInfo> offers = Offers("GALROVIA_BROKEN_PELT", Info("Beehive", 0, 2), Info("Ant", 0, 2));

            CardInfo beehive = Assert.Single(offers);
            Assert.Equal("Beehive", beehive.name);
            Assert.Equal((0, 2), (beehive.Attack, beehive.Health));
            Assert.Empty(beehive.Abilities);
        }

        [Fact]
        public void TheHolyPeltIsTradedForGbcCards()
        {
            Assert.Equal((11, 1, 4, true, "Holy"), Terms(Pelt("GALROVIA_HOLY_PELT")));

            // Of the wolf and the squirrel, only the wolf is offered, under its own name.
            CardInfo offer = Assert.Single(Offers("GALROVIA_HOLY_PELT", Info("Wolf"), Info("Squirrel")));

            Assert.Equal("Wolf", offer.DisplayedNameEnglish);
        }

        [Fact]
        public void ThePurePeltNamesItsOffersPure()
        {
            Assert.Equal((11, 1, 4, true, "Pure"), Terms(Pelt("GALROVIA_PURE_PELT")));

            TradePeltsSequencer trader = Singleton<TradePeltsSequencer>.Instance;
            // Here the full card list is used. Every Pure offer is named "Pure " plus the base
            // card's displayed name, and the Holy pelt must also have offers.
            List<CardInfo> offers = trader.GetTradeCardInfos(CardLoader.GetCardByName("GALROVIA_PURE_PELT"));

            Assert.NotEmpty(offers);
            Assert.All(offers, c => Assert.Equal("Pure " + CardLoader.GetCardByName(c.name).DisplayedNameEnglish, c.DisplayedNameEnglish));
            Assert.NotEmpty(trader.GetTradeCardInfos(CardLoader.GetCardByName("GALROVIA_HOLY_PELT")));
        }
    }

    public class GhostCardTests : GameTest
    {
        public GhostCardTests(LoadedGame game) : base(game) { }

        [Fact]
        public void AGhostedCardWearsItsOwnCopyAndARedrawReachesBothMaterials()
        {
            PlayableCard card = Place(Info("Squirrel"), PlayerSlot(0));
            PlayableCard other = Place(Info("Squirrel"), PlayerSlot(1));
            // The face texture is assigned before the ghost is applied, so the test shows it is
            // carried over into the ghost material.
            var face = new Texture2D(1, 1);
            card.StatsLayer.AssignCopiedRenderTexture(face, false);
            Material original = card.StatsLayer.Material;

            // Each card gets its own ghost material. A redraw with true reaches the emission map
            // of both the ghost material and the original.
            GhostCard.Apply(card);
            GhostCard.Apply(other);
            Material ghost = card.StatsLayer.Material;
            var redraw = new Texture2D(1, 1);
            card.StatsLayer.AssignCopiedRenderTexture(redraw, true);

            Assert.True(GhostCard.IsApplied(card));
            Assert.NotSame(original, ghost);
            Assert.NotSame(ghost, other.StatsLayer.Material);
            Assert.Same(face, ghost.GetTexture("_MainTex"));
            Assert.Same(redraw, ghost.GetTexture("_EmissionMap"));
            Assert.Same(redraw, original.GetTexture("_EmissionMap"));

            // Remove puts the original material back. The ghost compares equal to null because
            // Unity treats a destroyed object as null.
            GhostCard.Remove(card);

            Assert.Same(original, card.StatsLayer.Material);
            Assert.True(ghost == null);
        }

        [Fact]
        public void AMaterialSwappedAwayIsLeftAloneUntilRefreshAndForgetKeepsIt()
        {
            PlayableCard card = Place(Info("Squirrel"), PlayerSlot(0));
            Material original = card.StatsLayer.Material;
            GhostCard.Apply(card);
            Material ghost = card.StatsLayer.Material;
            var swapped = new Material(Shader.Find("Other"));

            // With the ghost swapped out, the card no longer counts as ghosted, and a new texture
            // is not copied to the original's main texture.
            card.StatsLayer.Material = swapped;
            card.StatsLayer.AssignCopiedRenderTexture(new Texture2D(1, 1), false);

            Assert.False(GhostCard.IsApplied(card));
            Assert.Null(original.GetTexture("_MainTex"));

            // Refresh puts the ghost back while the card is still tracked. After Forget, Refresh
            // leaves the swapped material in place and the ghost is destroyed.
            GhostCard.Refresh(card);
            Assert.Same(ghost, card.StatsLayer.Material);

            card.StatsLayer.Material = swapped;
            GhostCard.Forget(card);
            GhostCard.Refresh(card);
            Assert.Same(swapped, card.StatsLayer.Material);
            Assert.True(ghost == null);
        }
    }
}

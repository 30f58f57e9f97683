// Stand-in for the card game's card objects: Card (a rendered card with its info) and
// PlayableCard (a card in play: slot, stats with temporary mods and passive buffs, damage, death).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>The scene's instance; made on first use when the scene has none.</summary>
        public static T Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<T>();
                    if (!instance && !typeof(T).IsAbstract)
                    {
                        var go = new GameObject(typeof(T).Name);
                        go.transform.SetParent(GameScene.Root);
                        instance = go.AddComponent<T>();
                    }
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            if (!instance) instance = this as T;
        }
    }

    public class ManagedBehaviour : MonoBehaviour { }

    public class CardRenderInfo
    {
        public Texture portrait;
        public Texture portraitEmission;
        public Texture baseTextureOverride;
        public Color portraitColor = Color.white;
        public bool forceEmissivePortrait;
        /// <summary>Shows another icon for the sigil; nothing here draws the icons.</summary>
        public void OverrideAbilityIcon(Ability ability, Texture texture) { }
    }

    /// <summary>Plays the card's animations; here each only records that it ran.</summary>
    public class CardAnimationController : MonoBehaviour
    {
        public readonly List<string> Played = new List<string>();

        private void Record(string what) => Played.Add(what);

        public void PlayHitAnimation() => Record("Hit");
        public void PlayDeathAnimation(bool playSound = true) => Record("Death");
        public void PlayTransformAnimation() => Record("Transform");
        public void PlayAttackAnimation(bool attackPlayer, CardSlot targetSlot) => Record("Attack");
        public void LightNegationEffect() => Record("LightNegation");
        public void StrongNegationEffect() => Record("StrongNegation");
        public void NegationEffect(bool strong) => Record("Negation");
        public void SetFaceDown(bool faceDown, bool immediate = false) => Record("FaceDown");
        public void SetCardbackSubmerged() => Record("CardbackSubmerged");
    }

    public class Card : MonoBehaviour
    {
        private CardInfo info;

        public CardInfo Info => info;
        public CardRenderInfo RenderInfo { get; } = new CardRenderInfo();
        public CardAnimationController Anim => GetComponent<CardAnimationController>() ?? gameObject.AddComponent<CardAnimationController>();
        public bool FaceDown { get; protected set; }

        public virtual void SetInfo(CardInfo info)
        {
            this.info = info;
            name = info?.name;
            gameObject.name = info?.name;
        }

        public virtual void SetFaceDown(bool faceDown, bool immediate = false)
        {
            FaceDown = faceDown;
            Anim.SetFaceDown(faceDown, immediate);
        }

        /// <summary>Fills RenderInfo from the card's state; appearance behaviours then apply.</summary>
        public virtual void RenderCard()
        {
            if (RenderInfo.portrait == null) RenderInfo.portrait = info?.portraitTex;
            foreach (CardAppearanceBehaviour b in GetComponents<CardAppearanceBehaviour>()) b.ApplyAppearance();
        }
    }

    public class PlayableCardStatus
    {
        public int damageTaken;
        public List<Ability> hiddenAbilities = new List<Ability>();
        public bool lostTail;
    }

    public class PlayableCard : Card
    {
        private CardSlot slot;
        private List<CardModificationInfo> temporaryMods = new List<CardModificationInfo>();
        private int shieldLayersLost;

        public PlayableCardStatus Status { get; set; } = new PlayableCardStatus();
        public CardSlot Slot => slot;
        public CardSlot QueuedSlot { get; set; }
        public bool OpponentCard { get; set; }
        public bool Dead { get; set; }
        public bool OnBoard => slot != null && !Dead && slot.Card == this;
        public CardTriggerHandler TriggerHandler => GetComponent<CardTriggerHandler>() ?? gameObject.AddComponent<CardTriggerHandler>();
        public RenderStatsLayer StatsLayer => GetComponent<RenderStatsLayer>() ?? gameObject.AddComponent<RenderStatsLayer>();
        public List<CardModificationInfo> TemporaryMods => temporaryMods;

        public int Attack => Math.Max(0, Info.Attack + temporaryMods.Sum(m => m.attackAdjustment) + GetPassiveAttackBuffs() + StatIconValue(0));
        public int MaxHealth => Math.Max(0, Info.Health + temporaryMods.Sum(m => m.healthAdjustment) + StatIconValue(1));

        /// <summary>The power (0) or health (1) that the card's stat icon gives it now.</summary>
        private int StatIconValue(int stat)
        {
            VariableStatBehaviour icon = GetComponent<VariableStatBehaviour>();
            return icon ? icon.StatValues[stat] : 0;
        }
        public int Health => MaxHealth - Status.damageTaken;

        public static PlayableCard Create(CardInfo info) => Create<PlayableCard>(info);

        internal static T Create<T>(CardInfo info) where T : PlayableCard
        {
            var go = new GameObject(info?.name ?? "Card");
            go.transform.SetParent(GameScene.Root);
            go.AddComponent<CardAnimationController>();
            go.AddComponent<CardTriggerHandler>();
            var card = go.AddComponent<T>();
            card.SetInfo(info);
            return card;
        }

        public override void SetInfo(CardInfo info)
        {
            base.SetInfo(info);
            foreach (var t in TriggerHandler.triggeredAbilities.ToList())
                if (!AllAbilities().Contains(t.Item1)) TriggerHandler.RemoveAbility(t.Item1);
            foreach (Ability a in AllAbilities()) TriggerHandler.AddAbility(a);
            RenderCard();
        }

        public List<CardModificationInfo> AllCardModificationInfos() => Info.Mods.Concat(temporaryMods).ToList();

        /// <summary>Every sigil the card carries: its info's and its temporary mods', less negated ones and lost Death Shield layers.</summary>
        public List<Ability> AllAbilities()
        {
            var list = new List<Ability>(Info.Abilities);
            foreach (CardModificationInfo m in temporaryMods) list.AddRange(m.abilities);
            foreach (CardModificationInfo m in AllCardModificationInfos()) list.RemoveAll(a => m.negateAbilities.Contains(a));
            for (int i = 0; i < shieldLayersLost; i++) list.Remove(Ability.DeathShield);
            return list;
        }

        public bool HasAbility(Ability ability) => AllAbilities().Contains(ability);



        public int GetAbilityStacks(Ability ability) => AllAbilities().Count(a => a == ability);

        public void AddTemporaryMod(CardModificationInfo mod)
        {
            if (!string.IsNullOrEmpty(mod.singletonId))
                temporaryMods.RemoveAll(m => m.singletonId == mod.singletonId);
            temporaryMods.Add(mod);
            foreach (Ability a in mod.abilities) TriggerHandler.AddAbility(a);
            OnStatsChanged();
        }

        public void OnStatsChanged() => RenderCard();

        public int GetPassiveAttackBuffs() => 0;

        /// <summary>The slots this card attacks, none while it has no slot: the one across from it; with
        /// SplitStrike the two beside that one instead; with TriStrike all three (those that exist).</summary>
        public List<CardSlot> GetOpposingSlots()
        {
            var slots = new List<CardSlot>();
            if (slot?.opposingSlot == null) return slots;
            bool split = HasAbility(Ability.SplitStrike), tri = HasAbility(Ability.TriStrike);
            BoardManager board = Singleton<BoardManager>.Instance;
            if (split || tri) slots.Add(board.GetAdjacent(slot.opposingSlot, true));
            if (!split || tri) slots.Add(slot.opposingSlot);
            if (split || tri) slots.Add(board.GetAdjacent(slot.opposingSlot, false));
            slots.RemoveAll(s => s == null);
            return slots;
        }

        internal void SetSlot(CardSlot newSlot) => slot = newSlot;

        /// <summary>Lowers health by the damage; at 0 the card dies, killed by the attacker.</summary>
        public IEnumerator TakeDamage(int damage, PlayableCard attacker)
        {
            if (HasShield() && damage > 0)
            {
                yield return BreakShield();
                yield break;
            }
            Status.damageTaken += damage;
            Anim.PlayHitAnimation();
            OnStatsChanged();
            if (Health > 0)
            {
                if (TriggerHandler.RespondsToTrigger(Trigger.TakeDamage, attacker))
                    yield return TriggerHandler.OnTrigger(Trigger.TakeDamage, attacker);
            }
            if (attacker != null && attacker.TriggerHandler.RespondsToTrigger(Trigger.DealDamage, damage, this))
                yield return attacker.TriggerHandler.OnTrigger(Trigger.DealDamage, damage, this);
            if (Health <= 0) yield return Die(false, attacker);
        }

        /// <summary>The Death Shield takes the hit instead: one layer (stack) is lost and no damage is done.</summary>
        public IEnumerator BreakShield()
        {
            shieldLayersLost++;
            if (!HasShield()) Status.hiddenAbilities.Add(Ability.DeathShield);
            OnStatsChanged();
            yield break;
        }

        public bool HasShield() => HasAbility(Ability.DeathShield);

        public void HealDamage(int amount)
        {
            Status.damageTaken = Math.Max(0, Status.damageTaken - amount);
            OnStatsChanged();
        }

        /// <summary>Removes the card from its slot, fires the death triggers with the killer, destroys it.</summary>
        public IEnumerator Die(bool wasSacrifice, PlayableCard killer = null, bool playSound = true)
        {
            if (Dead) yield break;
            CardSlot deathSlot = slot;
            bool fromCombat = !wasSacrifice && killer != null;
            Dead = true;
            Anim.PlayDeathAnimation(playSound);
            if (TriggerHandler.RespondsToTrigger(Trigger.Die, wasSacrifice, killer))
                yield return TriggerHandler.OnTrigger(Trigger.Die, wasSacrifice, killer);
            // The dying card hears OtherCardDie too, so a sigil can answer its own death.
            var args = new object[] { this, deathSlot, fromCombat, killer };
            yield return TriggerHandler.OnTrigger(Trigger.OtherCardDie, args);
            if (deathSlot != null && deathSlot.Card == this) deathSlot.Card = null;
            slot = null;
            yield return Singleton<GlobalTriggerHandler>.Instance.TriggerCardsOnBoard(Trigger.OtherCardDie, false, args);
            Singleton<PlayerHand>.Instance.RemoveCardFromHand(this);
            Destroy(gameObject);
        }

        /// <summary>Renders the card, then refreshes the effects it shows face up on the board.</summary>
        public override void RenderCard()
        {
            base.RenderCard();
            UpdateFaceUpOnBoardEffects();
        }

        public void UpdateFaceUpOnBoardEffects() { }

        public void SetCardbackSubmerged() => Anim.SetCardbackSubmerged();

        /// <summary>The card turns into another: its info becomes the new one, its temporary mods stay.</summary>
        public IEnumerator TransformIntoCard(CardInfo evolvedInfo)
        {
            Anim.PlayTransformAnimation();
            SetInfo(evolvedInfo);
            yield return new WaitForSeconds(0.15f);
        }

        /// <summary>Shows another portrait on the card.</summary>
        public void SwitchToPortrait(Sprite portrait)
        {
            RenderInfo.portrait = portrait.texture;
            RenderCard();
        }
    }
}

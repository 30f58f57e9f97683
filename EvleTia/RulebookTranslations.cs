/*
 * Passes Simplified Chinese text for English rule descriptions to the language pack. A single
 * static Init method makes one call to SimplifiedChineseLanguagePackPlugin.Translate for each
 * rule, handing over the English sentence and its Chinese counterpart. Every call uses the same
 * group string "GALROVIA", null as its second argument and Language.ChineseSimplified as its last.
 * The class stores and returns nothing, so the calls only take effect when Init runs, and they run
 * in source order. The texts describe creature abilities, stacking statuses such as Blaze, Poison,
 * Gluttony, Slow and Speed, board spaces, and puppet rules.
 */
using System.Linq;
using SimplifiedChineseLanguagePack;

namespace EvleTia
{
    /// <summary>
    /// A static class with no fields, so it holds no state between calls, and Init is its only
    /// member.
    /// </summary>
    public static class RulebookTranslations
    {
        /// <summary>
        /// Makes one Translate call per rule text, in a fixed sequence, and returns nothing. If
        /// Init runs twice, every call repeats with the same arguments, and what happens to a
        /// repeat is decided inside Translate, not here.
        /// </summary>
        public static void Init()
        {
            // Each entry follows this pattern. The first argument stays "GALROVIA" and the second
            // stays null. The third is the English text exactly as written, the fourth its Chinese
            // text, and the last Language.ChineseSimplified. A new rule can be added by copying
            // one call and changing only the two strings. Where the English text holds the
            // [creature] token, the Chinese text keeps the same bracketed token, so it should not
            // be translated or reworded.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills another creature, a card is created.",
                "当[creature]消灭另一个造物时，持有者会获得一张卡牌。",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] dies, it deals 1 damage to a random enemy, increasing each time it takes damage.",
                "当[creature]死亡时，对随机一个敌方造物造成1点伤害。每当它受到伤害时，将会增加",
                Language.ChineseSimplified);
            // The text gives a flat reduction of 1 per hit, so an intercepted 3-damage attack
            // becomes 2 and a 1-damage attack becomes 0.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] takes damage, it intercepts the attack and reduces that damage by 1.",
                "[creature]会拦截敌方造物的攻击，并使受到的伤害降低1点。",
                Language.ChineseSimplified);
            // Neither string holds the [creature] token, and both say "this creature" instead. By
            // the text only different tribes count, so tribes A, B and B on the board give 2
            // attack.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "This creature's attack is determined by the number of different tribes present on the board.",
                "该造物的攻击力由场上存在的不同种族数量决定。",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "The lower this creature's health, the higher its attack.",
                "该造物的生命越低，它的攻击就越高。",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When a specific card is played on [creature], they fuse with each other.",
                "当你对[creature]打出特定卡牌时，它们会融合",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When an enemy creature attacks the player, [creature] causes it to lose Power.",
                "当一个敌方造物攻击持牌人时，[creature]会令其失去力量",
                Language.ChineseSimplified);
            // By the text, Wind Blessing reaches up to three creatures: [creature] itself and the
            // creature on each side of it.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the start of the turn, [creature] grants Wind Blessing to itself and adjacent creatures.",
                "当回合开始时，[creature]会给予相邻和自身风祝福效果.",
                Language.ChineseSimplified);
            // By the text, two flying allies mean three attacks in all, the normal one plus one
            // for each flyer.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "For each flying ally, [creature] attacks an additional time.",
                "友方每有一个空中造物，[creature]便额外攻击一次",
                Language.ChineseSimplified);
            // By the text, a sigil that would trigger once triggers twice. The word "another"
            // excludes this sigil itself, so it does not double its own trigger.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When another sigil on [creature] triggers, it triggers an additional time.",
                "当[creature]的其他印记触发时，它们会额外触发一次",
                Language.ChineseSimplified);
            // The [creature] token appears twice in the English and twice in the Chinese text, and
            // both occurrences name the same creature. By the English text, an opposing creature
            // with 3 sigils gives +3 Power.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When there is a creature opposite [creature], [creature] gains Power equal to the number of sigils on that creature.",
                "当[creature]对面有其他造物时，[creature]会根据目标的印记数量而增加力量",
                Language.ChineseSimplified);
            // The Chinese text states the 5 as five separate grants of 1 Gluttony, which adds up
            // to the English 5. Under the Gluttony entry further down, 5 Gluttony reaches the 3
            // threshold once and leaves 2.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills another creature, a random opposing creature gains 5 Gluttony.",
                "当[creature]击杀一个造物时，一个随机敌方造物获得1点暴食，共5次",
                Language.ChineseSimplified);
            // Under the Gluttony rule, two kills give 4 Gluttony: one threshold crossing for +1
            // Power and +1 Health, with 1 Gluttony left over.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills a creature, it gains 2 Gluttony.",
                "当[creature]击杀时，获得2点暴食",
                Language.ChineseSimplified);
            // Here the Blaze goes to the single opposing creature. Two triggers give 6 Blaze,
            // which the every-2-Blaze rule turns into 3 damage.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the start of the end, [creature] gives the opposing creature 3 Blaze.",
                "回合结束时，[creature]会给予对面造物3点烈火",
                Language.ChineseSimplified);
            // Unlike the entry above, this one reaches every opposing creature but gives each only
            // 1 Blaze, so a target needs two triggers to reach the first 2-Blaze threshold.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the start of the turn, [creature] gives 1 Blaze to all opposing creatures.",
                "回合开始时，[creature]会给予所有敌方1点烈火",
                Language.ChineseSimplified);
            // The Poison given falls as Power rises. Power 1 gives 3 Poison, Power 3 gives 1, and
            // Power 4 gives 0.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] attacks, it gives Poison equal to 4 minus its Power to the target.",
                "当[creature]攻击时，会给予目标4减去自身攻击的剧毒",
                Language.ChineseSimplified);
            // The 4 Poison here equals the single threshold in the Poison entry below, so one
            // death of [creature] gives exactly the amount that rule ties to the bearer dying.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] dies, it gives 4 Poison to a random enemy.",
                "当[creature]死亡时，给予一个随机敌人4点剧毒",
                Language.ChineseSimplified);
            // The next three entries are the descriptions of the stacking status effects: Blaze,
            // Poison and Gluttony. Each threshold is written into both languages, such as every 2
            // Blaze dealing 1 damage or every 4 Poison killing the bearer. If a number changes in
            // the English text, the Chinese text needs the same change, or the two rulebooks will
            // disagree.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Every 2 Blaze, the bearer takes 1 damage.",
                "每有2点烈火，则受到1点伤害",
                Language.ChineseSimplified);
            // Poison from different entries adds toward this 4. For example, 3 Poison from the
            // attack rule at Power 1 plus 1 more reaches it.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Every 4 Poison, the bearer dies.",
                "每有4点剧毒，则自身毒发身亡",
                Language.ChineseSimplified);
            // The + joins the two literals into one English argument with no space after the first
            // period, so the text passed reads "Health.After". By the text, 9 Gluttony gives three
            // crossings of 3, each worth +1/+1, and the bearer dies after the third.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Every 3 Gluttony, the bearer gains 1 Power and 1 Health." +
                "After triggering 3 times in a battle, the bearer dies.",
                "每有3点暴食，则获得1生命与1攻击，每累计触发3次，则死亡",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "After [creature] moves, it attacks.",
                "当[creature]移动时，它会攻击一次",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the start of each turn, [creature] regains lost sigils.",
                "当回合开始时，[creature]将会恢复印记",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] attacks, its target is random.",
                "[creature]的攻击目标是随机的",
                Language.ChineseSimplified);
            // The damage here goes to the owner of [creature], not to an opponent.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is played, its owner takes 1 damage.",
                "当[creature]上场时，对持有者造成1点伤害",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills, it gains 1 attack.",
                "当[creature]击杀时，它会获得1次攻击次数",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] would take lethal damage, it survives with 1 health and loses attack equal to the excess damage. If its attack is 0, it dies.",
                "当[creature]受到致命伤害时，会保留1生命并且以攻击来抵挡伤害",
                Language.ChineseSimplified);
            // Both strings fix the copy's 1/1 stats and 2 Bone cost, so changing either number
            // means editing it in two places.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] takes damage, a 1/1 copy of it is created in the owner's hand for 2 Bone.",
                "当[creature]受伤时，在你的手中创造一张该卡的副本，副本拥有1/1的属性与2骨头的消耗",
                Language.ChineseSimplified);
            // By the text, a killer with 3 Power drops to 1 Power, and the loss lasts past the
            // current battle step because it is permanent.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is killed, the creature that killed it permanently loses 2 attack.",
                "当[creature]被击杀时，击杀者将会失去2点力量",
                Language.ChineseSimplified);
            // By the text, this applies only when the attacker is an Insect. In that case the
            // attacker dies and [creature] gains +1 Power and +1 Health.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is attacked by an Insect, it takes no damage and kills the attacker. It gains 1 Power and 1 Health.",
                "当[creature]被虫族攻击时，它不会受到伤害反而吞噬敌方并且获得1点力量与生命",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills a creature, gain a random item.",
                "当[creature]击杀时，获得一个随机道具",
                Language.ChineseSimplified);
            // The text gives 3 Bones per sacrificed creature, so sacrificing two creatures yields
            // 6.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When a creature is sacrificed to summon [creature], gain 3 Bones from it.",
                "当一个造物被献祭以召唤[creature]，获得3根骨头",
                Language.ChineseSimplified);
            // By the text, three other creatures dying while [creature] is on the board give 3
            // Bones. The word "another" leaves out [creature]'s own death.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When another creature dies, if [creature] is on the board, gain 1 Bone.",
                "当其他造物死亡时，如果[creature]在场，则获得1根骨头",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] attacks, it targets opposing creatures first and gains 1 additional attack after a kill.",
                "当[creature]攻击时，优先锁定敌方造物，并且击杀后获得1次额外攻击次数",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When an ally dies, [creature] summons a card in its place.",
                "当友方阵亡时，[creature]在其位置召唤一张卡牌",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] takes damage, if bones are available, it consumes them to prevent that damage.",
                "当[creature]受到攻击时，如果数量允许，则消耗骨头来抵挡攻击",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is on the board, it cannot be hit, and it cannot hit enemies.",
                "当[creature]在场时，它不会受到敌方造物的攻击，同样它也不会对敌方造物造成伤害",
                Language.ChineseSimplified);
            // This entry and the two "Creatures on this space" ones describe spaces, not cards.
            // Their English text has no "[creature]" placeholder, so the Chinese text carries none
            // either.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Creatures that enter this space gain the Submerge sigil for this battle.",
                "进入过此格的造物将拥有水袭",
                Language.ChineseSimplified);
            // The condition is strict. By the text, 1 damage qualifies and exactly 2 does not,
            // which matches the "低于2" in the Chinese text.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When an ally takes damage, if that damage is less than 2, [creature] gives it 1 Health.",
                "当友方受伤时，若伤害低于2，则[creature]给予其1点生命",
                Language.ChineseSimplified);
            // The text covers only a hit of exactly 1 damage, so a 2-damage hit is not changed by
            // this rule.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] would take 1 damage, prevent it and deal 1 damage to the attacker.",
                "当[creature]受伤时，如果伤害量为1，则免疫并反弹",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] deals damage, give the struck creature 1 Blood. When it dies, create a Flesh in your hand.",
                "当[creature]造成伤害时，施加1点血腥，且它在死亡时在你的手中创造一张血肉",
                Language.ChineseSimplified);
            // A flavour line with no rule and no [creature] token. It still goes through the same
            // call pattern as the rule entries.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Crimson everywhere, flesh growing wild.",
                "猩红遍地，血肉横生",
                Language.ChineseSimplified);
            // By the English text, sacrificing a creature that has two tribes gives +2 Power and
            // +2 Health.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] sacrifices another creature, it gains 1 Power and 1 Health for each tribe that sacrificed creature has.",
                "当[creature]献祭时，被献祭者每个种族为它提供1点生命与力量",
                Language.ChineseSimplified);
            // By the text, one bone is taken each time bones appear. Seven appearances therefore
            // mean 7 devoured bones and two +1/+1 gains, with 1 bone counted toward the next gain.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When a bone appears, [creature] devours one. For every 3 bones devoured, [creature] gains 1 Power and 1 Health.",
                "当出现骨头时，[creature]会吞掉1根，每吞掉3根，[creature]则获得1点力量与生命",
                Language.ChineseSimplified);
            // By the text, each kill gives either 1 Power or 2 Health, chosen at random, and never
            // both.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills another creature, randomly gain 1 Power or 2 Health.",
                "当[creature]击杀时，获得1点力量或者2点生命",
                Language.ChineseSimplified);
            // With the threshold "less than 2", creatures at 1 Health are killed and those at 2
            // are not. Three such kills give +3 Power.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the end of the turn, [creature] kills all creatures with less than 2 Health. For each creature killed this way, [creature] gains 1 Power.",
                "当回合结束时，[creature]会击杀所有生命值不足2的敌方，每次击杀[creature]将获得1点力量",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "[creature] gives allies the higher stat and enemies the lower.",
                "[creature]会让友方造物的攻击取其数值中的最大值，敌方则取最小值",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] attacks, make an additional Flying Strike.",
                "当[creature]攻击时，将额外攻击一次，并视为空袭效果",
                Language.ChineseSimplified);
            // By the text, the Health goes to [creature] and to each adjacent friendly creature.
            // With allies on both sides, one kill gives 3 Health in all.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills another creature, it and adjacent friendly creatures gain 1 Health.",
                "当[creature]击杀时，其相邻友方和自身获得1点生命",
                Language.ChineseSimplified);
            // By the text, each ally hit adds 1 Power, so three allied hits in one turn give +3
            // Power until the turn ends.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When an ally deals damage, [creature] gains 1 Power until the end of the turn.",
                "当友方造成伤害时，[creature]获得1点力量，持续至回合结束",
                Language.ChineseSimplified);
            // A short text without the [creature] token. The English argument is the whole
            // sentence, including its final period.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Add 1 Squirrel to your hand.",
                "获得1张松鼠",
                Language.ChineseSimplified);
            // Like the Squirrel entry above, this is a plain effect text with no token, and the 4
            // appears in both strings.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Gain 4 Bones.",
                "获得4根骨头",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Once per battle, when a friendly card dies, create a Grave in its place.",
                "友方造物阵亡时，在其位置创建一张墓碑",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "[creature] grows stronger with each sacrifice.",
                "[creature]可以从献祭中变得更加强大",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] deals damage, the struck creature gains 2 Slow.",
                "当[creature]造成造成伤害时，施加2层缓慢",
                Language.ChineseSimplified);
            // Slow is a stacking status like Blaze and Poison. The entry above gives 2 Slow per hit;
            // this rule acts at every 3 Slow. Two hits therefore reach the threshold once, with 1
            // Slow left over.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Every 3 Slow, the bearer loses its attack this turn.",
                "每有3点缓慢，此造物将在攻击时抵消一次",
                Language.ChineseSimplified);
            // The condition looks at the last enemy turn, not the current one. A creature hit
            // during that enemy turn restores nothing at the next turn start.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the start of the turn, if [creature] took no damage during the last enemy turn, it restores 2 Health.",
                "回合开始时，若[creature]在上一个敌方回合没有受伤，则恢复2点生命",
                Language.ChineseSimplified);
            // This entry and the ones after it describe the puppet mechanics: binding, placing
            // and transforming Puppets. They refer to each other by the terms "Puppet" and
            // "Puppeteer". Keeping those terms consistent in both languages keeps the related
            // rules readable together.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When the Puppeteer's stats change, [creature] changes as well.",
                "当操偶师发生属性修改时，[creature]也会一同获得",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is played, place a Puppet on its left.",
                "当[creature]上场时，在其左侧放置一张人偶，若被阻挡，则会先使其回到手中",
                Language.ChineseSimplified);
            // Like the tribe-count entry near the top, this text says "this creature" and has no
            // token. By the text, 3 bound puppets mean 3 attack.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "This creature's attack is determined by the number of puppets bound to it.",
                "该值取决于场上与其绑定的人偶数量",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is played, place a Puppet opposite it.",
                "当[creature]上场时，在其对位放置一张人偶",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills, it returns to your hand and leaves a card in its place.",
                "当[creature]击杀时，回到手中并留下一张卡牌",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] dies, a chosen card from your hand is placed in its position.",
                "当[creature]阵亡时，你手中的一张卡来到其位置",
                Language.ChineseSimplified);
            // By the text, only adjacent allies are affected. With allies on both sides, two
            // creatures lose 1 Power each, and [creature] itself keeps its Power.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is on the board, adjacent allies lose 1 Power.",
                "与[creature]相邻的造物将降低1点力量",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When an ally takes damage, [creature] gives an ally 1 Power.",
                "当友方受到伤害时，[creature]使一个友方获得1点力量",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] has this sigil, it does not attack its Puppeteer.",
                "[creature]不会攻击其主人",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is played, it transforms an allied creature into a Puppet.",
                "当[creature]上场时，令一个友方变为人偶",
                Language.ChineseSimplified);
            // By the text, 5 sacrifices yield 2 Puppets, with 1 sacrifice counted toward the next.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "For every two sacrifices made, [creature] adds a Puppet to your hand.",
                "每执行两次献祭，[creature]会为你添加一张人偶",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When another creature is played, [creature] turns it into a Puppet.",
                "当其他卡上场时，[creature]将其变为人偶",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When an ally is about to die, [creature] dies in its place.",
                "当其他卡即将死亡，[creature]将代替其死亡",
                Language.ChineseSimplified);
            // Speed works on thresholds. The second entry below adds 2 Speed on play and 2 more
            // at the end of each turn. That reaches 3 Speed, and so one attack, after the first
            // end of turn, with 1 Speed carried over.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "For every 3 Speed, attacks once.",
                "每有3点极速，就攻击一次",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is played, it gains 2 Speed. Then, at the end of each turn, it gains 2 Speed.",
                "当[creature]上场时，获得2点极速，过后每回合结束时获得2点极速",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is about to be attacked, it counterattacks once and moves.",
                "当[creature]即将受到攻击时，反击一次并移动",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "[creature] excess damage is dealt directly to the player.",
                "[creature]的溢出伤害将直接作用于牌手",
                Language.ChineseSimplified);
            // By the English text, a stat of 2 means 3 final damage and a stat of 5 means 0.
            // Neither language names which stat is meant.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "[creature] the damage it ultimately takes is 5 minus its stat.",
                "[creature]受到的最终伤害将为5减去其数值",
                Language.ChineseSimplified);
            // Each attack spends 1 Bone, so by the text 4 attacks spend 4 Bones and earn 2 extra
            // attacks.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] attacks, spend 1 Bone. For every 2 Bones spent, attack an additional time.",
                "当[creature]攻击时，消耗1根骨头，每消耗2根，获得一次攻击次数",
                Language.ChineseSimplified);
            // By the text, each attack deals 1 damage to every enemy creature. With 3 enemy
            // creatures, one attack deals 3 damage in total across them.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] attacks, it deals 1 damage to all enemy creatures.",
                "当[creature]攻击时，对所有敌方造成1点伤害",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] deals damage, it heals 1 damage.",
                "当[creature]造成伤害时，恢复1点生命",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills another creature, it moves.",
                "当[creature]击杀时，移动一次",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is about to be attacked, the attacker's target is randomized.",
                "当[creature]被攻击时，使攻击者的目标随机化，敌我不分",
                Language.ChineseSimplified);
            // The English text holds [creature] once and the Chinese text twice. The second token
            // names the same creature, as the subject of the attack count. By the text, after 3
            // attacks the start-of-turn trigger deals 1 damage three times.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the start of the turn, [creature] deals 1 damage to the card opposite it, repeated for each time it has attacked.",
                "当回合开始时，[creature]对对位卡造成1点伤害，重复次数为[creature]对其的攻击次数",
                Language.ChineseSimplified);
            // By the text, killing a 2/3 creature with one sigil adds 2 Power, 3 Health and that
            // sigil.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills a creature, it gains that creature's Power, Health, and sigils.",
                "当[creature]击杀时，获得被击杀造物的力量，生命与印记",
                Language.ChineseSimplified);
            // By the text, each Split card gets half of this card's stats, so a 4/6 card leaves
            // two 2/3 cards, one on each side.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] dies, place a Split card on its left and right. The Split card's stats are half of this card's.",
                "当[creature]阵亡时，在左侧与右侧各放置一张分裂卡，分裂卡的数值为该卡的一半",
                Language.ChineseSimplified);
            // By the text, drawing [creature] yields two cards in all, itself and one more. The
            // Chinese text names the main deck as the source.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] is drawn, draw an additional card.",
                "当[creature]被抽到时，从主牌堆再抽一张牌",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] deals damage, the target gains 1 Power.",
                "当[creature]造成伤害时，受击者获得1点力量",
                Language.ChineseSimplified);
            // By the text, the hit count grows by 1 after each trigger that does not kill. While
            // nothing dies, triggers deal 1 hit, then 2, then 3.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the start of the turn, [creature] deals 1 damage to a random enemy. If it does not kill, the next trigger repeats one additional time.",
                "当回合开始时，[creature]对一个随机敌方造成1点伤害，如若未击杀，则下一次触发次数+1",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Creatures on this space attack random targets.",
                "该格上的造物的攻击目标是随机的",
                Language.ChineseSimplified);
            // Covered by the space comment further up. By the text, a creature with 3 attack on
            // this space attacks for 2.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Creatures on this space lose 1 attack.",
                "该格上的造物将损失1点攻击",
                Language.ChineseSimplified);
            // One trigger with two outcomes, chosen by side: an ally gains 1 Power and an enemy
            // loses 1.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When a creature emerges, if it is an ally, [creature] gives it 1 Power; if it is an enemy, [creature] reduces it by 1.",
                "当造物浮出水面时，如果是友方，[creature]给予其1点力量，如果是敌方，[creature]减少其1点力量",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "This creature's attack is equal to the attack of the creature that attacked most recently while it was on the board.",
                "该造物的攻击等于它在场上时最近执行过攻击行为的造物的力量",
                Language.ChineseSimplified);
            // By the text, this is a two-turn cycle. At the end of the first turn, the extra 1
            // damage taken applies. At the end of the next turn, that effect is removed and
            // Armored is granted, and then the cycle starts again.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the end of the turn, [creature] takes 1 additional damage. At the end of the next turn, remove this effect and gain Armored. This repeats.",
                "当回合结束时，[creature]受到的伤害增加1，再下一个回合结束时，解除此状态并获得身披坚甲，循环往复",
                Language.ChineseSimplified);
            // By the text, each click spends 1 bone for 1 Health, so 3 clicks cost 3 bones and
            // give 3 Health.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When you click [creature], consume 1 bone and gain 1 Health.",
                "当点击[creature]时，消耗1根骨头并获得1生命",
                Language.ChineseSimplified);
            // By the text, killing a creature with 2 sigils gives +2 Power and +2 Health, and
            // killing one without sigils gives nothing.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] kills another creature, it gains Power and Health equal to the number of sigils that creature had.",
                "当[creature]击杀时，被击杀者每有一个印记便获得一点力量与生命",
                Language.ChineseSimplified);
            // Counts sigils on every creature on the board, on both sides and including itself. By
            // the text, three creatures with 2, 1 and 0 sigils mean 3 Power.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "This creature's Power is equal to the number of sigils on all creatures on the board.",
                "该造物的力量等于场上所有造物印记数量的总和",
                Language.ChineseSimplified);
            // The kill branch replaces the base gain instead of adding to it. Without a kill the
            // gain is 1 Health, and with a kill it is 1 Power and 2 Health.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the end of the owner's turn, [creature] gains 1 Health. If [creature] killed a creature this turn, it gains 1 Power and 2 Health instead.",
                "回合结束时，[creature]获得1点生命，如果[creature]在本回合击杀过造物，则改为获得1点力量与2点生命",
                Language.ChineseSimplified);
            // Unlike the ally-damage entry earlier, which ends with the current turn, this bonus
            // lasts until the end of [creature]'s next turn.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When a friendly creature moves, [creature] gains 1 Power until the end of its next turn.",
                "当一个友方移动时，[creature]获得1点力量，持续至下个回合结束",
                Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "At the end of the owner's turn, [creature] moves repeatedly in one direction until it can move no further.",
                "回合结束时，[creature]会移动至可以移动到的最远处",
                Language.ChineseSimplified);
            // By the text, each layer of Armor adds one attack, so 2 layers mean 3 attacks in
            // total.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When [creature] attacks, it attacks once more for each layer of Armor.",
                "当[creature]攻击时，每有一层身披坚甲则额外攻击一次",
                Language.ChineseSimplified);
            // The English key names DeathShield, while the Chinese text uses the same term that
            // the entry above uses for Armor. Only the English string must match for the lookup to
            // succeed.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "Whenever [creature] loses 1 stack of DeathShield, it gains 2 Power.",
                "当[creature]损失身披坚甲时，每损失1层则获得2点力量",
                Language.ChineseSimplified);
            // By the text, only the start-of-turn draw is blocked, and only while [creature] stays
            // on the field.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "While [creature] is on the field, the player cannot draw a card at the start of each turn.",
                "当[creature]在场时，玩家将无法在回合开始时抽牌",
                Language.ChineseSimplified);
            // A click toggles Airborne, so by the text two clicks leave the ability as it started.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null,
                "When you click [creature], toggle its Airborne ability.",
                "当点击[creature]时，切换其飞行状态",
                Language.ChineseSimplified);
        }
    }


}

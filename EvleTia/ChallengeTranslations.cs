/*
 * Supplies Simplified Chinese text for the mod's challenge options and for lines spoken during a
 * run, with one Translate call per English string, all inside Init. Most entries come in pairs, a
 * challenge name followed by its description. A run of standalone sentences sits between the
 * pairs.
 */
using DiskCardGame;
using static SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin;

namespace EvleTia;

/// <summary>
/// Holds no state; its only member is Init, which makes the calls and returns.
/// </summary>
public static class ChallengeTranslations
{
    /// <summary>
    /// Each English string is passed exactly as written, punctuation and spacing included. The
    /// Chinese side uses full-width commas and ellipses in their place.
    /// </summary>
    public static void Init()
    {
            // A name-then-description pair: the short title comes first, and the sentence
            // explaining its effect follows on the next call. The pairs below keep that order.
            Translate("GALROVIA", null, "No Growth","禁止成长", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Fledgling sigils no longer evolve. They only grant +1 Power and +1 Health.","幼雏印记将不会进化为成长体且只提供1攻击与1生命", Language.ChineseSimplified);
            Translate("GALROVIA", null, "No Woodcarver","禁止木雕", Language.ChineseSimplified);
            Translate("GALROVIA", null, "You will no longer encounter Woodcarver choice nodes.","你将无法遇见木雕师的选择节点", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Dizzy Starters","晕头转向", Language.ChineseSimplified);
            Translate("GALROVIA", null, "All creatures in your starting deck gain the Random sigil.","你初始卡组的造物都将拥有不定印记", Language.ChineseSimplified);
            // The description names a sigil by its English term, Double Strike. The Chinese line
            // renders it as 双重打击印记 rather than leaving the English term in place.
            Translate("GALROVIA", null, "Double Trial","双重试炼", Language.ChineseSimplified);
            Translate("GALROVIA", null, "All Totem battles in this run have bases with the Double Strike sigil.","你遇到的所有图腾战斗都将是双重打击印记", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Broken Start","残破开局", Language.ChineseSimplified);
            Translate("GALROVIA", null, "One of your starting pelts is replaced with a Broken Pelt.","将你的一张初始毛皮替换成残破毛皮", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Bad Things","坏事多多", Language.ChineseSimplified);
            Translate("GALROVIA", null, "One of your starting creatures is replaced with a Broken Pelt.","将你的初始卡组一张卡替换为残破毛皮", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Elephant Bosses","巨象头目", Language.ChineseSimplified);
            Translate("GALROVIA", null, "On the second turn, the Boss will fill the board with Elephants.","在第二阶段，敌方场上将铺满大象", Language.ChineseSimplified);
            // The description lists four items by English name in one sentence. The whole sentence
            // is a single entry, so the items are not translated one by one here.
            Translate("GALROVIA", null, "Broken Bag","破碎背包", Language.ChineseSimplified);
            Translate("GALROVIA", null, "You will not encounter the Hourglass, Skinning Knife, Scissors, or CuckooClock.","你将无法拿到沙漏，剥皮刀，剪刀与顺时针", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Never Starvation","永不饥饿", Language.ChineseSimplified);
            Translate("GALROVIA", null, "You will never encounter starvation, even when there are no cards left to draw.","即使无牌可抽，你也不会遭遇饥饿", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Water Forest","水之森", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Turn one of your spaces into a Submerge Slot.","将你的一个格子变为水袭格", Language.ChineseSimplified);
            // From here through the next five calls, the entries are single sentences rather than
            // name-description pairs, and each is registered on its own.
            Translate("GALROVIA", null, "Sorry,she doesn't have enough wood.","抱歉，她没有那么多木头了", Language.ChineseSimplified);
            Translate("GALROVIA", null, "They were meant to evolve... but only an echo answered.","它们本应蜕变...却只有一次微弱的回响", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Your creature has left you.I kept this for you.","你的造物离你而去，我帮你留下了一些东西", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Sorry,I don't have anything better.Good luck.","抱歉，我没有更好的了，祝你好运", Language.ChineseSimplified);
            Translate("GALROVIA", null, "They have all lost their sense of direction.","它们都失去了方向感", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Not much for you to choose from this time.","这次可没那么多给你选了", Language.ChineseSimplified);
            // Pairs resume with three Forest challenges that share one sentence pattern, each
            // turning one of your spaces into a differently named slot.
            Translate("GALROVIA", null, "Hallucination Forest","幻觉森林", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Turn one of your spaces into a Hallucination Slot.","将你的一个格子变为迷幻格", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Startled Forest","忧惧森林", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Turn one of your spaces into a Startled Slot.","将你的一个格子变为恐惧格", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Overkill Punishment","溢出惩戒", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Leshy's overkill damage also affects your hand.","莱西的溢出伤害将可以作用于你的手牌", Language.ChineseSimplified);
            // Another standalone sentence placed between pairs and registered the same way.
            Translate("GALROVIA", null, "Strange... there doesn't seem to be anyone here.","奇怪...似乎没有任何人", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Fire of Famine","饥荒之火", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Campfire nodes may now devour cards even on the first visit to the fire.","篝火节点现在在第一次烤火时将有概率吃掉卡牌", Language.ChineseSimplified);
            Translate("GALROVIA", null, "No Survivors","无人之地", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Campfire nodes now have no survivors.","篝火节点现在将不再拥有幸存者", Language.ChineseSimplified);
            // This is the final pair; new challenges are added after it as a name followed by its
            // description.
            Translate("GALROVIA", null, "Money Shortage","金钱亏空", Language.ChineseSimplified);
            Translate("GALROVIA", null, "You cannot obtain Gold Teeth through normal means.","你将无法通过正常方式获得金牙齿", Language.ChineseSimplified);
    }
}

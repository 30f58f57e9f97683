/*
 * Registers Simplified Chinese counterparts for a fixed list of English names with the Simplified
 * Chinese language pack, through one Translate call per name. The class keeps no state: Init only
 * hands string literals to the language pack, and nothing is registered until Init is called. Each
 * call uses the same first, second and last arguments, so only the English and Chinese strings
 * differ from line to line.
 */
using System;
using Pixelplacement;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using HarmonyLib;
using SimplifiedChineseLanguagePack;

namespace EvleTia
{
    /// <summary>
    /// Has no fields and one method, so calling Init is the class's only effect and it has no
    /// result for callers to check.
    /// </summary>
    public static class AbilityTranslations
    {
        /// <summary>
        /// Every entry uses the "GALROVIA" key and Simplified Chinese, so nothing here applies when
        /// Traditional Chinese is chosen. The English text must match the game's string exactly for
        /// a Chinese name to show.
        /// </summary>
        public static void Init()
        {
            // Every call has this shape: "GALROVIA", null, the English string, the Chinese string,
            // then Language.ChineseSimplified. A new name is added by copying a line and changing
            // only the two middle strings. If any call throws, Init stops there and none of the
            // later lines run, so one failing entry leaves every name below it unregistered.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ring Fort", "环形之壁", Language.ChineseSimplified);
            // Each English string appears only once in this list, so no two calls here hand over
            // different Chinese texts for the same English one.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Dragon's Rumble", "龙吟", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood Recompense", "分解者", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Royalty", "王族", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Martyr's Sting", "自杀刺", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hive Will", "蜂群意志", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Retribution", "报偿", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wind's Blessing", "风神祝福", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Tempest", "飓风打击", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Cunning", "狡诈", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wolf and Warg", "狼狈为奸", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Greed's Sin", "贪婪之罪", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bloodlust Rising", "吞噬", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Immolate", "焚尽", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Inferno", "炼狱", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Deadly Fang", "毒牙", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Death Spray", "死亡喷射", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blaze", "烈火", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Poison", "剧毒", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Gluttony", "暴食", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Strafe Strike", "奔袭", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Infinite", "无尽", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Random", "不定", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Penalty", "代价", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood Strike", "血袭", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Writhe", "挣扎", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Proliferation", "增殖", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Entangle", "纠缠", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Pitfall Trap", "诱杀", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Cache", "藏秘", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bones Feast", "吞骨殆尽", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Collect Bones", "拾骨", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Crimson Rush", "猩红狂袭", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Fileswarm", "蝇群", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bones Armored", "坚骨硬甲", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Incorporal", "无形之物", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Submerge Slot", "水袭格", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Perseverance", "坚定", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Shell Defense", "硬壳防护", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bloody Gear", "猩红齿", Language.ChineseSimplified);
            // "Blood" is registered on its own, apart from "Bloody Gear" just above and from
            // "Blood Strike", "Blood Acolyte" and "Blood Recompense" elsewhere. Each longer name
            // has a line of its own and is never built from this shorter entry.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood", "血腥", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Gorebound", "血腥结合", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bone Devourer", "食骨者", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Fighter", "斗士", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Annihilation", "终焉", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Balance", "平衡", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Flying Strike", "腾飞打击", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Prosperity", "繁荣", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Coiled", "蓄势", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Oak", "橡树之奖", Language.ChineseSimplified);
            // The English strings are passed exactly as written, spacing included. "BonesCarnival"
            // here and "RagePuppeteer" further down are the literal texts handed to Translate, so
            // any edit to them changes which English string gets this Chinese text.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "BonesCarnival", "骨宴之奖", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Cenotaph", "铭墓之奖", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood Acolyte", "血徒", Language.ChineseSimplified);

            // "Slow" and "Slow Strike" are distinct strings and each needs its own call. The same
            // holds for "Enrage" and "Enrage Armor".
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Slow", "缓慢", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Slow Strike", "缓慢打击", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Healing Armor", "再愈之甲", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppeteer", "操偶师", Language.ChineseSimplified);
            // The "Puppet ..." entries are interleaved with the related names, but the order has
            // no meaning here. No call passes a value to another, so lines can be regrouped
            // freely.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Happy", "傀儡_喜", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Memorial", "纪念品", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Sad", "傀儡_哀", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Denial", "套中人", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Fear", "傀儡_惧", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "RagePuppeteer", "上位者", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Rage", "傀儡_怒", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Stubborn Resistance", "负隅顽抗", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Rejection", "傀儡_狂欢", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Carnival Master", "狂欢之主", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bell Toes", "脚趾铃铛", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Toe Bell", "铃铛脚趾", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Speed", "极速", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Raid", "突袭", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blitz", "闪袭", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Redirect Strike", "转向直击", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Diagonal Block", "对角格挡", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bone Strike", "骨袭打击", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sweep", "横扫", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Vampire", "吸血鬼", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Frenzy", "狂热", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hallucinogenic", "迷幻粉", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Death Roll", "死亡翻滚", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Devouring Maw", "吞世之胃", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Split", "分裂", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Double Draw", "二连抽", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Enrage", "激怒", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Arbiter", "仲裁者", Language.ChineseSimplified);
            // "Startled Slot", "Hallucination Slot" and "Submerge Slot" are registered in full,
            // with the word "Slot" included in each English string.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Startled Slot", "恐惧格", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hallucination Slot", "迷幻格", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Water Music", "水之歌", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Imitator", "模仿者", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Molting", "蜕壳", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Osteophagia", "食骨癖", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sage", "慧者", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wondrous Brush", "妙笔", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Twisted Growth", "畸形成长", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Lightning", "风驰电掣", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Forced March", "急行军", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Armor Strike", "硬壳打击", Language.ChineseSimplified);
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Enrage Armor", "愤怒之甲", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Fatal Bargain", "致命交易", Language.ChineseSimplified);

            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hover", "盘旋", Language.ChineseSimplified);
        }
    }
}

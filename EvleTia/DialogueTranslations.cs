/*
 * Feeds the Simplified Chinese language pack a fixed list of English-to-Chinese text pairs for
 * card dialogue and flavour lines. One method makes one library call per pair, straight through,
 * with no branching or loops and no state kept in this class. It runs when Plugin.Awake calls it,
 * alongside the other translation tables and before Harmony patching starts. Each call carries its
 * owner prefix, the English source string and its Chinese text, so entries can be added or edited
 * one at a time without touching the rest.
 */
using SimplifiedChineseLanguagePack;

namespace EvleTia;

/// <summary>
/// Registers the Simplified Chinese text for this mod's card dialogue and flavour lines. Every
/// entry passes the same "GALROVIA" prefix, so all of them are registered under one owner. The line
/// comments above each entry are the Chinese names of the cards the lines belong to; they are not
/// used at run time.
/// </summary>
public static class DialogueTranslations
{
    /// <summary>
    /// Makes every registration in source order, one Translate call per English line, with named
    /// arguments so the four values cannot be swapped by position. Nothing is returned and nothing
    /// is checked here; what the language pack does with each entry is decided inside Translate. To
    /// add a line, copy a block, keep the "GALROVIA" prefix (the same text as the part of
    /// PluginGuid before the dot) and the originalLanguage value, and write the English exactly as
    /// the game text reads, as the existing entries do, including ellipsis, em dash and full-width
    /// punctuation characters.
    /// </summary>
    public static void Init()
    {
        //诅咒卡牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "A new cycle begins... Even death can give birth to new life.",
            translation: "一个新的循环……死亡亦能孕育新生。",
            originalLanguage: Language.ChineseSimplified
        );
        
        //诅咒卡牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It departs, leaving its enemies to suffer the consequences. But the Ring never ends, and neither does its return.",
            translation: "它离开了，为敌人带来惨痛的代价。但环永不止息，它会再次归来。",
            originalLanguage: Language.ChineseSimplified
        );

        //威曼
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "A pitiful creature... yet this time, it managed to protect everything.",
            translation: "可悲的生物……但这一次，它成功守护了一切。",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蜡封蜜蜂
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "This... this is impossible?",
            translation: "这……这怎么可能？",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蜡封蜜蜂
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "They always attack at the cost of their own lives.",
            translation: "它们总是舍命攻击。",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蜡封蜜蜂
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "They will give everything for their loyalty.",
            translation: "它们会为了忠诚而奉献一切。",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蜡封蜜蜂
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Her massive body symbolizes the nobility within the hive.",
            translation: "她硕大的身躯代表着她在蜂群中的尊贵。",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蜡封蜜蜂
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "She shall lead her swarm to victory.",
            translation: "她会带领自己的子民走向胜利。",
            originalLanguage: Language.ChineseSimplified
        );
        
        //模拟风
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "A pitiful creature. Its right to fly was taken from it by those who abused it.",
            translation: "一个可怜的生物，因遭受施暴从而失去了飞翔的权利",
            originalLanguage: Language.ChineseSimplified
        );
        
        //模拟风
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It makes all who commit violence pay the price.",
            translation: "它会让所有施暴者付出代价",
            originalLanguage: Language.ChineseSimplified
        );
        
        //风神
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "They are the rulers of the sky, destroying enemies with hurricanes.",
            translation: "它们是天空的霸主，以飓风摧毁敌人",
            originalLanguage: Language.ChineseSimplified
        );
        
        //风神
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It spreads its wings, sending creatures soaring into the sky.",
            translation: "它展开双翼，令生物翻飞而起",
            originalLanguage: Language.ChineseSimplified
        );
        
        //风神
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "The wind god rejects your gift. It will soar by its own power.",
            translation: "风神拒绝了你的恩赐，并决定自己乘风而起",
            originalLanguage: Language.ChineseSimplified
        );
        
        //断翼风神
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It spreads its wings, but they have long been broken.",
            translation: "它试图扇动翅膀，但它们早已满目疮痍",
            originalLanguage: Language.ChineseSimplified
        );
        
        //狈形态
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Where the Wolf treads, the Wrag is near.",
            translation: "狼之所至，狈影随行",
            originalLanguage: Language.ChineseSimplified
        );
        
        //狈
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "A cunning creature that exists only in legends.",
            translation: "一个狡诈并且只在传说中出现的造物",
            originalLanguage: Language.ChineseSimplified
        );
        
        //狈
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It is cloaked in venom — keep your distance.",
            translation: "它剧毒裹身，最好不要靠近",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蜡烛貘
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Right now, it could swallow anything.",
            translation: "现在它几乎什么都能吃下",
            originalLanguage: Language.ChineseSimplified
        );
        
        //阿欧
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It commands the flames — even Hell fears it.",
            translation: "它是火焰的掌控者，连地狱都畏惧于它",
            originalLanguage: Language.ChineseSimplified
        );
        
        //阿欧
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Watch its horns,sometimes they strike true.",
            translation: "小心它的角，有时候总是非常致命",
            originalLanguage: Language.ChineseSimplified
        );
        
        //猫罐头
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "I really don't know if I should let you pick this one...",
            translation: "我真不知道该不该让你选择它...",
            originalLanguage: Language.ChineseSimplified
        );
        
        //猫罐头
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It never knows contentment.",
            translation: "它永远不懂得知足",
            originalLanguage: Language.ChineseSimplified
        );
        
        //猫罐头
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "To make it obey you, you must pay a price.",
            translation: "想要使用它，总得付出点什么",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蝠蛾
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Habituated to life, he struggles on.",
            translation: "它已经习惯了活着，因此挣扎求生",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蝠蛾
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Attack with care. More of its kind may lurk in the dark.",
            translation: "谨慎攻击，你并不知道黑暗里还有多少一样的猫",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蝠蛾
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Little aggression, but entanglement brings trouble.",
            translation: "它几乎没有攻击性，但是被缠上总会很麻烦",
            originalLanguage: Language.ChineseSimplified
        );
        
        //虫蛹
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It did nothing. The insects fell in of their own accord.",
            translation: "它什么也没做，这些虫子是自己进去的",
            originalLanguage: Language.ChineseSimplified
        );
        
        //虫蛹
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "What's this?!",
            translation: "这是什么鬼？！",
            originalLanguage: Language.ChineseSimplified
        );
        
        //虫蛹
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "What good do you think I have to offer you?",
            translation: "你难道觉得我会给你什么好东西吗？",
            originalLanguage: Language.ChineseSimplified
        );
        
        //邪神美杜莎
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Blooms and thorns hide an old‑god's bone.",
            translation: "繁花与荆棘掩藏着邪神之骨",
            originalLanguage: Language.ChineseSimplified
        );
        
        //亘古冰雹
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Ice‑age ghost, keeper of old rainforest secrets.",
            translation: "它是冰河世纪的遗魂，藏在雨林深处的秘宝",
            originalLanguage: Language.ChineseSimplified
        );
        
        //宿主之骨
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Your creatures have all been driven wild by this.",
            translation: "你的造物们因此激发了野性",
            originalLanguage: Language.ChineseSimplified
        );
        
        //宿主之骨
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Your creatures are purged of impurity and grow stronger.",
            translation: "你的造物们洗涤杂质，并且变得更加强大",
            originalLanguage: Language.ChineseSimplified
        );
        
        //宿主之骨
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It carries bone back to its nest.",
            translation: "它会将骸骨带回自己的巢穴",
            originalLanguage: Language.ChineseSimplified
        );
        
        //骨鬼系列
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "One, two... or maybe more?",
            translation: "一只，两只，或许更多？",
            originalLanguage: Language.ChineseSimplified
        );
        
        //骨鬼系列
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "They feed on carrion. They are everywhere.",
            translation: "它们以腐肉为食，无处不在",
            originalLanguage: Language.ChineseSimplified
        );
        
        //骨鬼系列
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "You really think this will work?",
            translation: "你真觉得这会成功？",
            originalLanguage: Language.ChineseSimplified
        );

        //骨鬼幼年
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Attracted some annoying stuff...",
            translation: "招来了一些惹人烦的东西...",
            originalLanguage: Language.ChineseSimplified
        );
        
        //骨鬼幼年
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "The creatures shrink from it in fear.",
            translation: "造物们都对它望而生畏",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蝠蛾战旗
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Join me! Become part of me!",
            translation: "加入我！成为我！",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蝠蛾战旗
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "This time, it answers more than a call.",
            translation: "它这次不再只是听从召唤",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犬缝合牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "You pick!",
            translation: "你来选择！",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犬缝合牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "We stitch!",
            translation: "我们缝合！",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犬缝合牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Choose your stats.",
            translation: "选择你的属性",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犬缝合牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Choose your cost.",
            translation: "选择你的成本",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犬缝合牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Choose your sigils.",
            translation: "选择你的印记",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犬缝合牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Not enough! We need more!",
            translation: "不够！我们需要更多！",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犬缝合牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Come back next time!",
            translation: "下次再来！",
            originalLanguage: Language.ChineseSimplified
        );

        //守卫者
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "I really hate them.",
            translation: "我真的很讨厌它们",
            originalLanguage: Language.ChineseSimplified
        );
        
        //钓鱼竿
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Sorry. You can't draw anymore.",
            translation: "抱歉，不准抽牌",
            originalLanguage: Language.ChineseSimplified
        );
        
        //钓鱼竿
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "What did you do?",
            translation: "你干了什么？",
            originalLanguage: Language.ChineseSimplified
        );
        
        //钓鱼竿
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Never mind. The Angler should like this.",
            translation: "算了，钓鱼人应该会喜欢的",
            originalLanguage: Language.ChineseSimplified
        );
        
        //钓鱼竿
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It is fiercely competitive and always seeks to prove itself against its opponents.",
            translation: "它拥有极强和好胜心，时常想与对手一决胜负",
            originalLanguage: Language.ChineseSimplified
        );
        
        //拳击手
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Beware its fists. They often seek a one-hit kill.",
            translation: "当心它的拳头，它们总是追求一击毙命",
            originalLanguage: Language.ChineseSimplified
        );
        
        //三张牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "You can't smoke this.",
            translation: "你不能抽这个",
            originalLanguage: Language.ChineseSimplified
        );
        
        //萨满图腾
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "A shaman totem standing on the battlefield, its power enough to awaken the most primal instincts.",
            translation: "矗立于战场上的萨满图腾，其蕴含的力量足以唤起最原始的本能",
            originalLanguage: Language.ChineseSimplified
        );
        
        //犸象
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It hungers. It thirsts.",
            translation: "它正在渴望，它正在渴求",
            originalLanguage: Language.ChineseSimplified
        );
        
        //犸象
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It moves slowly, but it is enough to hold the enemy back.",
            translation: "它虽说行动缓慢，但也足够拖住敌人",
            originalLanguage: Language.ChineseSimplified
        );
        
        //轮回之戏团
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Joy, anger, sorrow, fear—it smiles foolishly, it sneers.",
            translation: "喜怒哀惧，它在愚笑，它在嗤笑",
            originalLanguage: Language.ChineseSimplified
        );
        
        //轮回之戏团
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Joy, anger, sorrow, fear—it weeps bitterly, it prays in grief.",
            translation: "喜怒哀惧，它在痛哭，它在悲祷",
            originalLanguage: Language.ChineseSimplified
        );
        
        //轮回之戏团
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Joy, anger, sorrow, fear—it flees, it dreads.",
            translation: "喜怒哀惧，它在逃避，它在忧惧",
            originalLanguage: Language.ChineseSimplified
        );
        
        //轮回之戏团
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Joy, anger, sorrow, fear—it roars in rage, it howls in fury.",
            translation: "喜怒哀惧，它在怒咆，它在怒啸",
            originalLanguage: Language.ChineseSimplified
        );
        
        //轮回之戏团
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "See his toes of bells! See his bells of toes！",
            translation: "他的脚趾像铃铛，他的铃铛像脚趾",
            originalLanguage: Language.ChineseSimplified
        );
        
        //轮回之戏团
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Covet joy, abuse wrath, swallow sorrow, bring fear—next comes an endless revelry!!!",
            translation: "觊觎欢喜，滥用愤怒，吞咽哀伤，带来恐惧，接下来是永不停息的狂欢！！！",
            originalLanguage: Language.ChineseSimplified
        );
        
        //轮回之戏团
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Its performance has come to an end.",
            translation: "它的演出已然落幕",
            originalLanguage: Language.ChineseSimplified
        );
        
        //轮回之戏团
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It is like a lone commander...",
            translation: "它如同一个光杆司令般怒咆",
            originalLanguage: Language.ChineseSimplified
        );
        
        //轮回之戏团
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It is extremely fast. Enemies had better beware its assault.",
            translation: "它的速度极快，敌人可得当心它的攻势了",
            originalLanguage: Language.ChineseSimplified
        );
        
        //猫猫恶犾变体
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "The mighty lion prefers to eliminate the root of problems rather than solve them",
            translation: "强壮的雄狮比起解决问题，更会解决问题的源头",
            originalLanguage: Language.ChineseSimplified
        );
        
        //猎豹
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It moves so fast none can catch it.",
            translation: "它的速度快得没有谁能捉住它",
            originalLanguage: Language.ChineseSimplified
        );

        //犀牛
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Its horns can withstand all powerful attacks.",
            translation: "它的角可以抵挡许多强势的攻击",
            originalLanguage: Language.ChineseSimplified
        );
        
        //蜥蜴
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Its body is highly toxic, and it is very difficult to catch.",
            translation: "它的体表含有剧毒，且十分不易被抓住",
            originalLanguage: Language.ChineseSimplified
        );
        
        //小幼恶犾
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Its gaze is sharp, and it can often pursue its prey.",
            translation: "它的眼神锐利异常，对猎物穷追不舍",
            originalLanguage: Language.ChineseSimplified
        );
        
        // This entry has no card-name line of its own and follows directly after the 小幼恶犾 entry;
        // it passes the same prefix and language value as every other call in the method.
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Sharp teeth, biting enemies to death.",
            translation: "伶牙俐齿，死咬敌人",
            originalLanguage: Language.ChineseSimplified
        );
        
        //甲虫恶犾
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It does not fight on its own, but the hallucinogenic powder on its body is enough to cloud the mind.",
            translation: "它虽说不会主动厮杀，但身上的迷粉足以让人神志不清",
            originalLanguage: Language.ChineseSimplified
        );
        
        //牛蝇
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It hungers. It feeds. It never ends.",
            translation: "它在饥饿，它在啃食，永无止境",
            originalLanguage: Language.ChineseSimplified
        );
        
        //红眼
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Sometimes trouble just keeps multiplying.",
            translation: "有时候麻烦总是越来越多",
            originalLanguage: Language.ChineseSimplified
        );
        
        //人面龙
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "There are more and more of them...",
            translation: "它们变得越来越多了...",
            originalLanguage: Language.ChineseSimplified
        );
        
        //人牙虫
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Hiding away... until the ground turns into a graveyard.",
            translation: "蛰伏，直到地底变成坟墓",
            originalLanguage: Language.ChineseSimplified
        );
        
        //翅鬣狗
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Not bird, not wolf. What is it? What is it not?",
            translation: "似鸟非鸟，似狼非狼，它究是何，何究是它",
            originalLanguage: Language.ChineseSimplified
        );
        
        //翅鬣狗
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It always likes to provoke powerful creatures.",
            translation: "它总是喜欢去招惹强大的生物",
            originalLanguage: Language.ChineseSimplified
        );
        
        //翅鬣狗
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Hyenas always like to travel in packs with their companions.",
            translation: "鬣狗总是喜欢和它的同伴们成群结队",
            originalLanguage: Language.ChineseSimplified
        );
        
        //顽石傀儡
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Surprised? My overkill damage can reach your hand now. Be careful with your first card.",
            translation: "很意外吗？我的溢出伤害现在也对你有效了，小心你的第一张手牌",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犾蜥蜴
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Arloph Sterling, the Dark Arbiter Beast, also known as the Tailsaur Fiend.",
            translation: "阿尔洛浦·斯特林，暗黑的仲裁之兽，又称之为尾蜥恶犾",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犾蜥蜴
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Given the chance, they will heal.",
            translation: "只要有机会，它终会痊愈",
            originalLanguage: Language.ChineseSimplified
        );
        
        //草寄
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Its hard shell blocks attacks, and its claws can pin enemies.",
            translation: "它的壳无坚不摧，它的钳无物不碎",
            originalLanguage: Language.ChineseSimplified
        );
        
        //草寄
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It will keep holding on until the eve of victory.",
            translation: "它会一直坚持，直到胜利的朝夕",
            originalLanguage: Language.ChineseSimplified
        );
        
        //章鱼
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "I love you. Beneath the waves, I hide a kiss and a heart.",
            translation: "我爱你，在水下，我藏着一个吻和一颗心",
            originalLanguage: Language.ChineseSimplified
        );
        
        //鹦鹉
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "A parrot that loves to mimic—is it a bit too noisy?",
            translation: "一个爱模仿的鹦鹉，但似乎有点太吵了？",
            originalLanguage: Language.ChineseSimplified
        );
        
        //鹦鹉
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "A parrot that loves to mimic—is it a bit too noisy?",
            translation: "一个爱模仿的鹦鹉，但似乎有点太吵了？",
            originalLanguage: Language.ChineseSimplified
        );
        
        //长颈鹿
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "A tall giraffe... it seems to be craving bones?",
            translation: "一只高大的长颈鹿，它似乎正在渴望骨头？",
            originalLanguage: Language.ChineseSimplified
        );
        
        //寄居蟹
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "This hermit crab is looking for its shell.",
            translation: "这只寄居蟹正在寻找自己的壳",
            originalLanguage: Language.ChineseSimplified
        );
        
        //忌印师
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Though never trained by a master, his innate magic compels him to draw wonders.",
            translation: "他并非大师门下，但他的魔法天赋依然驱使他画出了不可思议的东西",
            originalLanguage: Language.ChineseSimplified
        );
        
        //痴语之名
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Viska's mind is filled with mad whispers, and they grow worse as its flesh grows.",
            translation: "维斯卡的脑子里全是痴语，这会伴随它血肉的生长愈演愈烈",
            originalLanguage: Language.ChineseSimplified
        );
        
        //猎豹2
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "The cheetah is swift as lightning—a hundred meters in a flash.",
            translation: "猎豹的速度风驰电掣，百米犹如一瞬",
            originalLanguage: Language.ChineseSimplified
        );
        
        //恶犾鸟
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It's different from other birds—you'd better watch out for those legs of its.",
            translation: "它其他的鸟不同，你可得小心它的那双粗壮的大腿了",
            originalLanguage: Language.ChineseSimplified
        );
        
        //复制灾民
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Don't touch it... The stimulation of blood will only make it grow larger and larger.",
            translation: "别碰它...鲜血的刺激会让它越长越大",
            originalLanguage: Language.ChineseSimplified
        );
        
        //复制灾民
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Sometimes, even without blood...",
            translation: "有时候，哪怕无需鲜血的滋养...",
            originalLanguage: Language.ChineseSimplified
        );
        
        //黑编织者
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "It seems to be in a constant state of rage, eager to tear its enemies apart...",
            translation: "它似乎无时无刻处于愤怒状态，渴望将敌人撕碎...",
            originalLanguage: Language.ChineseSimplified
        );
        
        //机会卡牌
        SimplifiedChineseLanguagePackPlugin.Translate(
            pluginPrefix: "GALROVIA",
            rawText: "Opportunity seldom exists without its toll.",
            translation: "机会总与代价常相伴",
            originalLanguage: Language.ChineseSimplified
        );
    }
}

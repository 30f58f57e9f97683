/*
 * Supplies Simplified Chinese text for the mod's card names by making one Translate call per name.
 * Translate comes from the language pack plugin through the static using below. All the calls sit
 * in Init, so nothing is registered until Init is called, and the class keeps no state of its own
 * between calls. Two of the entries are patterns with a {0} slot rather than fixed names.
 */
using DiskCardGame;
using static SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin;

namespace EvleTia;

/// <summary>
/// Registers Simplified Chinese names for this mod's cards. Every call passes the same first
/// argument, "GALROVIA", and the second argument is null throughout, so each entry is keyed only by
/// the English text given in the third argument.
/// </summary>
public static class CardTranslations
{
    /// <summary>
    /// Runs one registration per card name in a fixed sequence and returns nothing. No English
    /// string appears twice in this method. Calling it a second time repeats the same calls with
    /// the same arguments.
    /// </summary>
    public static void Init()
    {
            // Each call pairs the English text in the third argument with the Chinese text in the
            // fourth. The last argument selects Simplified Chinese and is the same on every line,
            // so adding a card means copying this shape and changing only those two strings.
            Translate("GALROVIA", null, "Ring Dragon","环形龙", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Wasp","杀人蜂", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Bee Worker","工蜂", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Bee Queen","蜂后", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Broken Bird","碎骨鸟", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Quetzalcoatlus","风神翼龙", Language.ChineseSimplified);
            // Warg and Wolf With Warg are separate entries. The longer name is its own key, and
            // its translation 狼与狈 is written out in full rather than built from the Warg entry.
            Translate("GALROVIA", null, "Warg","狈", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Wolf With Warg","狼与狈", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Dart Frog","箭毒蛙", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Hungry Wolf","饿狼", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Infero Dog","地狱犬", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Antelope","羚羊", Language.ChineseSimplified);
            Translate("GALROVIA", null, "World Snake","世界蛇", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Lynx","猞猁", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Cat Of Ulthar","乌撒之猫", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Whorltooth Worm","旋齿蠕虫", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Nepenthes","猪笼草", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Stranglevien","绞藤", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Broken Pelt","残破皮毛", Language.ChineseSimplified);
            // A pattern entry: {0} is kept unchanged in both strings, so a value placed into the
            // English form has a matching slot in the Chinese form, here after the prefix 残破. The
            // fixed Broken Pelt entry above stands beside this pattern, so that name has a direct
            // translation of its own.
            Translate("GALROVIA", null, "Broken {0}","残破{0}", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Spirit Bear","灵熊", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Bonepod Bloom","繁花骨荚", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Consumable Squirrel","背包松鼠", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Holy Pelt","神圣皮毛", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Bonegull","拾骨雀", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Hollowgaze","林瞳鸦", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Files","苍蝇", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Carrion Fly","食腐蝇", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Broken Flesh","残破血肉", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Aberration Flesh","畸形血肉", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Geargrass","锯齿草", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Gulper eel","吞噬鳗", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Stitched Spores","缝合孢子", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Stag Beetle","锹甲", Language.ChineseSimplified);
            // These three names are rendered by sound rather than by meaning, and the English
            // spellings are passed exactly as written.
            Translate("GALROVIA", null, "Nidhogg","尼德霍格", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Ratatoslk","拉塔托斯克", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Vedrfolnir","韦德弗尔尼尔", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Mantis shrimp","螳螂虾", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Shaman Totem","萨满图腾", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Blood Fox","血魇狐", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Baron Slug","蛞蝓男爵", Language.ChineseSimplified);
            // Puppet and the four Puppeteer variants are distinct keys. Each variant gets its own
            // four-character Chinese name instead of a shared prefix plus a mood word.
            Translate("GALROVIA", null, "Puppet","人偶", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Puppeteer Happy","愚笑假偶", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Puppeteer Sad","悲祷瓷人", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Puppeteer Rage","怒咆狂铸", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Puppeteer Fear","忧惧纸影", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Jester","弄臣", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Bell Toes","铃铛脚趾", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Carnival Master","狂欢剧主", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Swift","雨燕", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Lion","雄狮", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Black Panther","黑豹", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Triceratops","三角龙", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Ink Adder","墨纹黑蛇", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Hunter Dove","猎鸠", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Mosquito Duke","骨蚊公爵", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Crocodile","鳄鱼", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Hallucination Moth","催幻绒蛾", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Devourer World","吞世魔", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Slime","史莱姆", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Bone Cicada","骨翅蝉", Language.ChineseSimplified);
            // A second pattern entry, shaped like Broken {0}: the {0} slot follows the prefix 纯洁
            // in the Chinese text. Pure Pelt further down keeps a fixed entry as well.
            Translate("GALROVIA", null, "Pure {0}","纯洁{0}", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Honey Badger","蜜獾", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Hyena","鬣狗", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Tailsaur Fiend","尾蜥恶犾", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Snail","蛞蝓", Language.ChineseSimplified);
            // A fixed entry that gives Pure Pelt a direct translation alongside the Pure {0}
            // pattern.
            Translate("GALROVIA", null, "Pure Pelt","纯洁毛皮", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Lobster","龙虾", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Crab","螃蟹", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Siren","塞壬", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Armored catfish","非洲骨鲶", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Parrot","鹦鹉", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Giraffe","长颈鹿", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Hermit Crab","寄居蟹", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Marvelous bear","神奇的熊", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Puppet Tail","断线的尾巴", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Aborted Idol","畸胎圣像", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Blood Bolete","吸血牛肝菌", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Cheetah","猎豹", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Ostrich","鸵鸟", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Rageclaw Crabspider","怒爪蟹蛛", Language.ChineseSimplified);
            Translate("GALROVIA", null, "Kampert","坎珀特", Language.ChineseSimplified);
            // This is the last entry; new card names go after it in the same form, one call per
            // name.
            Translate("GALROVIA", null, "Mercenary Squirrel","松鼠雇佣兵", Language.ChineseSimplified);
        
    }
}

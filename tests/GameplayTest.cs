// Gameplay on the main screen and the rules they rest on: attributes and level-ups, stage progress,
// skills and their formulas, and the error paths. Every action goes through the real buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DORVONIX;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The traces below rest on the starting values these tests assert: 8000 coins, 110 troops and 2
/// strategy as totals at level 1, attack 22 and defence 10.
/// </summary>
public class GameplayTest : GameTest
{
    /// <summary>
    /// M is the main screen, Enemy the enemy panel under it, and Box the dialog that the boost
    /// switch opens.
    /// </summary>
    const string M = "Canvas/MainUI/", Enemy = M + "difang_object/", Box = "Canvas/MsGBox/";

    /// <summary>The battle log lines now on screen, colour tags left out.</summary>
    static List<string> Log() => Host.Show(M + "textControl/lines").Select(l => Regex.Replace(l.Substring(l.IndexOf(": ") + 2), "<[^>]+>", "")).ToList();
    static string Last() => Log().Last();
    /// <summary>
    /// Reseeds Unity's generator so the next draw, such as what an explore finds, is the same on
    /// every run; each seed used below is picked for the outcome noted beside it.
    /// </summary>
    static void Seed(int n) => UnityEngine.Random.InitState(n);
    /// <summary>
    /// Find has to find the button, or GetComponent is called on null.
    /// </summary>
    static bool Enabled(string button) => Find(M + button).GetComponent<Button>().interactable;
    /// <summary>Explores with a seed that fixes the outcome, then lets the panel refresh (the enemy panel shows from then on).</summary>
    static void Explore(int seed)
    {
        Seed(seed);
        Click(M + "tansuo_btn");
        // Texts that were set straight on core, or that a click changed, are read only after a
        // wait of half a second or more, which lets the panel redraw.
        Wait(0.5f);
    }

    /// <summary>Starts the game at a stage reached before.</summary>
    static void StartAt(int stage)
    {
        StartGame();
        // maxguanka is set as well, since the stage buttons keep guanka between 0 and maxguanka.
        core.maxguanka = stage;
        core.guanka = stage;
    }

    [Fact]
    public void Status_panel_shows_attributes_stage_coins_boost_skills_and_the_enemy_only_in_battle()
    {
        StartAt(1);
        core.zhili_level = 3;
        core.zhili = 500;
        core.tonglu_level = 2;
        core.bingli = 50;
        core.guankaTimes = 5;
        core.coin = 1234;
        core.qianneng = 7;
        core.autoGuaji.doubleSpeed_time = 3600;
        core.addSkill(1);
        core.setCurentSkillByPostion(1);
        // The fields were set directly on core, so the texts show them only after this wait.
        Wait(0.6f);
        // 1211 is the 智力 exp needed at level 3, as 800 is the 武力 need at level 1 in the next line.
        Assert.Equal(new[] { "智力 3", "500", "1211" }, new[] { Text(M + "zhili_display_txt"), Text(M + "zhili_txt"), Text(M + "zhili_total_txt") });
        Assert.Equal(new[] { "统率 2", "武力 1", "800" }, new[] { Text(M + "tonglu_display_txt"), Text(M + "wuli_display_txt"), Text(M + "wuli_total_txt") });
        // At 统率 level 2 the troop total is 120, up from 110. The strategy total of 6 is two per 智力
        // level, the same rate that makes the 兵符's +20 at level 1 read 22.
        Assert.Equal(new[] { "50", "120", "6", "22", "10" }, new[] { Text(M + "bingli_txt"), Text(M + "bingli_total_txt"), Text(M + "moulue_total_txt"), Text(M + "attack_total_txt"), Text(M + "defend_total_txt") });
        // guanka counts from 0, so index 1 shows the second stage; 50 is the number of explores
        // that stage needs.
        Assert.Equal(new[] { "当前关卡：黄巾之乱2", "5", "50" }, new[] { Text(M + "guanka_txt"), Text(M + "guankaTime_txt"), Text(M + "guankaTime_total_txt") });
        // 3600 seconds of boost read as 01:00:00.
        Assert.Equal(new[] { "钱币：1234", "潜能：7", "剩余时间：01:00:00" }, new[] { Text(M + "coin_txt"), Text(M + "qianneng_txt"), Text(M + "dpTime_txt") });
        // Slot 1 holds skill 1 at cost 1; slot 2 has no skill and shows 空.
        Assert.Equal(new[] { "火计", "消耗谋略：1", "空" }, new[] { Text(M + "skll_1_name_txt"), Text(M + "skll_1_cost_txt"), Text(M + "skll_2_name_txt") });
        Assert.False(Shown(M + "difang_object"));

        Explore(1); // 山贼军 (stage 2 holds enemies 2 and 3), found first
        Assert.True(Shown(M + "difang_object"));
        // At the start of the battle the enemy's troops and troop total are both 200.
        Assert.Equal(new[] { "山贼军", "200", "200", "20", "5" }, new[] { Text(Enemy + "difang_name_txt"), Text(Enemy + "difang_bingli_txt"),
            Text(Enemy + "difang_bingli_total_txt"), Text(Enemy + "difang_attack_txt"), Text(Enemy + "difang_defend_txt") });
        // Exploring is locked while a battle is on.
        Assert.False(Enabled("tansuo_btn"));
    }

    [Fact]
    public void Explore_finds_nothing_bonus_coins_or_a_battle_and_counts()
    {
        StartAt(2);
        core.zhili_level = 3;
        Seed(0); // nothing found
        Click(M + "tansuo_btn");
        Assert.Equal("你率领着部队在附近探索着, 没发现什么有价值的事", Last());
        Seed(8); // bonus coins: 智力 level 3 x stage index 2
        Click(M + "tansuo_btn");
        Assert.Equal("你在战场附近捡漏，获得额外钱币+6", Last());
        // 8000 starting coins + 6.
        Assert.Equal(8006, core.coin);
        Explore(1); // battle with 黄巾贼军, found first
        Assert.Equal("你发现了黄巾贼军，准备开始战斗！！", Last());
        // Three explores, yet the count reads 2: the one that found a battle counts only when that
        // battle is won (1 after the win below, 0 after fleeing).
        Assert.Equal("2", Text(M + "guankaTime_txt"));
        Assert.True(Shown(M + "difang_object"));
    }

    [Fact]
    public void Blows_go_both_ways_a_second_apart_give_exp_and_a_win_drops_and_counts_kills()
    {
        StartAt(2);
        Explore(1); // 黄巾贼军 (300 troops, attack 25, defence 5), found first
        Click(Enemy + "attack_btn");
        // 17 = attack 22 − defence 5; 武力 gains half of it as exp, rounded down, which is 8.
        Assert.Equal("你对黄巾贼军造成17点伤害", Last());
        Assert.Equal(1 + 8, core.wuli);
        Click(Enemy + "attack_btn"); // the enemy's turn: refused
        // The refused click dealt nothing: 300 − 17.
        Assert.Equal(283, core.difang.bingli);
        Wait(1);
        // 15 = the enemy's attack 25 − defence 10. 统率 gains the hurt taken as exp, and the troops
        // fall from 110 to 95.
        Assert.Equal("你受到来自黄巾贼军的15点伤害.", Last());
        Assert.Equal((95, 1 + 15), (core.bingli, core.tonglu));

        core.attack = 400;
        Seed(146); // the win drops 损坏的刀 (index 24), not upgraded
        // With attack 400 one blow ends the battle, and the damage logged is capped at the 283
        // troops left.
        Click(Enemy + "attack_btn");
        Wait(1.1f);
        Assert.Equal(new[] { "你对黄巾贼军造成283点伤害", "你打败了黄巾贼军", "获得：损坏的刀" }, Log().Skip(Log().Count - 3));
        Assert.Equal(1, core.numBagOf(24));
        // The explore that found this battle is counted now that it is won.
        Assert.Equal(1, core.guankaTimes);
        Assert.NotEmpty(core.missions);
        // Each mission counts the one kill.
        Assert.All(core.missions, m => Assert.Equal(1, m.num));
        Wait(0.5f);
        // The enemy panel closes half a second after the win.
        Assert.False(Shown(M + "difang_object"));
    }

    [Fact]
    public void Flee_ends_the_battle_but_not_during_the_enemy_blow()
    {
        StartGame();
        Explore(1); // 暴民军, found first
        Click(Enemy + "attack_btn");
        Click(Enemy + "taopao_btn");
        // The flee was refused while the enemy's blow was due, so the enemy is still there.
        Assert.Equal(1, core.difang.dfIndex);
        Wait(1);
        Click(Enemy + "taopao_btn");
        Assert.Equal("你逃脱了暴民军的战斗", Last());
        Wait(0.5f);
        Assert.False(Shown(M + "difang_object"));
        Assert.True(Enabled("tansuo_btn"));
        // Fleeing does not count the explore.
        Assert.Equal(0, core.guankaTimes);
    }

    [Fact]
    public void Rest_restores_a_tenth_at_least_one_up_to_the_totals()
    {
        StartGame();
        core.bingli = 50;
        core.moulu = 0;
        Click(M + "xiuxi_btn");
        // A tenth of the 110 troop total is 11. A tenth of the strategy total of 2 is below one,
        // so the minimum of one applies.
        Assert.Equal("你回复了11兵力，1谋略!", Last());
        core.bingli = 105;
        Click(M + "xiuxi_btn");
        // 105 + 11 would pass 110, so only 5 are restored.
        Assert.Equal("你回复了5兵力，1谋略!", Last());
        Wait(0.6f);
        Assert.Equal(new[] { "110", "2" }, new[] { Text(M + "bingli_txt"), Text(M + "moulue_txt") });
        int lines = Log().Count;
        Click(M + "xiuxi_btn");
        // Troops are at 110 and strategy at its total of 2, so the third rest logs nothing.
        Assert.Equal(lines, Log().Count);
    }

    [Fact]
    public void Stage_buttons_move_within_the_stages_reached()
    {
        StartGame();
        core.maxguanka = 2;
        Click(M + "downguanka_btn");
        Click(M + "downguanka_btn");
        Click(M + "downguanka_btn");
        // Down moves to later stages and stops at maxguanka 2 after three clicks.
        Assert.Equal(2, core.guanka);
        core.guankaTimes = 7;
        Click(M + "upguanka_btn");
        Wait(0.6f);
        // Up goes back to index 1, shown as the second stage, and the explore count of 7 is reset.
        Assert.Equal(new[] { "当前关卡：黄巾之乱2", "0", "50" }, new[] { Text(M + "guanka_txt"), Text(M + "guankaTime_txt"), Text(M + "guankaTime_total_txt") });
    }

    [Fact]
    public void Auto_play_explores_fights_and_rests_by_itself_with_manual_buttons_locked()
    {
        StartGame();
        string[] manual = { "tansuo_btn", "xiuxi_btn", "upguanka_btn", "downguanka_btn", "difang_object/attack_btn", "difang_object/taopao_btn" };
        Wait(1); // the first clock tick after the start deals the shop and missions, which draws random numbers
        Seed(0); // the first explore finds nothing, so the check below is made out of battle
        Click(M + "autoGuaji_btn");
        Assert.True(core.autoGuaji.isauto);
        Wait(0.6f);
        // The manual buttons found enabled while auto play runs out of battle.
        var unlocked = manual.Where(Enabled).ToList();
        Wait(60);
        // A minute of auto play counted explores and gained 武力 and 统率 exp.
        Assert.True(core.guankaTimes > 1 && core.wuli > 1 && core.tonglu > 1);
        Click(M + "autoGuaji_btn");
        Assert.False(core.autoGuaji.isauto);
        Wait(30); // a rest or blow already under way finishes; nothing new starts
        var before = (core.guankaTimes, core.wuli, core.tonglu, core.bingli);
        Wait(10);
        Assert.Equal(before, (core.guankaTimes, core.wuli, core.tonglu, core.bingli));
        // Once auto play is off, the attack button is usable again.
        Assert.True(Enabled("difang_object/attack_btn"));
        Assert.Empty(unlocked); // manual buttons stay locked while auto play is on
    }

    [Fact]
    public void Boost_spends_ten_fruits_for_an_hour_of_speed_0_4_counted_down_each_tick()
    {
        StartGame();
        Wait(1); // the clock has ticked: the switch shows its resting state
        core.addBag(2, 12);
        Click(M + "autoGuaji_btn");
        Click(M + "doubleSpeed_btn");
        Assert.True(Shown("Canvas/MsGBox"), "one click on the boost switch should offer the purchase");
        // 12 is the number of 智力之果 held, and 10 of them are asked.
        Assert.Equal("加速消耗：智力之果X10/12\n（每次获得加速1小时）", Text(Box + "content_txt"));
        Assert.Equal("加速", Text(Box + "ok_btn"));
        Click(Box + "ok_btn");
        // 12 − 10 fruits left, and one hour of boost.
        Assert.Equal(2, core.numBagOf(2));
        Assert.Equal(3600, core.autoGuaji.doubleSpeed_time);
        Assert.Contains("获得双倍时间：1小时", Messages());
        Assert.False(Shown("Canvas/MsGBox"));
        Wait(1.5f);
        Click(M + "doubleSpeed_btn");
        // With boost time held, the same switch now turns the boost on instead of offering a
        // purchase.
        Assert.Equal(0.4f, core.autoGuaji.speed);
        Wait(3);
        // Wait(3) took about three seconds off the 3600, with one second of slack either way.
        Assert.InRange(core.autoGuaji.doubleSpeed_time, 3596, 3598);
        Assert.Equal(0.4f, core.autoGuaji.speed);
        Click(M + "doubleSpeed_btn");
        Assert.Equal(1f, core.autoGuaji.speed);
        Wait(2);
        // Switched off, the speed stays 1 while the clock ticks.
        Assert.Equal(1f, core.autoGuaji.speed);
    }

    [Fact]
    public void Skills_cost_strategy_give_exp_and_hit_and_the_拒马_passive_strikes_back_at_cavalry()
    {
        StartAt(2);
        core.addSkill(1);
        core.addSkill(3);
        core.setCurentSkillByPostion(1);
        Explore(58); // 强盗军 (cavalry, 150 troops, attack 10), found first
        Click(M + "skll_1_btn");
        // 11 = 120% of 智力 level 1 + 10 = 11.2, rounded down.
        Assert.Equal("技能火计：你对强盗军造成11点伤害", Last());
        // One strategy spent, and the enemy's troops fall from 150 to 139.
        Assert.Equal((1, 139), (core.moulu, core.difang.bingli));
        Wait(0.5f);
        // Each cast gives the skill one exp.
        Assert.Equal("1", Text(M + "skll_1_exp_txt"));
        Click(Enemy + "attack_btn");
        Wait(1);
        // The enemy's attack of 10 against defence 10 leaves 0, so the hurt shown is the minimum
        // of 1. 拒马 was added but never put in a slot, yet it strikes back.
        Assert.Equal(new[] { "你受到来自强盗军的1点伤害.", "技能拒马：你对强盗军造成10点伤害" }, Log().Skip(Log().Count - 2));
        Assert.Equal(150 - 11 - 17 - 10, core.difang.bingli);
    }

    [Fact]
    public void Attributes_level_up_against_sheet0_and_the_totals_follow_levels_and_equipment()
    {
        StartGame();
        core.wuli = 795;
        core.tonglu = 799;
        Explore(1); // 暴民军, found first
        Click(Enemy + "attack_btn"); // 17 hurt: 武力 exp +8 reaches 800
        // 795 + 8 = 803, which crosses the need of 800 and leaves 3.
        Assert.Equal((2, 3), (core.wuli_level, core.wuli));
        // Attack rises from 22 to 24 at 武力 level 2.
        Assert.Equal(24, core.attack);
        Wait(1); // 1 hurt taken: 统率 exp reaches 800
        Assert.Equal((2, 0), (core.tonglu_level, core.tonglu));
        // The level-up fills the troops to the new total of 120; the 1 hurt taken would otherwise
        // have left 109 of 110.
        Assert.Equal(120, core.bingli);
        var fu = core.addBag(20); // 兵符: troops +300, strategy +20
        // An item is equipped by putting its bag entry's id in the matching slot field.
        core.bingfuId = fu.id;
        var yi = core.addBag(14); // 布衣: defence +6
        core.yifuId = yi.id;
        Wait(0.6f);
        // 1031 is the 武力 need at level 2. 420 = 120 + 300 from the 兵符, 22 = 2 + 20, and 16 = 10 +
        // 6 from the 布衣.
        Assert.Equal(new[] { "武力 2", "3", "1031", "统率 2", "420", "22", "24", "16" }, new[] { Text(M + "wuli_display_txt"), Text(M + "wuli_txt"),
            Text(M + "wuli_total_txt"), Text(M + "tonglu_display_txt"), Text(M + "bingli_total_txt"), Text(M + "moulue_total_txt"),
            Text(M + "attack_total_txt"), Text(M + "defend_total_txt") });
    }

    [Fact]
    public void Stage_advances_at_the_sheet3_need_and_stays_within_0_maxguanka_and_the_table()
    {
        StartGame();
        core.guankaTimes = 19;
        Seed(0); // nothing found: the 20th explore of 黄巾之乱1
        Click(M + "tansuo_btn");
        // Stage 0 needs 20 explores: both the stage and the stage reached move to 1, and the count
        // restarts.
        Assert.Equal((1, 1, 0), (core.guanka, core.maxguanka, core.guankaTimes));
        Click(M + "upguanka_btn");
        Click(M + "upguanka_btn");
        // Up stops at index 0.
        Assert.Equal(0, core.guanka);

        core.maxguanka = 30;
        core.guanka = 19;
        core.guankaTimes = 76999;
        Seed(0);
        Click(M + "tansuo_btn");
        // Index 19 is the last stage the table holds. Meeting its need restarts the count but does
        // not advance, although maxguanka is 30.
        Assert.Equal((19, 0), (core.guanka, core.guankaTimes));
        Click(M + "downguanka_btn");
        Wait(0.6f);
        // Down also stops at 19, below maxguanka.
        Assert.Equal(19, core.guanka);
        Assert.Equal("当前关卡：董卓讨伐战10", Text(M + "guanka_txt"));
    }

    [Fact]
    public void Skill_levels_up_with_exp_and_火计_半月斩_hit_by_their_percent_of_the_level()
    {
        StartAt(2);
        core.zhili_level = 5;
        core.wuli_level = 10;
        core.moulu = 10;
        core.addSkill(1);
        core.addSkill(5);
        core.setCurentSkillByPostion(1);
        core.setCurentSkillByPostion(5);
        Explore(1); // 黄巾贼军 (300 troops), found first
        Click(M + "skll_1_btn");
        string huoji = Last();
        // With 799 exp, the next cast's one exp reaches the 800 needed.
        core.skills[0].exp = 799;
        Click(M + "skll_1_btn"); // cost 1, exp 800: level 2
        Click(M + "skll_2_btn");
        string banyue = Last();
        Assert.Equal((2, 0), (core.skills[0].level, core.skills[0].exp));
        // Three casts at cost 1 each: the second one paid the level-1 cost before it levelled the
        // skill up.
        Assert.Equal(10 - 1 - 1 - 1, core.moulu);
        Wait(0.5f);
        // At level 2 火计 costs 2 and needs 1031 exp for the next level.
        Assert.Equal(new[] { "消耗谋略：2", "1031" }, new[] { Text(M + "skll_1_cost_txt"), Text(M + "skll_1_exp_total_txt") });
        Assert.Equal("技能火计：你对黄巾贼军造成16点伤害", huoji);     // 120% of 智力 5 + 10
        Assert.Equal("技能半月斩：你对黄巾贼军造成18点伤害", banyue); // 80% of 武力 10 + 10
    }

    [Fact]
    public void 疗伤_heals_by_智力_level_out_of_battle_and_not_at_full_troops()
    {
        StartGame();
        core.zhili_level = 5;
        core.moulu = 10;
        core.bingli = 50;
        core.addSkill(2);
        core.setCurentSkillByPostion(2);
        Click(M + "skll_1_btn");
        Assert.Equal("技能疗伤：你回复了15兵力", Last());
        // 50 + 15 troops, and one strategy spent, outside any battle.
        Assert.Equal((65, 9), (core.bingli, core.moulu));
        core.bingli = core.binglitotal;
        Click(M + "skll_1_btn");
        // At full troops the cast is refused, and no strategy is spent.
        Assert.Equal(9, core.moulu);
    }

    [Fact]
    public void 鼓舞_skill_6_heals_after_a_won_and_a_lost_battle_and_半月斩_does_not()
    {
        StartGame();
        core.tonglu_level = 3;
        core.addSkill(5);
        // Neither skill is put in a slot; each acts by being learned.
        core.addSkill(6);
        core.bingli = 50;
        core.attack = 200;
        Explore(1); // 暴民军, found first
        // Attack 200 ends the battle in one blow, so no hurt is taken before 鼓舞 heals from 50 to
        // 63.
        Click(Enemy + "attack_btn");
        Wait(1.1f);
        Assert.Contains("你打败了暴民军", Log());
        // Only one line shows healing, so 半月斩 heals nothing.
        Assert.Equal(new[] { "技能鼓舞：回复13点兵力" }, Log().Where(l => l.Contains("回复")));
        Assert.Equal(63, core.bingli);

        core.attack = 22;
        // With one troop left, the enemy's blow of 1 loses the battle; 鼓舞 then heals from 0 to 13.
        core.bingli = 1;
        Explore(1);
        Click(Enemy + "attack_btn");
        Wait(2.1f); // the enemy's blow, then the defeat a second later
        Assert.Equal(new[] { "你被暴民军打败了", "技能鼓舞：回复13点兵力" }, Log().Skip(Log().Count - 2));
        Assert.Equal(13, core.bingli);
    }

    [Fact]
    public void 妖术_makes_the_enemy_skip_three_turns_while_the_player_attacks_again()
    {
        StartGame();
        core.addSkill(4);
        core.setCurentSkillByPostion(4);
        Explore(1); // 暴民军, found first
        Click(M + "skll_1_btn");
        // 20 damage takes 暴民军 from 100 troops to 80.
        Assert.Equal("技能妖术：你对暴民军造成20点伤害，并且敌方无法行动3回合", Last());
        for (int turn = 1; turn <= 3; turn++)
        {
            Click(Enemy + "attack_btn");
            // Each ordinary blow deals 17: 63, 46 and 29 after turns 1 to 3.
            Assert.Equal(80 - 17 * turn, core.difang.bingli);
            Wait(1);
            Assert.Equal("暴民军受到妖术影响无法行动", Last());
            // The skipped turns leave the troops at their full 110.
            Assert.Equal(110, core.bingli);
        }
        Click(Enemy + "attack_btn");
        Wait(1);
        // On the fourth turn the enemy strikes again.
        Assert.Equal("你受到来自暴民军的1点伤害.", Last());
    }

    [Fact]
    public void Errors_no_troops_no_strategy_full_bag_offline_and_too_few_fruits()
    {
        StartAt(2);
        core.bingli = 0;
        Click(M + "tansuo_btn");
        Assert.Equal("兵力不足，请休整", Last());
        // The refused explore is not counted.
        Assert.Equal(0, core.guankaTimes);

        core.bingli = 110;
        core.moulu = 0;
        core.addSkill(1);
        core.setCurentSkillByPostion(1);
        Click(M + "skll_1_btn");
        Assert.Contains("谋略不足", Messages());

        core.addBag(1, 9);
        // The bag limit is set to the number of entries now held, so the bag is full.
        core.bagMax = core.bags.Count;
        core.attack = 400;
        Explore(1); // 黄巾贼军, found first
        Seed(146); // the win would drop an item
        Click(Enemy + "attack_btn");
        Wait(1.1f);
        Assert.Contains("背包已满", Messages());
        // The dropped item is not added.
        Assert.DoesNotContain(core.bags, b => b.index == 24);

        Click(M + "autoGuaji_btn");
        string online = NetWorkTime.timeUrl;
        // Points the clock at a loopback port the test expects to refuse, so the next fetch fails
        // and the boost switch reports no network.
        NetWorkTime.timeUrl = "127.0.0.1:1/time.txt";
        Wait(2);
        Click(M + "doubleSpeed_btn");
        Assert.Contains("网络不通", Messages());
        Assert.False(Shown("Canvas/MsGBox"));

        NetWorkTime.timeUrl = online;
        Wait(2);
        Click(M + "doubleSpeed_btn"); // 9 fruits are not enough
        // Fruit index 1 is not the kind the first purchase used. With 9 fruits, fewer than the 10
        // asked, the dialog explains the cost instead of offering the purchase.
        Assert.Equal("加速消耗：需要武力、智力或统率之果X10\n                （每次获得加速1小时）", Regex.Replace(Text(Box + "content_txt"), "<[^>]+>", ""));
        Click(Box + "ok_btn");
        Assert.False(Shown("Canvas/MsGBox"));
        // Confirming with too few fruits closes the dialog and spends nothing.
        Assert.Equal(9, core.numBagOf(1));
    }
}

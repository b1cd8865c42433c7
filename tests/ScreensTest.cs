/*
 * Plays the full game through its screens and checks the rules behind them: using, selling and
 * equipping bag items, equipping and upgrading skills, unlocking the shop and buying from it,
 * claiming missions, rewarded ads, the language toggle and the switching of screens. Each test
 * starts the game with Play, changes the player state directly through core, then clicks buttons
 * by their Canvas paths and reads the shown texts back. Restart runs the game again in the same
 * process, so the tests can check what survives into a new session. Server time is moved with
 * ServerTime or by replacing the web server's clock to drive the daily and hourly refreshes.
 * Random is seeded wherever a test needs a fixed drop, quality or fight.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Bag, skills, shop, missions, ad reward, language and screen switching and the rules they rest on.</summary>
public class ScreensTest : GameTest
{
    /// <summary>
    /// The row paths point at the cloned cells of each scroll list. Row adds an index in brackets
    /// to pick one cell and then a child name within it.
    /// </summary>
    const string BagRow = "Canvas/bag/scrollPlane/content/BaiItem(Clone)", SkillRow = "Canvas/skill/scrollPlane/content/SkillItem(Clone)",
        ShopRow = "Canvas/shop/scrollPlane/content/ShopItem(Clone)", MissionRow = "Canvas/mission/scrollPlane/content/MissionItem(Clone)",
        Ad = "Canvas/MainUI/AdsManang/play_btn", Lang = "Canvas/system/OnLanuage", Box = "Canvas/MsGBox";

    /// <summary>Starts the game and lets the first server tick fill the shop and the missions.</summary>
    static void Play() { StartGame(); Wait(1); }
    /// <summary>
    /// Resets the engine and clears the KBEngine event registrations before starting again.
    /// Whatever the test then finds must have been kept by the game itself, for example in
    /// PlayerPrefs.
    /// </summary>
    static void Restart() { Engine.Reset(); KBEngine.Event.clear(); Play(); }
    static void Show(string screen) => Click("Canvas/MainBtns/" + screen + "_btn");
    static string Row(string list, int i, string child) => Text(list + "[" + i + "]/" + child);
    static bool Enabled(string path) => Find(path).GetComponent<Button>().interactable;
    static float X(string path) => Find(path).transform.position.x;
    /// <summary>
    /// Counts every item with index 3 or lower, which this suite treats as the three fruits that
    /// the shop unlock asks for.
    /// </summary>
    static int Fruits() => core.bags.Where(b => b.index <= 3).Sum(b => b.num);

    [Fact]
    public void Bag_uses_a_fruit_learns_a_book_sells_and_equips()
    {
        Play();
        core.wuli = 750;
        core.coin = 0;
        core.addBag(1, 2);
        core.addBag(4, 2);
        core.addBag(10);
        Show("bag");
        Assert.Equal("3/20", Text("Canvas/bag/bagnum_txt"));
        Assert.Equal("武力之果", Row(BagRow, 0, "title_txt"));

        // Using one of the two fruits leaves one and adds 100 武力 experience. On top of the 750 set
        // above, the display then shows level 2 with 50 left over.
        Click(BagRow + "[0]/use_btn");
        Assert.Contains("武力经验 +100", Messages());
        Assert.Equal("1", Row(BagRow, 0, "num_txt"));
        Wait(0.5f);
        Assert.Equal("武力 2", Text("Canvas/MainUI/wuli_display_txt"));
        Assert.Equal("50", Text("Canvas/MainUI/wuli_txt"));

        Click(BagRow + "[1]/use_btn");
        Assert.Contains(Messages(), m => m.StartsWith("获得技能") && m.Contains("火计书"));
        Assert.True(core.haveSkilled(1));
        // A second use of the same book is refused with "已获得技能" and leaves the stack at 1.
        Click(BagRow + "[1]/use_btn");
        Assert.Contains("已获得技能", Messages());
        Assert.Equal("1", Row(BagRow, 1, "num_txt"));

        // Selling the last book gives 5 coins and frees its slot, so the bag count drops from 3 to
        // 2 and row 1 now holds item 10.
        Click(BagRow + "[1]/sale_btn");
        Assert.Contains("钱币 +5", Messages());
        Assert.Equal(5, core.coin);
        Assert.Equal("2/20", Text("Canvas/bag/bagnum_txt"));

        Assert.Equal("装备", Row(BagRow, 1, "use_btn"));
        // Equipping item 10 raises the total attack from 24 to 34, the stick's base attack of 10.
        // Equipped items hide their sell button.
        Click(BagRow + "[1]/use_btn");
        Wait(0.5f);
        Assert.Equal("卸下", Row(BagRow, 1, "use_btn"));
        Assert.Equal("34", Text("Canvas/MainUI/attack_total_txt"));
        Assert.False(Shown(BagRow + "[1]/sale_btn"));
        // the scroll list reuses a cell for another row: the equipped item's cell now shows the fruit
        var cell = Find(BagRow + "[1]").GetComponent<BaiItem>();
        // Sending ScrollCellIndex rebinds the cell to another row's data, as the scroll list does
        // when it reuses a cell. The fruit's sell button and use sprite come back, so a reused
        // cell does not keep the equipped item's state.
        cell.SendMessage("ScrollCellIndex", 0);
        Assert.True(Shown(BagRow + "[1]/sale_btn"));
        Assert.Same(cell.sprites[1], cell.use_btn.GetComponent<Image>().sprite);
        // Binding the cell back to row 1 and clicking unequips the stick: attack returns to 24 and
        // selling is possible again.
        cell.SendMessage("ScrollCellIndex", 1);
        Click(BagRow + "[1]/use_btn");
        Wait(0.5f);
        Assert.Equal("装备", Row(BagRow, 1, "use_btn"));
        Assert.Equal("24", Text("Canvas/MainUI/attack_total_txt"));
        Assert.True(Shown(BagRow + "[1]/sale_btn"));
    }

    [Fact]
    public void Skills_screen_equips_to_slots_and_upgrades_with_potential()
    {
        Play();
        core.addSkill(1);
        core.addSkill(2);
        core.addSkill(3);
        core.qianneng = 1;
        Show("skill");
        Assert.Equal("火计", Row(SkillRow, 0, "title_txt"));
        Assert.Equal("直接给敌方造成120%智力+10点伤害", Row(SkillRow, 0, "desc_txt"));
        Assert.Equal("潜能级别：1", Row(SkillRow, 0, "level_txt"));

        Click(SkillRow + "[0]/use_btn");
        Click(SkillRow + "[1]/use_btn");
        Assert.Equal("技能一", Row(SkillRow, 0, "use_btn"));
        Assert.Equal("技能二", Row(SkillRow, 1, "use_btn"));
        // Clicking an equipped skill unequips it and clears slot one, so the same button toggles
        // between 装备 and the slot name.
        Click(SkillRow + "[0]/use_btn");
        Assert.Equal("装备", Row(SkillRow, 0, "use_btn"));
        Assert.Null(core.curentSkill_1);

        // One point of 潜能 buys one upgrade: the level goes to 2, the description is recalculated
        // and the points drop to 0. A second click with no points changes nothing.
        Click(SkillRow + "[1]/up_btn");
        Assert.Equal("潜能级别：2", Row(SkillRow, 1, "level_txt"));
        Assert.Equal("每次治疗我方101%智力+20点兵力", Row(SkillRow, 1, "desc_txt"));
        Assert.Equal(0, core.qianneng);
        Click(SkillRow + "[1]/up_btn");
        Assert.Equal("潜能级别：2", Row(SkillRow, 1, "level_txt"));

        // the passive skill's row: no equip button, but its description and level like the others
        Assert.Equal("拒马<size=15>（被动技能）</size>", Row(SkillRow, 2, "title_txt"));
        Assert.False(Shown(SkillRow + "[2]/use_btn"));
        Assert.Equal("敌方是骑兵时，反弹敌方攻击的1%+10点伤害", Row(SkillRow, 2, "desc_txt"));
        Assert.Equal("潜能级别：1", Row(SkillRow, 2, "level_txt"));
        // Rebinding the passive row's cell to an active skill must bring its equip button back.
        Find(SkillRow + "[2]").SendMessage("ScrollCellIndex", 0); // the cell reused for an active skill
        Assert.Equal("装备", Row(SkillRow, 2, "use_btn"));
    }

    [Fact]
    public void Shop_unlocks_with_fruits_sells_items_with_quality_and_opens_slots()
    {
        Play();
        core.coin = 100000;
        Show("shop");
        // Before it is unlocked, the shop button opens the dialog, which lists the fruit cost,
        // instead of the shop. Ok with too few fruits just closes it, and both the location and
        // isShopOpen stay unchanged.
        Assert.True(Shown(Box));
        Assert.Contains("武力之果X10", Text(Box + "/content_txt"));
        Assert.Equal("确定", Text(Box + "/ok_btn"));
        Assert.Equal("位置：首页", Text("Canvas/local_txt"));
        Click(Box + "/ok_btn");
        Assert.False(core.isShopOpen);
        // With 10 of each of the three fruits the button reads 解锁. Unlocking uses up all 30, which
        // leaves the bag empty.
        for (int i = 1; i <= 3; i++) core.addBag(i, 10);
        Show("shop");
        Assert.Equal("解锁", Text(Box + "/ok_btn"));
        Click(Box + "/ok_btn");
        Assert.False(Shown(Box));
        Assert.Contains("解锁商店成功", Messages());
        Assert.Empty(core.bags);

        Show("shop");
        Assert.Equal("位置：商店", Text("Canvas/local_txt"));
        Assert.Equal(0, X("Canvas/shop"));
        string title = Row(ShopRow, 0, "title_txt"), price = Row(ShopRow, 0, "buy_btn");
        Assert.Matches("^<color=#\\w+>(普通|精良|优秀|强劲|完美)的.+（.+）</color>$", title);
        Assert.Equal("空柜位", Row(ShopRow, 4, "desc_txt"));
        Click(ShopRow + "[0]/buy_btn");
        Assert.Contains("购买成功", Messages());
        // The buy button's second line is the price, for example "…\n1200钱币". That amount is
        // parsed and must be exactly what was taken from the coins.
        Assert.Equal(100000 - int.Parse(price.Split('\n')[1].Replace("钱币", "")), core.coin);
        Show("bag");
        Assert.Equal(title, Row(BagRow, 0, "title_txt"));

        Show("shop");
        int coin = core.coin;
        // Row 4 is an empty counter. Unlocking it costs 5000 and turns its button into a buy
        // button, and the next locked counter then asks for 60000.
        Click(ShopRow + "[4]/buy_btn");
        Assert.Contains("解锁成功", Messages());
        Assert.Equal(coin - 5000, core.coin);
        Assert.Matches("^购买", Row(ShopRow, 4, "buy_btn"));
        Assert.Equal("解锁\n60000钱币", Row(ShopRow, 5, "buy_btn"));
    }

    [Fact]
    public void Missions_claim_once_or_double_after_an_ad_and_unlock_a_kept_slot()
    {
        ServerTime(1, 10);
        Play();
        core.coin = 5000;
        core.missions[0].num = 100;
        core.missions[1].num = 1000;
        Show("mission");
        // A full count is drawn in green (#39f954) and enables the claim button, while mission 2,
        // not complete, stays disabled.
        Assert.Equal("累积杀敌<color=#39f954>（100/100）</color>", Row(MissionRow, 0, "title_txt"));
        Assert.Equal("奖励：80钱币", Row(MissionRow, 0, "desc_txt"));
        Assert.True(Enabled(MissionRow + "[0]/take_btn"));
        Assert.False(Enabled(MissionRow + "[2]/take_btn"));

        // Claiming pays the 80 coins once, resets the count to 0 in red (#fa455e) and disables the
        // button again.
        Click(MissionRow + "[0]/take_btn");
        Assert.Contains("钱币+80", Messages());
        Assert.Equal(5080, core.coin);
        Assert.Equal("累积杀敌<color=#fa455e>（0/100）</color>", Row(MissionRow, 0, "title_txt"));
        Assert.False(Enabled(MissionRow + "[0]/take_btn"));

        // The double claim pays only after the ad finishes, so the coins are still 5080 at the
        // click. Half a second later they grow by 1600 to 6680, and the count restarts.
        Click(MissionRow + "[1]/take2_btn");
        Assert.Equal(5080, core.coin);
        Wait(0.5f);
        Assert.Contains("钱币+1600", Messages());
        Assert.Equal(6680, core.coin);
        Assert.Contains("（0/1000）", Row(MissionRow, 1, "title_txt"));

        Assert.Equal("？？？", Row(MissionRow, 4, "title_txt"));
        // Clicking a later locked cell opens the next locked slot, row 4, at 5000 rather than at
        // that cell's own price: 6680 − 5000 = 1680. The revealed mission is kept across Restart.
        Click(MissionRow + "[5]/buy_btn"); // a later locked cell (60000): the next slot opens at its own 5000
        Assert.Contains("解锁成功", Messages());
        Assert.Equal(1680, core.coin);
        string unlocked = Row(MissionRow, 4, "title_txt");
        Assert.NotEqual("？？？", unlocked);
        Restart();
        Show("mission");
        Assert.Equal(unlocked, Row(MissionRow, 4, "title_txt"));
    }

    [Fact]
    public void Ad_button_plays_a_rewarded_ad_before_the_fruit_and_counts_it()
    {
        Play();
        UnityEngine.Random.InitState(3); // seed 3: the ad gives 7 武力之果
        Click(Ad);
        // The click counts the ad at once in adsTimes and disables the button. The fruit arrives
        // only after the ad, and the button is enabled again.
        Assert.False(Enabled(Ad));
        Assert.Empty(core.bags);
        Assert.Equal(1, PlayerPrefs.GetInt("adsTimes"));
        Wait(0.5f);
        Assert.Contains("获得 武力之果 X 7", Messages());
        Assert.Equal(7, core.numBagOf(1));
        Assert.True(Enabled(Ad));
    }

    [Fact]
    public void Language_toggle_shows_traditional_labels_and_is_remembered()
    {
        Play();
        // Toggling stores 繁体 under the key "OnLanuagelanuage" and relabels the bottom buttons in
        // traditional characters.
        Host.Command("toggle " + Lang);
        Assert.Equal("繁体", Text(Lang));
        Assert.Equal("繁体", PlayerPrefs.GetString("OnLanuagelanuage"));
        Assert.Equal("學習", Text("Canvas/MainBtns/skill_btn"));
        Assert.Equal("任務", Text("Canvas/MainBtns/mission_btn"));
        Assert.Equal("系統", Text("Canvas/MainBtns/system_btn"));

        // After a restart the toggle itself reads off, but the label and buttons come back in the
        // stored language.
        Restart();
        Assert.False(Find(Lang).GetComponent<Toggle>().isOn);
        Assert.Equal("繁体", Text(Lang));
        Assert.Equal("學習", Text("Canvas/MainBtns/skill_btn"));
    }

    [Fact]
    public void Bottom_buttons_slide_the_chosen_screen_in_and_refill_its_list()
    {
        Play();
        Show("bag");
        Assert.Equal("位置：背包", Text("Canvas/local_txt"));
        // The chosen screen sits at x 0, and the other screens wait off to the side at x 960.
        Assert.Equal(0, X("Canvas/bag"));
        Assert.Equal(960, X("Canvas/mission"));
        // Changing a mission count does not touch the list on its own; the row still shows 0/100
        // until the mission screen is shown again and refills the list.
        core.missions[0].num = 42;
        Assert.Contains("（0/100）", Row(MissionRow, 0, "title_txt"));
        Show("mission");
        Assert.Equal(0, X("Canvas/mission"));
        Assert.Equal(960, X("Canvas/bag"));
        Assert.Contains("（42/100）", Row(MissionRow, 0, "title_txt"));
        Show("main");
        Assert.Equal("位置：首页", Text("Canvas/local_txt"));
        Assert.Equal(960, X("Canvas/mission"));
        Assert.Equal(0, X("Canvas/MainUI"));
    }

    [Fact]
    public void Bag_keeps_every_field_of_its_items_across_a_restart()
    {
        Play();
        core.addBag(1, 3);
        // A rolled horse (21) and a rolled knife (11) join the stack of 3 fruits. Row 2 is
        // equipped and row 1 shows a percentage bonus, so quality, rolled stats and equip state
        // all have to survive the restart.
        var horse = Bag.create(21);
        Bag.ramdon_pinzhi(horse, 4);
        core.addZB(horse);
        var knife = Bag.create(11);
        Bag.ramdon_pinzhi(knife, 2);
        core.addZB(knife);
        Show("bag");
        Click(BagRow + "[2]/use_btn");
        Wait(0.5f);
        Assert.Equal("卸下", Row(BagRow, 2, "use_btn"));
        Assert.Contains("%+", Row(BagRow, 1, "desc1_txt"));
        // Every line of the bag screen and the status totals are snapshotted before Restart, and
        // they must read the same afterwards.
        var bag = Host.Show("Canvas/bag");
        var status = Host.Show("Canvas/MainUI").Where(l => l.Contains("total_txt")).ToList();
        Restart();
        Show("bag");
        Assert.Equal(bag, Host.Show("Canvas/bag"));
        Assert.Equal(status, Host.Show("Canvas/MainUI").Where(l => l.Contains("total_txt")).ToList());
    }

    [Fact]
    public void Full_bag_refuses_new_kinds_from_addBag_the_shop_and_the_ad_but_stacks_still_grow()
    {
        Play();
        for (int i = 1; i <= 20; i++) core.addBag(i);
        // At 20 kinds addBag refuses a new index and returns null, but adding 4 more to item 1
        // still grows its stack to 5.
        Assert.Null(core.addBag(21));
        core.addBag(1, 4);
        Show("bag");
        Assert.Equal("20/20", Text("Canvas/bag/bagnum_txt"));
        Assert.Equal("5", Row(BagRow, 0, "num_txt"));

        core.isShopOpen = true;
        core.coin = 1000000;
        Show("shop");
        // A full bag refuses the purchase with "背包已满" and takes no coins.
        Click(ShopRow + "[0]/buy_btn");
        Assert.Contains("背包已满", Messages());
        Assert.Equal(1000000, core.coin);

        Wait(1.1f);
        int fruits = Fruits();
        // The ad is refused before it plays: the button stays enabled, no fruit is added and
        // adsTimes stays 0.
        Click(Ad);
        Assert.Contains("背包已满", Messages());
        Assert.True(Enabled(Ad));
        Wait(0.5f);
        Assert.Equal(fruits, Fruits());
        Assert.Equal(0, PlayerPrefs.GetInt("adsTimes"));
        Assert.Equal(20, core.bags.Count);
    }

    [Fact]
    public void Equipment_quality_follows_its_rolls_and_rolled_items_never_stack()
    {
        Play();
        UnityEngine.Random.InitState(2);
        var stick = Bag.create(10); // 木棍: attack 10, four stats each rolled from 1 up to 5 (exclusive)
        Bag.ramdon_pinzhi(stick, 4);
        // Taking away the base attack of 10 leaves the sum of four rolls, each from 1 to 4, so the
        // extra lies between 4 and 16.
        int extra = stick.bingli + stick.moulu + stick.attack - 10 + stick.defend;
        Assert.InRange(extra, 4, 16);
        Assert.Equal(2, Bag.pinzhiOf(stick)); // seed 2 rolls an 优秀 stick
        Assert.Equal(0, Bag.pinzhiOf(Bag.create(10)));
        core.addZB(stick);
        // Two unrolled sticks stack into one 普通 row with a count of 2, while the rolled stick
        // keeps a row of its own.
        core.addBag(10);
        core.addBag(10);
        Show("bag");
        Assert.Contains("优秀的木棍（武器）", Row(BagRow, 0, "title_txt"));
        Assert.Equal("<color=#414141>普通的木棍（武器）</color>", Row(BagRow, 1, "title_txt"));
        Assert.Equal("2", Row(BagRow, 1, "num_txt"));
    }

    [Fact]
    public void Missions_complete_on_kills_and_on_held_items_and_claiming_resets_them()
    {
        Play();
        core.missions[0].num = 99;
        Mission.reset(core.missions[3], 4); // 提交：武力之果 x5 for 1 潜能
        // With 4 of the 5 fruits the submit mission shows 4/5 in red and cannot be claimed. The
        // fight's last kill brings the kill mission from 99 to 100.
        core.addBag(1, 4);
        UnityEngine.Random.InitState(1); // seed 1: exploring meets 暴民军, beaten in seven blows
        Click("Canvas/MainUI/tansuo_btn");
        // Each blow is followed by a 1.1 s wait and then 1.5 s more at the end, so the fight can
        // play out before the mission screen is read.
        for (int blow = 0; blow < 7; blow++) { Click("Canvas/MainUI/difang_object/attack_btn"); Wait(1.1f); }
        Wait(1.5f);
        Show("mission");
        Assert.Equal("累积杀敌<color=#39f954>（100/100）</color>", Row(MissionRow, 0, "title_txt"));
        Assert.True(Enabled(MissionRow + "[0]/take_btn"));
        Assert.Equal("提交：武力之果  <color=#fa455e> 4/5</color>", Row(MissionRow, 3, "title_txt"));
        Assert.False(Enabled(MissionRow + "[3]/take_btn"));

        // The fifth fruit enables the claim, which takes all five fruits from the bag and adds 1
        // 潜能.
        core.addBag(1, 1);
        Show("mission");
        Assert.True(Enabled(MissionRow + "[3]/take_btn"));
        Click(MissionRow + "[3]/take_btn");
        Assert.Contains("潜能+1", Messages());
        Assert.Equal(1, core.qianneng);
        Assert.Equal(0, core.numBagOf(1));
        Assert.False(Enabled(MissionRow + "[3]/take_btn"));
        Click(MissionRow + "[0]/take_btn");
        Assert.Contains("（0/100）", Row(MissionRow, 0, "title_txt"));
    }

    [Fact]
    public void Missions_refresh_at_five_in_the_morning_server_time()
    {
        ServerTime(1, 10);
        Play();
        core.missions[0].num = 7;
        // Just before five the kill count of 7 is kept. Just after five the missions refresh and
        // it reads 0.
        ServerTime(2, 4, 59);
        Wait(1.5f);
        Show("mission");
        Assert.Contains("（7/100）", Row(MissionRow, 0, "title_txt"));
        ServerTime(2, 5, 1);
        Wait(1.5f);
        Assert.Contains("（0/100）", Row(MissionRow, 0, "title_txt"));
    }

    [Fact]
    public void Shop_refreshes_after_an_hour_of_server_time_and_shows_the_countdown()
    {
        Play();
        core.maxguanka = 10;
        Show("shop");
        // The countdown starts at one hour, or a few seconds under it if a tick has already
        // passed.
        Assert.Matches("^刷新时间：(01:00:00|00:59:5\\d)$", Text("Canvas/shop/refeshtime_txt"));
        var shown = core.shopBags;
        // With the clock 59 minutes ahead the shop list is the same object. At 61 minutes it has
        // been replaced with a new list.
        Host.webServer.Clock = () => DateTimeOffset.UtcNow.AddMinutes(59);
        Wait(1.5f);
        Assert.Same(shown, core.shopBags);
        Host.webServer.Clock = () => DateTimeOffset.UtcNow.AddMinutes(61);
        Wait(1.5f);
        Assert.NotSame(shown, core.shopBags);
    }

    [Fact]
    public void Language_converts_screens_and_messages_to_traditional_and_back()
    {
        Play();
        core.addBag(4, 2);
        Host.Command("toggle " + Lang);
        Show("bag");
        Assert.Equal("學習", Row(BagRow, 0, "use_btn"));
        // In traditional mode the sale message and the coin label appear in traditional characters
        // too. Toggling back restores the simplified text.
        Click(BagRow + "[0]/sale_btn");
        Assert.Contains("錢幣 +5", Messages());
        Wait(0.5f);
        Assert.StartsWith("錢幣：", Text("Canvas/MainUI/coin_txt"));

        Host.Command("toggle " + Lang);
        Assert.Equal("简体", Text(Lang));
        Assert.Equal("学习", Text("Canvas/MainBtns/skill_btn"));
        Show("bag");
        Assert.Equal("学习", Row(BagRow, 0, "use_btn"));
        Click(BagRow + "[0]/sale_btn");
        Assert.Contains("钱币 +5", Messages());
        Wait(0.5f);
        Assert.StartsWith("钱币：", Text("Canvas/MainUI/coin_txt"));
    }

    [Fact]
    public void Shop_and_mission_unlocks_refuse_short_coins()
    {
        Play();
        core.isShopOpen = true;
        core.coin = 999;
        Show("shop");
        // With 999 coins the purchase, the counter unlock and the mission unlock are each refused
        // with "钱币不足", and coins, bag and both locked slots stay unchanged.
        Click(ShopRow + "[0]/buy_btn");
        Click(ShopRow + "[4]/buy_btn");
        Assert.Equal(new[] { "钱币不足", "钱币不足" }, Messages());
        Assert.Equal("空柜位", Row(ShopRow, 4, "desc_txt"));
        Show("mission");
        Click(MissionRow + "[4]/buy_btn");
        Assert.Equal(3, Messages().Count(m => m == "钱币不足"));
        Assert.Equal("？？？", Row(MissionRow, 4, "title_txt"));
        Assert.Equal(999, core.coin);
        Assert.Empty(core.bags);
    }

    [Fact]
    public void Ads_stop_after_ten_a_day_and_start_again_the_next_day()
    {
        ServerTime(1, 10);
        Play();
        // Ten ads use up the day's allowance, so the eleventh is refused with "请明天继续观看" and gives
        // no fruit.
        for (int ad = 0; ad < 10; ad++) { Click(Ad); Wait(0.5f); }
        int fruits = Fruits();
        Click(Ad);
        Assert.Contains("请明天继续观看", Messages());
        Wait(0.5f);
        Assert.Equal(fruits, Fruits());
        // Once the server day changes, ads play again and adsTimes starts over at 1.
        ServerTime(2, 10);
        Wait(1.5f);
        Click(Ad);
        Wait(0.5f);
        Assert.True(Fruits() > fruits);
        Assert.Equal(1, PlayerPrefs.GetInt("adsTimes"));
    }
}

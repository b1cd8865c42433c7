/*
 * Keeps one player's game state for a Unity idle war game in PlayerPrefs, nearly all under keys
 * prefixed with the static key, and drives exploring, resting, turn-based fights, loot, the shop,
 * missions and skill slots from that state. Start makes the first instance the persistent
 * singleton, calls init, and registers KBEngine handlers that copy server values back into
 * PlayerPrefs. uploadData sends the same values to the server. Most actions run in one order: act,
 * write a line through client.addBattleText, then hand control back to autoGuaji. Fights alternate
 * between attackDifang here and coroutines on difang, and end in onwin or a defeat branch that
 * clears difang.dfIndex. Every inventory change saves the whole bag list and notifies client.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KBEngine;
using DORVONIX;
using UnityEngine.UI;
using UnityEngine.Events;

public class Core : MonoBehaviour
{
    /// <summary>
    /// Prefix for every per-player PlayerPrefs key in this class. The string keys written by
    /// onStrDataChanged and read in uploadData do not use it.
    /// </summary>
    public static string key = "newSanguo";
    /// <summary>
    /// Invoked once in init, after the first refeshData, so listeners can read the loaded totals.
    /// </summary>
    public UnityEvent onProChanged;
    /// <summary>
    /// Current troops and strategy points. They are kept only in memory; refeshData sets them back
    /// to their totals, and fights and skills spend them.
    /// </summary>
    public int bingli;
    public int moulu;
    /// <summary>
    /// attack and defend are copies of attacktotal and defendtotal made in refeshData. attackDifang
    /// reads attack, so new equipment only counts after the next refeshData.
    /// </summary>
    public int attack;
    public int defend;
    public AutoGuaji autoGuaji;
    public Client client;
    /// <summary>
    /// Set by the first Start to run. Later instances remove themselves, so instanse stays null
    /// until that Start has run.
    /// </summary>
    static Core _instanse;
    public Difang difang;
    /// <summary>
    /// Rebuilt by startBattle with a single "妖术" counter at 0. While that counter is above zero,
    /// attackDifang skips the player's turn.
    /// </summary>
    public Dictionary<string, int> states;
    public List<Bag> bags;
    public List<Bag> shopBags;
    public List<Mission> missions;
    public List<Skill> skills;
    private void Update()
    {
    }
    //钱币
    public int coin { get { return PlayerPrefs.GetInt(key + "coin", 8000); } set { PlayerPrefs.SetInt(key + "coin", value); } }
    //药石
    public int yaoshi { get { return PlayerPrefs.GetInt(key + "yaoshi", 0); } set { PlayerPrefs.SetInt(key + "yaoshi", value); } }
    //潜能
    public int qianneng { get { return PlayerPrefs.GetInt(key + "qianneng", 0); } set { PlayerPrefs.SetInt(key + "qianneng", value); } }
    //武力
    public int wuli { get { return PlayerPrefs.GetInt(key + "wuli", 1); } set { if (value >= Excel.sheet0.instanse.datas[wuli_level - 1].col_2) { value -= Excel.sheet0.instanse.datas[wuli_level - 1].col_2; wuli_level++; this.refeshData(); wuli = value; } else { PlayerPrefs.SetInt(key + "wuli", value); } } }
    /// <summary>
    /// Levels are capped at 100 by Mathf.Min. The wuli setter above uses wuli_level - 1 as the row
    /// into sheet0. When the new value reaches that row's col_2, it subtracts the cost, raises the
    /// level, calls refeshData and assigns the rest to itself again. Suppose rows 0 and 1 had col_2
    /// of 10 and 20: wuli = 25 becomes level 2 with 15 left, which is below 20, so 15 is stored.
    /// </summary>
    public int wuli_level { get { return PlayerPrefs.GetInt(key + "wuli_level", 1); } set { PlayerPrefs.SetInt(key + "wuli_level", Mathf.Min(value, 100)); } }
    //智力
    public int zhili { get { return PlayerPrefs.GetInt(key + "zhili", 1); } set { if (value >= Excel.sheet0.instanse.datas[zhili_level - 1].col_2) { value -= Excel.sheet0.instanse.datas[zhili_level - 1].col_2; zhili_level++; this.refeshData(); zhili = value; } else { PlayerPrefs.SetInt(key + "zhili", value); } } }
    /// <summary>
    /// Same capped level as wuli_level, used by the zhili setter's carry-over and by moulutotal and
    /// the coin find in onTansuo.
    /// </summary>
    public int zhili_level { get { return PlayerPrefs.GetInt(key + "zhili_level", 1); } set { PlayerPrefs.SetInt(key + "zhili_level", Mathf.Min(value, 100)); } }
    //统率
    public int tonglu { get { return PlayerPrefs.GetInt(key + "tonglu", 1); } set { if (value >= Excel.sheet0.instanse.datas[tonglu_level - 1].col_2) { value -= Excel.sheet0.instanse.datas[tonglu_level - 1].col_2; tonglu_level++; this.refeshData(); tonglu = value; } else { PlayerPrefs.SetInt(key + "tonglu", value); } } }
    /// <summary>
    /// Same capped level, used by the tonglu setter and by binglitotal.
    /// </summary>
    public int tonglu_level { get { return PlayerPrefs.GetInt(key + "tonglu_level", 1); } set { PlayerPrefs.SetInt(key + "tonglu_level", Mathf.Min(value, 100)); } }
    /// <summary>
    /// Flat bonuses are added first, then the percent bonus is applied with integer division. With
    /// tonglu_level 3, flat equipment 0 and percent 20: (30 + 100 + 0) * 120 / 100 = 156. The
    /// setter writes "bingtotal", but the getter never reads it and always recomputes.
    /// </summary>
    public int binglitotal { get { return (this.tonglu_level * 10 + 100 + Bag.zbBingliOf()) * (100 + Bag.zbBingliPreOf()) / 100; } set { PlayerPrefs.SetInt(key + "bingtotal", value); } }
    /// <summary>
    /// Same pattern with no base: zhili_level 5, flat 4, percent 50 gives (10 + 4) * 150 / 100 =
    /// 21.
    /// </summary>
    public int moulutotal { get { return (this.zhili_level * 2 + Bag.zbMouluOf()) * (100 + Bag.zbMouluPreOf()) / 100; } }
    /// <summary>
    /// Base 20 plus 2 per wuli level: level 1 with no equipment gives 22.
    /// </summary>
    public int attacktotal { get { return (this.wuli_level * 2 + 20 + Bag.zbAttackOf()) * (100 + Bag.zbAttackPreOf()) / 100; } }
    /// <summary>
    /// Depends only on equipment; with none it is 10.
    /// </summary>
    public int defendtotal { get { return (10 + Bag.zbDefendOf()) * (100 + Bag.zbDefendPreOf()) / 100; } }
    //关卡最大
    public int maxguanka { get { return PlayerPrefs.GetInt(key + "maxguanka", 0); } set { PlayerPrefs.SetInt(key + "maxguanka", value); } }
    //当前关卡
    public int guanka { get { return PlayerPrefs.GetInt(key + "guanka", 0); } set { PlayerPrefs.SetInt(key + "guanka", value); } }
    //已经探索的次数
    public int guankaTimes { get { return PlayerPrefs.GetInt(key + "guankaTimes", 0); } set { if (value >= Excel.sheet3.instanse.datas[guanka].col_4) { if (this.guanka < Excel.sheet3.instanse.datas.Count - 1) { this.guanka += 1; maxguanka = Mathf.Max(this.guanka, maxguanka); } value = 0; } PlayerPrefs.SetInt(key + "guankaTimes", value); } }

    //商店是否开放
    public bool isShopOpen { get { return PlayerPrefs.GetInt(key + "isShopOpen", 0) <= 0 ? false : true; } set { PlayerPrefs.SetInt(key + "isShopOpen", value ? 1 : 0); } }

    /// <summary>
    /// Read-only access to the singleton set in Start.
    /// </summary>
    public static Core instanse
    {
        get => _instanse;
    }
    /// <summary>
    /// Stored as 1 or 0; any positive stored int reads as true.
    /// </summary>
    public bool istest
    {
        get { return PlayerPrefs.GetInt(key + "istest", 0) > 0; }
        set => PlayerPrefs.SetInt(key + "istest", value ? 1 : 0);
    }
    /// <summary>
    /// Singleton setup: a second Core removes its own component and stops before init, so listeners
    /// and KBEngine handlers are registered only once.
    /// </summary>
    void Start()
    {
        if (_instanse != null)
        {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
            return;
        }
        _instanse = this;
        // Keeps the singleton alive across scene loads, so handlers registered below stay valid.
        DontDestroyOnLoad(this);
        init();
        // KBEngine looks up the handler by the method name string, so renaming onStrDataChanged or
        // onIntDataChanged would silently disconnect it.
        KBEngine.Event.registerOut("onStrDataChanged", this, "onStrDataChanged");
        KBEngine.Event.registerOut("onIntDataChanged", this, "onIntDataChanged");
    }
    /// <summary>
    /// Loads the saved bag, skill, shop and mission lists, then writes all scalar values back
    /// through refeshData. It then adds a timer listener that refreshes the shop and the missions.
    /// FindObjectOfType is called again on each tick, so a NetWorkTime must exist whenever the
    /// timer fires.
    /// </summary>
    public void init()
    {
        bags = Bag.getBags("");
        skills = Skill.getSkills("");
        shopBags = Bag.getBags("shop");
        missions = Mission.getMissions("");

        // Runs after the lists are loaded, because the level-up carry inside refeshData can run
        // again.
        this.refeshData();

        this.onProChanged.Invoke();
        FindObjectOfType<NetWorkTime>().onTimer.AddListener(() => {
            // The shop is rebuilt once more than one hour has passed since the stored
            // shopRefesh_time. refesh_shop updates that time, so it runs at most once per hour of
            // network time.
            if ((FindObjectOfType<NetWorkTime>().time - NetWorkTime.fromTimedelta(this.shopRefesh_time)).TotalHours > 1)
            {
                this.refesh_shop();
            }
            // The mission reset only happens from 05:00 on. Before that hour a new day is not yet
            // seen.
            if (FindObjectOfType<NetWorkTime>().time.Hour >= 5)
            {
                // Compares whole days of the network date with the stored day number. Missions
                // refresh once per day, and the day is stored right after so later ticks skip it.
                if ((int)(NetWorkTime.toTimeSpan(FindObjectOfType<NetWorkTime>().time.Date).TotalDays) > this.refesh_missions_date)
                {
                    this.refesh_missions();
                    this.refesh_missions_date = (int)(NetWorkTime.toTimeSpan(FindObjectOfType<NetWorkTime>().time.Date).TotalDays);
                    // "adsTimes" is reset with no key prefix, together with the daily mission
                    // refresh.
                    PlayerPrefs.SetInt("adsTimes", 0);
                }
            }
        });
    }
    /// <summary>
    /// Assigns each stored property to itself. Defaults are written to PlayerPrefs, and the wuli,
    /// zhili and tonglu setters re-run their level-up check. It then recomputes the cached bingli,
    /// moulu, attack and defend from the totals. Note that this refills troops and strategy, and it
    /// runs on every level-up.
    /// </summary>
    public void refeshData()
    {
        curentSkillIndex_1 = curentSkillIndex_1;
        curentSkillIndex_2 = curentSkillIndex_2;
        // These go through the carry-over setters. Any level gained here calls refeshData again
        // before the rest of this method runs.
        wuli = wuli;
        zhili = zhili;
        tonglu = tonglu;
        wuli_level = wuli_level;
        zhili_level = zhili_level;
        tonglu_level = tonglu_level;
        binglitotal = binglitotal;
        // Refills current troops to the new total. A level-up in a fight therefore also heals
        // fully.
        bingli = binglitotal;
        moulu = moulutotal;
        attack = attacktotal;
        defend = defendtotal;
        guanka = guanka;
        maxguanka = maxguanka;
        coin = coin;
        yaoshi = yaoshi;
        qianneng = qianneng;
        isShopOpen = isShopOpen;
        shopCount = shopCount;
        shopRefesh_time = shopRefesh_time;
        missionCount = missionCount;
        bagMax = bagMax;
    }

    /// <summary>
    /// Pushes every scalar value under its PlayerPrefs name, and the bag and skill strings, to the
    /// server account. It then calls test_save. UserManage.account must already be logged in.
    /// </summary>
    public void uploadData()
    {
        KBEngine.Account a = UserManage.account;

        a.baseEntityCall.saveIntData(key, "coin", coin);
        a.baseEntityCall.saveIntData(key, "wuli", wuli);
        a.baseEntityCall.saveIntData(key, "wuli_level", wuli_level);
        a.baseEntityCall.saveIntData(key, "zhili", zhili);
        a.baseEntityCall.saveIntData(key, "zhili_level", zhili_level);
        a.baseEntityCall.saveIntData(key, "tonglu", tonglu);
        a.baseEntityCall.saveIntData(key, "tonglu_level", tonglu_level);
        a.baseEntityCall.saveIntData(key, "guanka", guanka);
        a.baseEntityCall.saveIntData(key, "maxguanka", maxguanka);
        a.baseEntityCall.saveIntData(key, "guankaTimes", guankaTimes);
        a.baseEntityCall.saveIntData(key, "coin", coin);
        a.baseEntityCall.saveIntData(key, "yaoshi", yaoshi);
        a.baseEntityCall.saveIntData(key, "qianneng", qianneng);
        a.baseEntityCall.saveIntData(key, "isShopOpen", isShopOpen ? 1 : 0);
        a.baseEntityCall.saveIntData(key, "shopCount", shopCount);
        a.baseEntityCall.saveIntData(key, "shopRefesh_time", shopRefesh_time);
        a.baseEntityCall.saveIntData(key, "missionCount", missionCount);
        a.baseEntityCall.saveIntData(key, "curentSkillIndex_1", curentSkillIndex_1);
        a.baseEntityCall.saveIntData(key, "curentSkillIndex_2", curentSkillIndex_2);
        a.baseEntityCall.saveIntData(key, "bagMax", bagMax);

        // These string keys are read without the key prefix, which matches onStrDataChanged
        // storing them unprefixed.
        a.baseEntityCall.saveStrData(key, "bagindexs", PlayerPrefs.GetString("bagindexs", ""));
        a.baseEntityCall.saveStrData(key, "bagnums", PlayerPrefs.GetString("bagnums", ""));
        a.baseEntityCall.saveStrData(key, "bagids", PlayerPrefs.GetString("bagids", ""));
        a.baseEntityCall.saveStrData(key, "bagbinglis", PlayerPrefs.GetString("bagbinglis", ""));
        a.baseEntityCall.saveStrData(key, "bagmoulus", PlayerPrefs.GetString("bagmoulus", ""));
        a.baseEntityCall.saveStrData(key, "bagattacks", PlayerPrefs.GetString("bagattacks", ""));
        a.baseEntityCall.saveStrData(key, "bagdefends", PlayerPrefs.GetString("bagdefends", ""));
        a.baseEntityCall.saveStrData(key, "bagbingliPres", PlayerPrefs.GetString("bagbingliPres", ""));
        a.baseEntityCall.saveStrData(key, "bagmouluPres", PlayerPrefs.GetString("bagmouluPres", ""));
        a.baseEntityCall.saveStrData(key, "bagattackPres", PlayerPrefs.GetString("bagattackPres", ""));
        a.baseEntityCall.saveStrData(key, "bagdefendPres", PlayerPrefs.GetString("bagdefendPres", ""));
        a.baseEntityCall.saveStrData(key, "skillindexs", PlayerPrefs.GetString("skillindexs", ""));
        a.baseEntityCall.saveStrData(key, "skilllevels", PlayerPrefs.GetString("skilllevels", ""));
        a.baseEntityCall.saveStrData(key, "skillexps", PlayerPrefs.GetString("skillexps", ""));


        a.baseEntityCall.test_save();
    }
    /// <summary>
    /// Server-to-local copy for ints. The name is prefixed here, so proname must be the bare
    /// property name, such as "coin".
    /// </summary>
    public void onIntDataChanged(string proname, int value)
    {
        PlayerPrefs.SetInt(key + proname, value);
    }
    /// <summary>
    /// Server-to-local copy for strings. No prefix is added, matching the names uploadData sends.
    /// </summary>
    public void onStrDataChanged(string proname, string value)
    {
        PlayerPrefs.SetString(proname, value);
    }
    /// <summary>
    /// One explore step. It does nothing while an enemy is picked. In auto mode with missing troops
    /// it rests instead. With no troops it only warns. Otherwise it rolls a fight, a coin find or
    /// nothing. The last two count toward guankaTimes and hand control back to autoGuaji.
    /// </summary>
    public void onTansuo()
    {
        if (this.difang.dfIndex > 0) return;
        // Auto mode rests until troops are full before exploring again.
        if (autoGuaji.isauto && this.bingli < this.binglitotal)
        {
            autoGuaji.xiuxi();
            return;
        }
        if (this.bingli <= 0)
        {
            this.client.addBattleText("兵力不足，请休整");
        }
        else
        {
            if (DORVONIX.Util.isTrue(60))
            {
                this.startBattle();
            }
            else
            {
                if (DORVONIX.Util.isTrue(25))
                {
                    // Coin found scales with intelligence level and stage. zhili_level 3 at guanka
                    // 4 gives 12 coins, and stage 0 always gives 0.
                    int a = this.zhili_level * this.guanka;
                    this.client.addBattleText(String.Format("你在战场附近捡漏，获得额外钱币+{0}", a));
                    this.coin += a;
                    // Raising guankaTimes can move to the next stage once the stage's col_4 count
                    // is reached. The counter then starts again at 0.
                    this.guankaTimes++;
                    autoGuaji.tansuo();
                }
                else
                {
                    this.client.addBattleText("你率领着部队在附近探索着, 没发现什么有价值的事");
                    this.guankaTimes++;
                    autoGuaji.tansuo();
                }
            }
        }
    }
    /// <summary>
    /// Moves the current stage by value, kept between 0 and the last sheet3 row, and never past
    /// maxguanka. With guanka 2, maxguanka 3 and value 5, the result is 3. The explore count is
    /// cleared only when moving back.
    /// </summary>
    public void setGuanka(int value)
    {
        this.guanka += value;
        this.guanka = Mathf.Max(0, this.guanka);
        this.guanka = Mathf.Min(Excel.sheet3.instanse.datas.Count - 1, this.guanka);
        this.guanka = Mathf.Min(this.maxguanka, this.guanka);
        this.guankaTimes = value < 0 ? 0 : this.guankaTimes;
    }
    /// <summary>
    /// Rest step, skipped in battle or when both pools are full. Each pool regains 10% of its
    /// total, at least 1, and never more than is missing. With binglitotal 130 and bingli 125: 13,
    /// capped to 5.
    /// </summary>
    public void onXiuxi()
    {
        if (this.difang.dfIndex > 0) return;
        if (this.bingli >= this.binglitotal && this.moulu >= this.moulutotal) return;
        int a = (int)(this.binglitotal * 0.1);
        a = Mathf.Max(a, 1);
        a = Mathf.Min(a, this.binglitotal - this.bingli);
        this.bingli += a;
        int b = (int)(this.moulutotal * 0.1);
        b = Mathf.Max(b, 1);
        // When strategy is already full, the cap brings b down to 0, so only troops are restored.
        b = Mathf.Min(b, this.moulutotal - this.moulu);
        this.moulu += b;
        this.client.addBattleText(String.Format("你回复了{0}兵力，{1}谋略!", a, b));
        autoGuaji.tansuo();
    }
    /// <summary>
    /// Starts a fight at the current stage. It resets the player's stun counter, then picks the
    /// enemy index at random from the stage row's col_3 list. A coin-flip roll then decides whether
    /// the player acts first through autoGuaji.attack, or the enemy's attack coroutine runs first.
    /// </summary>
    private void startBattle()
    {
        this.states = new Dictionary<string, int>() {
            { "妖术", 0},
        };
        Excel.sheet3_RowData guanka = Excel.sheet3.instanse.datas[this.guanka];
        // Fights are tracked through difang.dfIndex; any value above 0 blocks exploring, resting
        // and a second fight.
        this.difang.dfIndex = DORVONIX.Util.ramdonInArray<Int32>(DORVONIX.Util.stringArrayToIntArray(guanka.col_3));
        if (DORVONIX.Util.isTrue(50))
        {
            this.client.addBattleText(String.Format("你发现了{0}，准备开始战斗！！", this.difang.dfName));
        }
        else
        {
            this.client.addBattleText(String.Format("{0}发现了你，准备开始战斗！！", this.difang.dfName));
            StartCoroutine(this.difang.attackDifang());
            return;
        }
        autoGuaji.attack();
    }
    /// <summary>
    /// True only while an enemy is picked and still has troops. playSkill uses it to block combat
    /// skills outside a fight.
    /// </summary>
    public bool isInBattle
    {
        get => this.difang.dfIndex > 0 && this.difang.bingli > 0;
    }
    /// <summary>
    /// The player's turn. It is skipped while difang.isattacking is set. A stunned player loses the
    /// turn and the counter drops by one. Otherwise damage is attack minus enemy defend, at least
    /// 1, and capped at the enemy's remaining troops. Half the damage, rounded down, is added to
    /// wuli. Then the enemy's coroutine or onwin starts.
    /// </summary>
    public void attackDifang()
    {
        if (this.difang.isattacking) return;
        
        if (this.states["妖术"] > 0)
        {
            this.states["妖术"] -= 1;
            this.client.addBattleText(String.Format("你受到{1}妖术{0}影响无法行动", AutoScale.colorEnd, AutoScale.blue_3));
            StartCoroutine(this.difang.attackDifang());
            return;
        }
        int hurt =this.attack - this.difang.defend;
        // With attack 30 against defend 35, the hit is still 1, so every fight can finish.
        hurt = Mathf.Max(hurt, 1);
        hurt = Mathf.Min(hurt, this.difang.bingli);
        this.client.addBattleText(String.Format("你对{0}造成{1}点伤害", this.difang.dfName, hurt));
        this.difang.bingli -= hurt;
        this.difang.afterByAttack(hurt);
        // Set before the enemy coroutine starts. It blocks both another player attack and onTaopao
        // until it is cleared.
        this.difang.isattacking = true;
        // A hit of 7 gives 3 wuli, and this can trigger a level-up and a full refill through
        // refeshData.
        this.wuli += (int)(hurt * 1f / 2);
        if (this.bingli > 0)
        {
            if(this.difang.bingli>0)
            {
                StartCoroutine(this.difang.attackDifang());
            }
            else
            {
                StartCoroutine(onwin());
            }
        }
        else
        {
            
            this.client.addBattleText(String.Format("你被{0}打败了", this.difang.dfName));
            this.difang.dfIndex = 0;
            autoGuaji.tansuo();
        }
    }
    /// <summary>
    /// Counter damage after the enemy hits, only against enemies of type 4. Each owned skill's juMa
    /// result for the hit is applied, capped at the enemy's remaining troops; a result of 0 is
    /// skipped. This does not start onwin even when the enemy reaches 0.
    /// </summary>
    public void afterByAttack(int hurt)
    {
        this.skills.ForEach((Skill item) => {
            if (this.difang.type == 4)
            {
                int b = item.juMa(hurt);
                if (b == 0) return;
                b = Mathf.Max(b, 1);
                b = Mathf.Min(b, this.difang.bingli);
                this.difang.bingli -= b;
                this.client.addBattleText(String.Format("{0}技能拒马{1}：你对{2}造成{3}点伤害", AutoScale.blue_3, AutoScale.colorEnd, this.difang.dfName, b));
            }
        });
    }
    /// <summary>
    /// Escape is allowed only during a fight and not while an attack is in progress. It ends the
    /// fight with no penalty.
    /// </summary>
    public void onTaopao()
    {
        if (this.difang.isattacking) return;
        if (this.difang.dfIndex <= 0) return;
        this.difang.dfIndex = 0;
        this.client.addBattleText(String.Format("你逃脱了{0}的战斗", this.difang.dfName));
        autoGuaji.tansuo();
    }
    /// <summary>
    /// Waits one second, then ends the fight. It rolls a loot drop from the enemy's bagindexs,
    /// which is blocked when the bag is full. It then counts the win toward guankaTimes, applies 鼓舞
    /// troop restores, reports the kill to every mission and resumes automation.
    /// </summary>
    public IEnumerator onwin()
    {
        yield return new WaitForSeconds(1);
        this.client.addBattleText(String.Format("你打败了{0}", this.difang.dfName));
        this.difang.dfIndex = 0;
        if (DORVONIX.Util.isTrue(this.difang.isbags))
        {

            if (this.isBagMax)
            {
                FindObjectOfType<MSGManage>().show("背包已满");
            }
            else
            {
                if (DORVONIX.Util.stringArrayToIntArray(this.difang.bagindexs).Length > 0)
                {
                    // A dropped item is always added as a plain stack first. The rolls below may
                    // then swap one copy for a graded item.
                    int bagindex = DORVONIX.Util.ramdonInArray<int>(DORVONIX.Util.stringArrayToIntArray(this.difang.bagindexs));
                    this.addBag(bagindex, 1);
                    // Each later grade is reached only if every earlier roll in the chain failed,
                    // so grades 1 to 4 come in falling order of chance. If all rolls fail, the
                    // drop stays ungraded.
                    if (DORVONIX.Util.isTrue(65))
                    {
                        if (DORVONIX.Util.isTrue(50))
                        {
                            // getBagOf returns only grade-0 stacks, so this finds the copy just
                            // added.
                            this.upgrade_zb(this.getBagOf(bagindex), 1);
                        }
                        else if (DORVONIX.Util.isTrue(50))
                        {
                            this.upgrade_zb(this.getBagOf(bagindex), 2);
                        }
                        else if (DORVONIX.Util.isTrue(50))
                        {
                            this.upgrade_zb(this.getBagOf(bagindex), 3);
                        }
                        else if (DORVONIX.Util.isTrue(50))
                        {
                            this.upgrade_zb(this.getBagOf(bagindex), 4);
                        }
                    }
                    this.client.addBattleText(String.Format("获得：{0}", Bag.rowDataOf(bagindex).col_2));
                }
            }
        }
        // A win can finish the current stage and move guanka forward.
        this.guankaTimes++;
        this.skills.ForEach((Skill item) => {
            if (item.guWu > 0)
            {
                // Restores up to the skill's guWu, capped so bingli never goes above binglitotal.
                int restore = Mathf.Min(item.guWu, this.binglitotal - this.bingli);
                this.bingli += restore;
                this.client.addBattleText(String.Format("{0}技能鼓舞{1}：回复{2}点兵力", AutoScale.blue_3, AutoScale.colorEnd, restore));
                print(String.Format("{0}技能鼓舞{1}：回复{2}点兵力", AutoScale.blue_3, AutoScale.colorEnd, restore));
            }
        });
        this.missions.ForEach((Mission item) => {
            item.onKill();
            // Saves the whole mission list after each single mission update inside the loop.
            Mission.saveMissions(this.missions, "");
            if (this.client != null)
            {
                this.client.onMissionChanged();
            }
        });
        autoGuaji.tansuo();
    }
    /// <summary>
    /// Delayed defeat: it ends the fight and applies 鼓舞 restores. It gives no loot and does not
    /// count toward the stage.
    /// </summary>
    public IEnumerator onlost()
    {
        yield return new WaitForSeconds(1f);

        this.client.addBattleText(String.Format("你被{0}打败了", this.difang.dfName));
        this.difang.dfIndex = 0;
        this.skills.ForEach((Skill item) => {
            if (item.guWu > 0)
            {
                int restore = Mathf.Min(item.guWu, this.binglitotal - this.bingli);
                this.bingli += restore;
                this.client.addBattleText(String.Format("{0}技能鼓舞{1}：回复{2}点兵力", AutoScale.blue_3, AutoScale.colorEnd, restore));
            }
        });
        autoGuaji.tansuo();
    }
    //背包最大
    public int bagMax { get { return PlayerPrefs.GetInt(key + "bagMax", 20); } set { PlayerPrefs.SetInt(key + "bagMax", value); } }
    /// <summary>
    /// The seven equipped slots in type order 1 to 7, matching getKeyOfZBType. An empty or missing
    /// slot is null in the list.
    /// </summary>
    public List<Bag> zbBags
    {
        get => new List<Bag> { this.wuqi, this.maozi, this.yifu, this.xiezi, this.jiezhi, this.bingfu, this.zuoqi };
    }
    /// <summary>
    /// Counts entries, not items, so one stack of 50 uses one place.
    /// </summary>
    public bool isBagMax { get => this.bags.Count >= this.bagMax; }
    /// <summary>
    /// Adds num copies onto the existing grade-0 stack of this index, or opens a new entry. It
    /// returns null without saving when a new entry is needed and the bag is full. client must be
    /// set.
    /// </summary>
    public Bag addBag(int bagindex, int num = 1)
    {
        Bag bag = this.getBagOf(bagindex);
        if (bag == null)
        {
            if (this.isBagMax) return null;
            bag = Bag.create(bagindex);
            bag.num = num;
            this.bags.Add(bag);
        }
        else
        {
            bag.num += num;
        }
        Bag.saveBags(this.bags, "");
        this.client.onBagsChanged();
        return bag;
    }
    /// <summary>
    /// Adds an already built bag as its own entry, with no stacking. When the bag is full it
    /// returns and drops the bag without any message.
    /// </summary>
    public void addZB(Bag bag)
    {
        if (this.isBagMax) return;
        this.bags.Add(bag);
        Bag.saveBags(this.bags, "");
        this.client.onBagsChanged();
    }
    /// <summary>
    /// Lowers the count and removes the entry once it reaches 0 or less. The bag is expected to
    /// come from bags.
    /// </summary>
    public void removeBag(Bag bag, int num = 1)
    {
        bag.num -= num;
        if (bag.num <= 0) this.bags.Remove(bag);
        Bag.saveBags(this.bags, "");
        this.client.onBagsChanged();
    }
    /// <summary>
    /// Only grade-0 bags (Bag.pinzhiOf == 0) count, so graded equipment is never matched or stacked
    /// by index.
    /// </summary>
    public Bag getBagOf(int index)
    {
        foreach (Bag bag in this.bags)
        {
            if (bag.index == index && Bag.pinzhiOf(bag) == 0)
            {
                return bag;
            }
        }
        return null;
    }
    public int numBagOf(int index)
    {
        Bag bag = this.getBagOf(index);
        if (bag == null) return 0;
        return bag.num;
    }
    /// <summary>
    /// Lookup by unique id. The equipment slot properties use this, so an equipped item that is
    /// removed from bags reads as null.
    /// </summary>
    public Bag getBagOfId(int id)
    {
        foreach (Bag bag in this.bags)
        {
            if (bag.id == id)
            {
                return bag;
            }
        }
        return null;
    }

    //商店刷新时间
    public int shopRefesh_time { get { return PlayerPrefs.GetInt(key + "shopRefesh_time", 0); } set { PlayerPrefs.SetInt(key + "shopRefesh_time", value); } }
    //商店物品数量
    public int shopCount { get { return PlayerPrefs.GetInt(key + "shopCount", 4); } set { PlayerPrefs.SetInt(key + "shopCount", value); } }
    /// <summary>
    /// Rebuilds eight shop slots. The first shopCount slots get a random item with index 10 to 22
    /// and grade 0 to 4, since int Random.Range excludes its maximum. The rest are Bag.create(0)
    /// fillers. It then saves under "shop" and stamps the time.
    /// </summary>
    public void refesh_shop()
    {
        print("******************************** refesh_shop");
        this.shopBags = new List<Bag>();

        for (int i = 0; i < this.shopCount; i++)
        {
            Bag bag = Bag.create(UnityEngine.Random.Range(10, 23));
            Bag.ramdon_pinzhi(bag, UnityEngine.Random.Range(0, 5));
            this.shopBags.Add(bag);
        }
        // With a shopCount of 8 or more, no fillers are added and the list simply holds shopCount
        // items.
        for (int i = this.shopCount; i < 8; i++)
        {
            Bag bag = Bag.create(0);
            this.shopBags.Add(bag);
        }
        this.shopRefesh_time = (int)NetWorkTime.nowTimedelta();
        Bag.saveBags(this.shopBags, "shop");
        if (this.client != null)
        {
            this.client.onShopChanged();
        }
    }

    //任务数量
    public int missionCount { get { return PlayerPrefs.GetInt(key + "missionCount", 4); } set { PlayerPrefs.SetInt(key + "missionCount", value); } }
    //刷新时间
    public int refesh_missions_date { get { return PlayerPrefs.GetInt(key + "refesh_missions_date", 0); } set { PlayerPrefs.SetInt(key + "refesh_missions_date", value); } }
    /// <summary>
    /// Rebuilds missionCount missions and pads the list with Mission.create(0) up to the number of
    /// sheet5 rows. The first three use fixed indices 1 to 3. Later slot i is random in i+1 to the
    /// row count: with 10 rows, slot 3 draws 4 to 10.
    /// </summary>
    public void refesh_missions()
    {
        print("******************************** refesh_missions");
        this.missions = new List<Mission>();
        for (int i = 0; i < this.missionCount; i++)
        {
            Mission mission = Mission.create(i > 2 ? UnityEngine.Random.Range(i + 1, Excel.sheet5.instanse.datas.Count + 1) : i + 1);
            this.missions.Add(mission);
        }
        for (int i = this.missionCount; i < Excel.sheet5.instanse.datas.Count; i++)
        {
            Mission mission = Mission.create(0);
            this.missions.Add(mission);
        }
        Mission.saveMissions(this.missions, "");
        if (this.client != null)
        {
            this.client.onMissionChanged();
        }
    }

    /// <summary>
    /// Uses up one copy from the given stack and appends a new bag of the same index, graded by
    /// Bag.ramdon_pinzhi. It is appended directly, not through addBag, so it never stacks with
    /// anything.
    /// </summary>
    public void upgrade_zb(Bag bag, int pinzhi = 1)
    {
        this.removeBag(bag, 1);
        bag = Bag.create(bag.index);
        Bag.ramdon_pinzhi(bag, pinzhi);
        this.bags.Add(bag);
        Bag.saveBags(this.bags, "");
        this.client.onBagsChanged();
    }
    public int wuqiId { get { return PlayerPrefs.GetInt(key + "wuqiId", 0); } set { PlayerPrefs.SetInt(key + "wuqiId", value); } }
    public Bag wuqi { get => this.getBagOfId(this.wuqiId); }
    public int maoziId { get { return PlayerPrefs.GetInt(key + "maoziId", 0); } set { PlayerPrefs.SetInt(key + "maoziId", value); } }
    public Bag maozi { get => this.getBagOfId(this.maoziId); }
    public int yifuId { get { return PlayerPrefs.GetInt(key + "yifuId", 0); } set { PlayerPrefs.SetInt(key + "yifuId", value); } }
    public Bag yifu { get => this.getBagOfId(this.yifuId); }
    public int xieziId { get { return PlayerPrefs.GetInt(key + "xieziId", 0); } set { PlayerPrefs.SetInt(key + "xieziId", value); } }
    public Bag xiezi { get => this.getBagOfId(this.xieziId); }
    public int jiezhiId { get { return PlayerPrefs.GetInt(key + "jiezhiId", 0); } set { PlayerPrefs.SetInt(key + "jiezhiId", value); } }
    public Bag jiezhi { get => this.getBagOfId(this.jiezhiId); }
    public int bingfuId { get { return PlayerPrefs.GetInt(key + "bingfuId", 0); } set { PlayerPrefs.SetInt(key + "bingfuId", value); } }
    public Bag bingfu { get => this.getBagOfId(this.bingfuId); }
    public int zuoqiId { get { return PlayerPrefs.GetInt(key + "zuoqiId", 0); } set { PlayerPrefs.SetInt(key + "zuoqiId", value); } }
    public Bag zuoqi { get => this.getBagOfId(this.zuoqiId); }
    /// <summary>
    /// Maps slot type 1 to 7 to the full PlayerPrefs key of that slot's id property. Writing an id
    /// under that key equips the bag. Type 0 or 8 is outside the array and throws.
    /// </summary>
    public string getKeyOfZBType(int type)
    {
        string[] keys = new string[]
            {
                "wuqiId",
                "maoziId",
                "yifuId",
                "xieziId",
                "jiezhiId",
                "bingfuId",
                "zuoqiId",
            };
        return key + keys[type - 1];
    }
    /// <summary>
    /// Uses the skill in slot pos: 1 means slot 1, and any other value means slot 2. The cost and
    /// the experience gained are both equal to the skill's level in moulu. Skill 2 heals outside a
    /// fight. Skills 1, 5 and 4 need an active fight.
    /// </summary>
    public void playSkill(int pos)
    {
        Skill skill = this.getSkillByPosition(pos);
        if (skill == null) return;
        if (this.moulu < skill.level)
        {
            FindObjectOfType<MSGManage>().show("谋略不足");
            return;
        }

        if (skill.index == 2)
        {
            // The heal is refused at full troops before anything is spent.
            if (this.bingli >= this.binglitotal) return;
            this.moulu -= skill.level;
            skill.addExp(skill.level);
            int a = skill.liaoshang;
            a = Mathf.Min(a, this.binglitotal - this.bingli);
            this.bingli += a;
            this.client.addBattleText(String.Format("{0}技能{1}{2}：你回复了{3}兵力", AutoScale.blue_3, skill.skillName, AutoScale.colorEnd, a));
            return;
        }
        if (!this.isInBattle) return;
        // For combat skills the cost is paid and experience gained before the effect, regardless
        // of the skill index.
        this.moulu -= skill.level;
        skill.addExp(skill.level);
        if (skill.index == 1 || skill.index == 5)
        {
            int a = Mathf.Max(skill.attack, 0);
            a = Mathf.Min(a, this.difang.bingli);
            this.difang.bingli -= a;
            this.client.addBattleText(String.Format("{0}技能{1}{2}：你对{3}造成{4}点伤害", AutoScale.blue_3, skill.skillName, AutoScale.colorEnd, this.difang.dfName, a));
            if (this.difang.bingli <= 0)
            {
                // Stops pending enemy turns here and in autoGuaji, so the win is not followed by a
                // late enemy attack.
                this.StopAllCoroutines();
                autoGuaji.StopAllCoroutines();
                StartCoroutine(this.onwin());
            }
        }
        if (skill.index == 4)
        {
            int a = Mathf.Max(skill.yaoshu, 0);
            a = Mathf.Min(a, this.difang.bingli);
            this.difang.bingli -= a;
            // Gives the enemy's stun counter 3 turns, which replaces any count still remaining.
            this.difang.states["妖术"] = 3;
            this.client.addBattleText(String.Format("{0}技能妖术{1}：你对{2}造成{3}点伤害，并且敌方无法行动3回合", AutoScale.blue_3, AutoScale.colorEnd, this.difang.dfName, a));
            if (this.difang.bingli <= 0)
            {
                this.StopAllCoroutines();
                autoGuaji.StopAllCoroutines();
                StartCoroutine(this.onwin());
            }
            return;
        }


    }
    /// <summary>
    /// Checks by skill index; adding the same index twice is prevented through this.
    /// </summary>
    public bool haveSkilled(int skillindex)
    {
        foreach (Skill item in this.skills)
        {
            if (item.index == skillindex) return true;
        }
        return false;
    }
    /// <summary>
    /// Returns false for an index already owned; otherwise it adds, saves and notifies client.
    /// </summary>
    public bool addSkill(int skillindex)
    {
        if (this.haveSkilled(skillindex)) return false;
        this.skills.Add(Skill.create(skillindex));

        Skill.saveSkills("");
        this.client.onSkillsChanged();
        return true;
    }
    /// <summary>
    /// A higher level also raises the moulu cost in playSkill.
    /// </summary>
    public void upSkill(Skill skill)
    {
        skill.level += 1;

        Skill.saveSkills("");
        this.client.onSkillsChanged();
    }
    /// <summary>
    /// Slot holders store skill indices, with 0 for empty. They are private, so changes go through
    /// setCurentSkillByPostion.
    /// </summary>
    private int curentSkillIndex_1 { get { return PlayerPrefs.GetInt(key + "curentSkillIndex_1", 0); } set { PlayerPrefs.SetInt(key + "curentSkillIndex_1", value); } }
    private int curentSkillIndex_2 { get { return PlayerPrefs.GetInt(key + "curentSkillIndex_2", 0); } set { PlayerPrefs.SetInt(key + "curentSkillIndex_2", value); } }
    /// <summary>
    /// Resolves the stored index against owned skills, so a slot holding a skill that is not owned
    /// reads as null.
    /// </summary>
    public Skill curentSkill_1
    {
        get
        {
            foreach (Skill item in this.skills)
            {
                if (this.curentSkillIndex_1 == item.index) return item;
            }
            return null;
        }
    }

    public Skill curentSkill_2
    {
        get
        {
            foreach (Skill item in this.skills)
            {
                if (this.curentSkillIndex_2 == item.index) return item;
            }
            return null;
        }
    }
    public bool isCurentSkill(Skill skill) => this.curentSkillIndex_1 == skill.index || this.curentSkillIndex_2 == skill.index;
    /// <summary>
    /// With an explicit slot, skills whose sheet4 row (index - 1) has col_5 == 1 are refused, and
    /// index 0 clears the slot. With pos 0 the skill fills slot 1 if it is empty, or else replaces
    /// slot 2; this path does not check col_5.
    /// </summary>
    public void setCurentSkillByPostion(int skillindex, int pos = 0)
    {
        if (pos > 0 && skillindex > 0 && Excel.sheet4.instanse.datas[skillindex - 1].col_5 == 1)
        {
            return;
        }
        if (pos > 0)
        {
            if (pos == 1)
            {
                this.curentSkillIndex_1 = skillindex;
            }
            else
            {
                this.curentSkillIndex_2 = skillindex;
            }
        }
        else
        {
            if (this.curentSkillIndex_1 <= 0)
            {
                this.curentSkillIndex_1 = skillindex;
            }
            else
            {
                this.curentSkillIndex_2 = skillindex;
            }
        }
        Skill.saveSkills("");
        this.client.onSkillsChanged();
    }
    /// <summary>
    /// Returns 1 or 2 for an equipped skill and 0 when it is not in either slot.
    /// </summary>
    public int getPostionBySkill(int skillindex)
    {
        if (this.curentSkillIndex_1 == skillindex) return 1;
        if (this.curentSkillIndex_2 == skillindex) return 2;
        return 0;
    }
    public Skill getSkillByPosition(int pos)
    {
        if (pos == 1) return this.curentSkill_1;
        return this.curentSkill_2;
    }
}

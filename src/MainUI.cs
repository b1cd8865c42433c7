/*
 * Drives the main game screen. Start looks up the shared Core, wires the action buttons to Core
 * calls, registers a KBEngine "show" event and hands onProChanged to SetTimeOut.CallWithDelayEver
 * with a 0.5 s delay. onProChanged copies Core's stats, stage, currency, enemy and skill slots
 * into the Text fields, using lookups in Excel sheets, and locks buttons by battle and auto-play
 * state. The double-speed switch either sets the speed directly or, when no time is left, opens
 * the shared MsGBox to trade ten of one bag item for an hour. OnDestroy undoes the event
 * registration made in Start.
 */
using KBEngine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORVONIX;

public class MainUI : MonoBehaviour
{
    Client client;
    Core core;
    public Button tansuo_btn;
    public Button attack_btn;
    public Button taopao_btn;
    public Button xiuxi_btn;
    public Button upguanka_btn;
    public Button downguanka_btn;
    public Button autoGuaji_btn;
    public Button doubleSpeed_btn;
    public Button key_btn;
    public Button test_btn;
    public Text bingli_total_txt;
    public Text bingli_txt;
    public Text moulue_total_txt;
    public Text moulue_txt;
    public Text attack_total_txt;
    public Text attack_txt;
    public Text defend_total_txt;
    public Text defend_txt;
    public Text wuli_display_txt;
    public Text wuli_txt;
    public Text wuli_total_txt;
    public Text zhili_display_txt;
    public Text zhili_txt;
    public Text zhili_total_txt;
    public Text tonglu_display_txt;
    public Text tonglu_txt;
    public Text tonglu_total_txt;
    public Text guanka_txt;
    public Text guankaTime_txt;
    public Text guankaTime_total_txt;
    public TextControl textControl;
    public GameObject difang_object;
    public Text difang_name_txt;
    public Text difang_bingli_txt;
    public Text difang_bingli_total_txt;
    public Text difang_attack_txt;
    public Text difang_attack_total_txt;
    public Text difang_defend_txt;
    public Text difang_defend_total_txt;
    public Text coin_txt;
    public Text qianneng_txt;
    public Text dpTime_txt;
    public MsGBox msGBox;
    /// <summary>
    /// Index 0 and 1 are the two skill button images chosen in onProChanged, so the list needs at
    /// least two entries.
    /// </summary>
    public List<Sprite> sprites;
    public Button skll_1_btn;
    public Text skll_1_name_txt;
    public Text skll_1_cost_txt;
    public Text skll_1_exp_txt;
    public Text skll_1_exp_total_txt;
    public Button skll_2_btn;
    public Text skll_2_name_txt;
    public Text skll_2_cost_txt;
    public Text skll_2_exp_txt;
    public Text skll_2_exp_total_txt;
    /// <summary>
    /// Adds the seconds to a base of 1970-01-01 08:00, so the result reads eight hours ahead of the
    /// Unix epoch: 3600 gives 09:00 on that day.
    /// </summary>
    public static System.DateTime fromTimedelta(int timedelta)//将获取的时间戳换为当地时间
    {
        System.DateTime dtStart = new System.DateTime(1970, 1, 1,8,0,0);
        System.DateTime time = dtStart.AddSeconds(timedelta);
        return time;
    }
    /// <summary>
    /// Counterpart of fromTimedelta against the local clock: seconds, with fractions, from the same
    /// 08:00 base to DateTime.Now.
    /// </summary>
    public static double nowTimedelta()
    {
        System.DateTime dtStart = new System.DateTime(1970, 1, 1, 8, 0, 0);
        return (System.DateTime.Now - dtStart).TotalSeconds;
    }
    void Start()
    {
        core = UnityEngine.Object.FindObjectOfType<Core>();
        client = GetComponent<Client>();
        StartCoroutine(SetTimeOut.CallWithDelayEver(0.5f, onProChanged));

        tansuo_btn.onClick.AddListener(() => {
            core.onTansuo();
        });
        attack_btn.onClick.AddListener(() => {
            core.attackDifang();
        });
        taopao_btn.onClick.AddListener(() => {
            core.onTaopao();
        });
        xiuxi_btn.onClick.AddListener(() => {
            core.onXiuxi();
        });
        downguanka_btn.onClick.AddListener(() => {
            core.setGuanka(1);
        });
        upguanka_btn.onClick.AddListener(() => {
            core.setGuanka(-1);
        });
        autoGuaji_btn.onClick.AddListener(() => {   
                // The switch's isTrue becomes the auto-play flag, and onProChanged reads that flag
                // to lock or unlock the stage, explore and rest buttons. Turning auto-play off
                // also sets the double-speed switch's isTrue to true.
                core.autoGuaji.isauto = autoGuaji_btn.GetComponent<SwitchIMage>().isTrue;
                if(!core.autoGuaji.isauto)
                {
                  doubleSpeed_btn.GetComponent<SwitchIMage>().isTrue = true;
                } 
                    
        });
        doubleSpeed_btn.onClick.AddListener(() =>
        {
            // Without a connection the switch is put back to isTrue and speed keeps its old value.
            if(!NetWorkTime.isconnect)
            {
                GameObject.FindObjectOfType<MSGManage>().show("网络不通");
                doubleSpeed_btn.GetComponent<SwitchIMage>().isTrue = true;
                return;
            }
            if (doubleSpeed_btn.GetComponent<SwitchIMage>().isTrue)
            {
                // With no double-speed time left, the switch is reset to false and a purchase box
                // opens. The early return below leaves speed unchanged.
                if (core.autoGuaji.doubleSpeed_time <= 0)
                {
                    doubleSpeed_btn.GetComponent<SwitchIMage>().isTrue = false;
                    // Picks a bag slot from 1 to 3 holding at least 10 items. The first qualifying
                    // slot is taken, and each later one replaces it only when Util.isTrue(50) is
                    // false. Example: if slots 1 and 3 qualify, the result is 1 or 3. A result of
                    // 0 means no slot qualifies.
                    int bagindex = 0;
                    for (int i = 1; i < 4; ++i)
                    {
                        if (core.getBagOf(i) != null && core.getBagOf(i).num > 9)
                        {
                            if (bagindex > 0)
                            {
                                bagindex = Util.isTrue(50) ? bagindex : i;
                            }
                            else
                            {
                                bagindex = i;
                            }
                        }
                    }
                    if (bagindex > 0)
                    {
                        // The format places {1}, the item name, before {0}, the count held, so the
                        // box reads as name X10/count.
                        msGBox.init(string.Format("加速消耗：{1}X10/{0}\n（每次获得加速1小时）",core.getBagOf(bagindex).num, core.getBagOf(bagindex).bagName));
                        msGBox.ok_btn.GetComponentInChildren<Text>().text = "加速";
                        // MsGBox is shared, so earlier OK handlers are cleared first; otherwise an
                        // older handler would also run on the next click.
                        msGBox.ok_btn.onClick.RemoveAllListeners();
                        msGBox.ok_btn.onClick.AddListener(() =>
                        {
                            // bagindex is captured, so this handler spends 10 items from the slot
                            // chosen when the box opened. It then adds 3600 seconds, one hour, to
                            // doubleSpeed_time.
                            core.removeBag(core.getBagOf(bagindex), 10);
                            core.autoGuaji.doubleSpeed_time += 3600;
                            GameObject.FindObjectOfType<MSGManage>().show(string.Format("获得双倍时间：1小时"));
                            msGBox.gameObject.SetActive(false);
                        });
                    }
                    else
                    {
                        msGBox.init(string.Format("加速消耗：{0}需要武力、智力或统率之果X10{1}\n                （每次获得加速1小时）", AutoScale.red_3, AutoScale.colorEnd));
                        msGBox.ok_btn.GetComponentInChildren<Text>().text = "确定";
                        msGBox.ok_btn.onClick.RemoveAllListeners();
                        msGBox.ok_btn.onClick.AddListener(() =>
                        {
                            msGBox.gameObject.SetActive(false);
                        });
                    }

                    msGBox.gameObject.SetActive(true);
                    return;
                }
                core.autoGuaji.speed = AutoGuaji.DOUBESPEED;
            }
            else
            {
                core.autoGuaji.speed = AutoGuaji.NORMALSPEED;
            }
        });
        // KBEngine binds the "show" event to show(string) by method name, so the name and the
        // method must stay in step. OnDestroy removes this registration.
        KBEngine.Event.registerOut("show",this, "show");

        skll_1_btn.onClick.AddListener(()=> {
            core.playSkill(1);
        });

        skll_2_btn.onClick.AddListener(() => {
            core.playSkill(2);
        });



        FindObjectOfType<DoorManage>().setKey2(key_btn, () => {
            test_btn.transform.localPosition = new Vector3(242f, 101f,0f);
            Core.instanse.istest = true;
        });
        // After 5 seconds every click listener on key_btn is removed, so the setKey2 callback
        // above can only fire during that window.
        StartCoroutine(SetTimeOut.CallWithDelay(5f, () => { key_btn.onClick.RemoveAllListeners(); }));

    }

    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }


    public void onProChanged()
    {
        wuli_txt.text = core.wuli.ToString();
            // Level n reads row n-1 of sheet0, so level 1 reads row 0 and level 99 reads row 98.
            // Any level above 99 reads row 99. The row's col_2 is shown as the total. The zhili,
            // tonglu and skill levels use the same lookup.
            wuli_total_txt.text = Excel.sheet0.instanse.datas[core.wuli_level>99?99:core.wuli_level-1].col_2.ToString();
        wuli_display_txt.text = string.Format("武力 {0}", core.wuli_level);
        // The label is formatted first and then passed whole, number included, through
        // Util.toLanuage; the other labels below follow the same order.
        wuli_display_txt.text = Util.toLanuage(wuli_display_txt.text);
        zhili_txt.text = core.zhili.ToString();
            zhili_total_txt.text = Excel.sheet0.instanse.datas[core.zhili_level > 99 ? 99 : core.zhili_level - 1].col_2.ToString();
        zhili_display_txt.text = string.Format("智力 {0}", core.zhili_level);
        zhili_display_txt.text = Util.toLanuage(zhili_display_txt.text);
        tonglu_txt.text = core.tonglu.ToString();
            tonglu_total_txt.text = Excel.sheet0.instanse.datas[core.tonglu_level > 99 ? 99 : core.tonglu_level - 1].col_2.ToString();
        tonglu_display_txt.text = string.Format("统率 {0}", core.tonglu_level);
        tonglu_display_txt.text = Util.toLanuage(tonglu_display_txt.text);

        bingli_total_txt.text = core.binglitotal.ToString();
        bingli_txt.text = core.bingli.ToString();
        moulue_total_txt.text = core.moulutotal.ToString();
        moulue_txt.text = core.moulu.ToString();
        attack_total_txt.text = core.attacktotal.ToString();
        attack_txt.text = core.attack.ToString();
        defend_total_txt.text = core.defendtotal.ToString();
        defend_txt.text = core.defend.ToString();
        // TimeSpan shows the seconds as hours, minutes and seconds, so 3700 appears as 01:01:40.
        dpTime_txt.text = string.Format("剩余时间：{0}", System.TimeSpan.FromSeconds(core.autoGuaji.doubleSpeed_time));
        dpTime_txt.text = Util.toLanuage(dpTime_txt.text);
        // Unlike the level lookups, the stage indexes sheet3 by core.guanka with no -1 offset.
        // col_2 is the stage label and col_4 is the total shown beside guankaTimes.
        guanka_txt.text = string.Format("当前关卡：{0}",Excel.sheet3.instanse.datas[core.guanka].col_2);
        guanka_txt.text = Util.toLanuage(guanka_txt.text); 
        guankaTime_txt.text = core.guankaTimes.ToString();
        guankaTime_total_txt.text = Excel.sheet3.instanse.datas[core.guanka].col_4.ToString();

        coin_txt.text = string.Format("钱币：{0}",core.coin.ToString());
        coin_txt.text = Util.toLanuage(coin_txt.text);
        qianneng_txt.text = string.Format("潜能：{0}", core.qianneng.ToString());
        qianneng_txt.text = Util.toLanuage(qianneng_txt.text);


        // The enemy texts are refreshed only while the panel is visible, so a hidden panel keeps
        // its last values.
        difang_object.SetActive(core.difang.dfIndex>0);
        if (difang_object.activeSelf)
        {
            difang_name_txt.text = core.difang.dfName;
            difang_bingli_total_txt.text = core.difang.bingli_total.ToString();
            difang_bingli_txt.text = core.difang.bingli.ToString();
            difang_attack_total_txt.text = core.difang.attack_total.ToString();
            difang_attack_txt.text = core.difang.attack.ToString();
            difang_defend_total_txt.text = core.difang.defend_total.ToString();
            difang_defend_txt.text = core.difang.defend.ToString();
        }
        // Both images are reset to sprites[0] on each refresh, so an empty slot keeps that image.
        skll_1_btn.GetComponent<Image>().sprite = sprites[0];
        skll_2_btn.GetComponent<Image>().sprite = sprites[0];

        if (core.curentSkill_1!=null)
        {
            // sheet4 is indexed by the skill's 1-based index. Its col_6 picks the image: 2 selects
            // sprites[0] and any other value selects sprites[1]. The cost shown is the skill's
            // level.
            skll_1_name_txt.text = Excel.sheet4.instanse.datas[core.curentSkill_1.index - 1].col_2;
            skll_1_cost_txt.text = string.Format("消耗谋略：{0}", core.curentSkill_1.level);
            skll_1_exp_txt.text = core.curentSkill_1.exp.ToString();
            skll_1_exp_total_txt.text = Excel.sheet0.instanse.datas[core.curentSkill_1.level > 99 ? 99 : core.curentSkill_1.level - 1].col_2.ToString();
            skll_1_btn.GetComponent<Image>().sprite = sprites[Excel.sheet4.instanse.datas[core.curentSkill_1.index - 1].col_6 == 2 ? 0:1];
        }else
        {
            skll_1_name_txt.text = "空";
            skll_1_cost_txt.text = string.Format("消耗谋略：{0}", 0);
            skll_1_exp_txt.text = "0";
            skll_1_exp_total_txt.text = "100";
        }
        skll_1_cost_txt.text = Util.toLanuage(skll_1_cost_txt.text);

        if (core.curentSkill_2 != null)
        {
            skll_2_name_txt.text = Excel.sheet4.instanse.datas[core.curentSkill_2.index - 1].col_2;
            skll_2_cost_txt.text = string.Format("消耗谋略：{0}", core.curentSkill_2.level);
            skll_2_exp_txt.text = core.curentSkill_2.exp.ToString();
            skll_2_exp_total_txt.text = Excel.sheet0.instanse.datas[core.curentSkill_2.level > 99 ? 99 : core.curentSkill_2.level - 1].col_2.ToString();
            skll_2_btn.GetComponent<Image>().sprite = sprites[Excel.sheet4.instanse.datas[core.curentSkill_2.index - 1].col_6 == 2 ? 0 : 1];
        }
        else
        {
            skll_2_name_txt.text = "空";
            skll_2_cost_txt.text = string.Format("消耗谋略：{0}", 0);
            skll_2_exp_txt.text = "0";
            skll_2_exp_total_txt.text = "100";
        }
        skll_2_cost_txt.text = Util.toLanuage(skll_2_cost_txt.text);

        // Stage change, explore and rest are locked during battle and auto play. Attack and flee stay available.
        upguanka_btn.interactable = !core.isInBattle && !core.autoGuaji.isauto;
        downguanka_btn.interactable = upguanka_btn.interactable;
        tansuo_btn.interactable = upguanka_btn.interactable;
        xiuxi_btn.interactable = upguanka_btn.interactable;
    }

    /// <summary>
    /// Forwards text from the KBEngine "show" event, or from any direct caller, to the scene's
    /// MSGManage.
    /// </summary>
    public void show(string content)
    {
        GameObject.FindObjectOfType<MSGManage>().show(content);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Drives the automatic idle loop. While auto mode is on, each action schedules a Core call after a
 * delay scaled by speed. While it is off, the action only records itself in nextgj, so turning
 * auto back on resumes from it. The isauto flag lives in PlayerPrefs, and its setter also turns
 * off the manual buttons and turns on the double-speed button. A NetWorkTime tick uses up a stored
 * double-speed allowance. Start must run before isauto is set, because the setter uses the buttons
 * it fetches from MainUI.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DORVONIX;

public class AutoGuaji : MonoBehaviour
{
    public Text autoBingli_txt, autoMoulu_txt, autoBingli_total_txt, autoMoulu_total_txt;
    public Button tansuo_btn, attack_btn, taopao_btn, xiuxi_btn, upguanka_btn, downguanka_btn, doubleSpeed_btn;

    /// <summary>
    /// Action recorded while auto was off; empty means nothing has been recorded yet.
    /// </summary>
    string nextgj = "";

    public bool isauto {
        get
        {
            return PlayerPrefs.GetInt("AutoGuajiisauto", 0) > 0;
        }
        set
        {
            // The flag is written first so that the tansuo/attack/xiuxi calls below, which read
            // isauto, schedule real work instead of just recording nextgj.
            PlayerPrefs.SetInt("AutoGuajiisauto", value?1:0);
            tansuo_btn.interactable = !value;
            attack_btn.interactable = tansuo_btn.interactable;
            taopao_btn.interactable = tansuo_btn.interactable;
            xiuxi_btn.interactable = tansuo_btn.interactable;
            upguanka_btn.interactable = tansuo_btn.interactable;
            downguanka_btn.interactable = tansuo_btn.interactable;

            // Double speed can only be toggled while auto mode is on.
            doubleSpeed_btn.interactable = value;
            if (value)
            {
                // With nothing recorded, exploring starts; nextgj stays empty in that case, so the
                // switch below matches no case and nothing is scheduled twice.
                if(nextgj == "")
                {
                    tansuo();
                }
                switch (nextgj)
                {
                    case "attack":
                        attack();
                        break;
                    case "tansuo":
                        tansuo();
                        break;
                    case "xiuxi":
                        xiuxi();
                        break;
                }
            }
        }
    }
    public void attack()
    {
        if (!isauto)
        {
            nextgj = "attack";
            return;
        }
        // Attack waits the full speed delay, while tansuo waits half: 1s vs 0.5s at NORMALSPEED,
        // 0.4s vs 0.2s at DOUBESPEED.
        StartCoroutine(SetTimeOut.CallWithDelay(speed, FindObjectOfType<Core>().attackDifang));
    }
    public void tansuo()
    {
        if (!isauto)
        {
            nextgj = "tansuo";
            return;
        }
        StartCoroutine(SetTimeOut.CallWithDelay(speed/2, FindObjectOfType<Core>().onTansuo));
    }
    public void xiuxi()
    {
        if (!isauto)
        {
            nextgj = "xiuxi";
            return;
        }
        var core = FindObjectOfType<Core>();
        // The condition holds only outside battle while bingli or moulu is below its total; each
        // recovery step adds at most one to each and never passes the totals.
        StartCoroutine(SetTimeOut.CallWithDelayIf(0.1f, delegate ()
        {
            return !core.isInBattle && (core.bingli < core.binglitotal || core.moulu < core.moulutotal);
        }, delegate ()
        {
            if (core.bingli < core.binglitotal)
            {
                core.bingli++;
            }
            if (core.moulu < core.moulutotal)
            {
                core.moulu++;
            }
        }, FindObjectOfType<Core>().onTansuo));
    }
    /// <summary>
    /// Delay multipliers; the smaller DOUBESPEED shortens every scheduled delay.
    /// </summary>
    public static float NORMALSPEED = 1f, DOUBESPEED = 0.4f;
    public float _speed = NORMALSPEED;
    public float speed
    {
        get { return _speed; }
        set { _speed = value; }
    }
    public int doubleSpeed_time
    {
        get
        {
            // The allowance is stored per Core.key, so each save keeps its own count.
            return PlayerPrefs.GetInt(Core.key + "doubleSpeed_time", 0);
        }
        set
        {
            PlayerPrefs.SetInt(Core.key + "doubleSpeed_time", value);
        }
    }
    // Use this for initialization
    void Start()
    {
        var mainUI = FindObjectOfType<MainUI>();
        tansuo_btn = mainUI.tansuo_btn;
        attack_btn = mainUI.attack_btn;
        taopao_btn = mainUI.taopao_btn;
        xiuxi_btn = mainUI.xiuxi_btn;
        upguanka_btn = mainUI.upguanka_btn;
        downguanka_btn = mainUI.downguanka_btn;
        doubleSpeed_btn = mainUI.doubleSpeed_btn;
        // Persisted auto mode is cleared on every start, which also resets the button states.
        isauto = false;

        FindObjectOfType<NetWorkTime>().onTimer.AddListener(delegate 
        {
            // Each tick at double speed uses one unit of allowance, clamped at 0; e.g. an
            // allowance of 1 drops to 0 and the check below returns to normal speed in the same
            // tick.
            if (speed == DOUBESPEED)
            {
                doubleSpeed_time--;
                doubleSpeed_btn.GetComponent<SwitchIMage>().isTrue = false;
                doubleSpeed_time = Mathf.Max(0, doubleSpeed_time);
            }
            if (doubleSpeed_time <= 0)
            {
                speed = NORMALSPEED;
                doubleSpeed_btn.GetComponent<SwitchIMage>().isTrue = true;
            }
        });
        // A disconnect drops back to normal speed without using up the allowance.
        FindObjectOfType<NetWorkTime>().onDisconnect.AddListener(delegate 
        {
            speed = NORMALSPEED;
            doubleSpeed_btn.GetComponent<SwitchIMage>().isTrue = true;
        });
    }
    
    // Update is called once per frame
    void Update()
    {

    }
}

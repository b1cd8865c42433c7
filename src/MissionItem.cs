/*
 * Binds one row of the mission list to Core.instanse.missions[idx]. A row whose mission index is 0
 * or less is drawn as locked and offers to buy the next mission slot. Any other row shows the
 * mission's title with progress, its reward and two claim buttons: one pays the reward, the other
 * pays it twice after a rewarded video. Each claim or unlock changes Core, saves the whole list
 * through Mission.saveMissions and asks MissionManage to rebuild the cells.
 */
using UnityEngine;
using UnityEngine.UI;
using DORVONIX;

public class MissionItem : MonoBehaviour
{
    public int index;
    public Text title_txt;
    public Text desc_txt;
    public Text desc1_txt;
    public Button buy_btn;
    public Button take_btn;
    public Button take2_btn;
    public Mission mission;
    int idx;
    /// <summary>
    /// Handlers are cleared and added again on every bind, since a cell can be bound more than once
    /// and would otherwise stack listeners.
    /// </summary>
    void ScrollCellIndex(int idx)
    {
        buy_btn.onClick.RemoveAllListeners();
        this.idx = idx;
        mission = Core.instanse.missions[idx];
        index = mission.index;
        if(mission.index <= 0) // empty
        {
            initEmpty();
          return;  
        }
        buy_btn.gameObject.SetActive(false);
        take_btn.gameObject.SetActive(true);
        take2_btn.gameObject.SetActive(true);
        title_txt.text = mission.missionName;
        // green_3 is used once the mission is complete and red_3 before that; the chosen string
        // opens the span that the literal </color> closes.
        string color = mission.isComplete? AutoScale.green_3:AutoScale.red_3;

        if(mission.type2_index>0)
        {
            // For an item requirement, the item name is followed by held/required, so holding 4 of
            // 10 adds "4/10".
            title_txt.text += string.Format("{0}  {3} {1}/{2}</color>",Bag.rowDataOf(mission.type2_index).col_2, Core.instanse.numBagOf(mission.type2_index), mission.type2_num,color);
        }
        if (mission.type > 0)
        {
            // mission.type is printed as the target for mission.num, for example (3/5).
            title_txt.text += string.Format("{2}（{0}/{1}）</color>",mission.num, mission.type,color);
        }
        title_txt.text = Util.toLanuage(title_txt.text);
        desc_txt.text = Util.toLanuage(string.Format(mission.effect_type==1?"奖励：{0}钱币":"奖励：{0}潜能", mission.effect_num));
        take_btn.interactable = mission.isComplete;
        take2_btn.interactable = mission.isComplete;
        take_btn.onClick.RemoveAllListeners();
        take2_btn.onClick.RemoveAllListeners();
        // The listeners read the mission field at click time, so they act on whatever mission the
        // cell holds then. isComplete is checked again here.
        take_btn.onClick.AddListener(()=> {
            if (!mission.isComplete) return;
            if (mission.type2_index > 0)
            {
                Core.instanse.removeBag(Core.instanse.getBagOf(mission.type2_index), mission.type2_num);
            }
            // A claim takes the required items and clears the count. Coin is paid for effect_type
            // 1 and qianneng for 2. Any other type pays nothing, but the list is still saved.
            mission.num = 0;
            if (mission.effect_type == 1) { Core.instanse.coin += mission.effect_num; GameObject.FindObjectOfType<MSGManage>().show(string.Format("钱币+{0}", mission.effect_num)); }
            else if (mission.effect_type == 2) { Core.instanse.qianneng += mission.effect_num; GameObject.FindObjectOfType<MSGManage>().show(string.Format("潜能+{0}", mission.effect_num)); }
            Mission.saveMissions(Core.instanse.missions);
            FindObjectOfType<MissionManage>().RefillCells();
        });
        take2_btn.onClick.AddListener(() => {
            if (!mission.isComplete) return;
            // onVideoComplete is cleared before the new handler is added, so only this row's claim
            // runs when the video ends. That claim doubles the reward, turning 50 into 100.
            FindObjectOfType<YPAds>().loadRewardedVideo();
            FindObjectOfType<YPAds>().onVideoComplete.RemoveAllListeners();
            FindObjectOfType<YPAds>().onVideoComplete.AddListener(()=>{
                if (mission.type2_index > 0)
                {
                    Core.instanse.removeBag(Core.instanse.getBagOf(mission.type2_index), mission.type2_num);
                }
                mission.num = 0;
                if (mission.effect_type == 1) { Core.instanse.coin += mission.effect_num * 2; GameObject.FindObjectOfType<MSGManage>().show(string.Format("钱币+{0}", mission.effect_num * 2)); }
                else if (mission.effect_type == 2) { Core.instanse.qianneng += mission.effect_num * 2; GameObject.FindObjectOfType<MSGManage>().show(string.Format("潜能+{0}", mission.effect_num * 2)); }
                Mission.saveMissions(Core.instanse.missions);
                FindObjectOfType<MissionManage>().RefillCells();
            });
        });

    }
    /// <summary>
    /// On a locked row only the unlock button is shown, labelled from the price table.
    /// </summary>
    void initEmpty()
    {
        title_txt.text = "？？？" ;
        desc_txt.text = Util.toLanuage("解锁开放任务列表");
        buy_btn.gameObject.SetActive(true);
        take_btn.gameObject.SetActive(false);
        take2_btn.gameObject.SetActive(false);
        // The label's price is picked by idx-4 and the charged one by the slot unlocked, so rows 0
        // to 3 must never be locked: slot 4 costs 5000 and slot 11 costs 40000000, and 12 or above
        // is out of range. The three copies of the price table must stay identical.
        buy_btn.GetComponentInChildren<Text>().text = Util.toLanuage(string.Format("解锁\n{0}钱币",new int[] { 5000, 60000, 700000, 8000000, 10000000, 20000000,30000000,40000000 }[idx-4]));
        buy_btn.onClick.RemoveAllListeners();
        buy_btn.onClick.AddListener(()=> {
            if(Core.instanse.coin< new int[] { 5000, 60000, 700000, 8000000, 10000000, 20000000,30000000,40000000 }[Core.instanse.missionCount-4])
            {
                FindObjectOfType<MSGManage>().show("钱币不足");
                return;
            }
            Core.instanse.coin -= new int[] { 5000, 60000, 700000, 8000000, 10000000, 20000000, 30000000, 40000000 }[Core.instanse.missionCount-4];
            // The next slot in order (missionCount-1) is unlocked, at its price, whichever locked
            // cell was clicked. Random.Range with ints excludes the upper bound, giving 3 to sheet5 Count.
            Core.instanse.missionCount++;
            Mission.reset(Core.instanse.missions[Core.instanse.missionCount-1],Random.Range(3,Excel.sheet5.instanse.datas.Count+1));
            Mission.saveMissions(Core.instanse.missions);
            FindObjectOfType<MissionManage>().RefillCells();
            FindObjectOfType<MSGManage>().show("解锁成功");
        });
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

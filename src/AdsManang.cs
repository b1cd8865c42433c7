using UnityEngine;
using Excel;
using UnityEngine.UI;
public class AdsManang : MonoBehaviour
{
    public Button play_btn;
    // Start is called before the first frame update

    public int adsTimes {
        // Persisted across sessions and 0 when never set.
        get { return PlayerPrefs.GetInt("adsTimes"); }
        set { PlayerPrefs.SetInt("adsTimes", value); }
    }
    void Start()
    {
        play_btn.onClick.AddListener(() => {
            playAds();
        });
        FindObjectOfType<YPAds>().onVideoClose.AddListener(onAdsClose);

    }
    //excel 前端有表 service有数据
    public void onAdsCallback()
    {
        var id = DORVONIX.Util.ramdon(1, 4);
        var num = DORVONIX.Util.ramdon(1, 11);
        Core.instanse.addBag(id, num);
        // id-1 turns the item id into a zero-based index into col_2s.
        FindObjectOfType<DORVONIX.MSGManage>().show(string.Format("获得 {0} X {1}", Excel.sheet2.instanse.col_2s[id-1], num));

        play_btn.interactable = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void onAdsClose()
    {
        play_btn.interactable = true;
    }

    void playAds()
    {
        // A value above nine is refused, so at most ten plays a day; Core resets the counter daily.
        if (adsTimes > 9)
        {
            FindObjectOfType<DORVONIX.MSGManage>().show("请明天继续观看");
            return;
        }
        if (Core.instanse.isBagMax)
        {
            FindObjectOfType<DORVONIX.MSGManage>().show("背包已满");
            return;
        }
        // Cleared first so a single reward adds items only once.
        FindObjectOfType<YPAds>().onVideoComplete.RemoveAllListeners();
        FindObjectOfType<YPAds>().onVideoComplete.AddListener(onAdsCallback);
        FindObjectOfType<YPAds>().loadRewardedVideo();
        // Disabled until the ad closes (onAdsClose) or rewards (onAdsCallback).
        play_btn.interactable = false;
        adsTimes++;
    }
}

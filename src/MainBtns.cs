/*
 * Wires the menu buttons to UIControle panel switching by name, and relabels them through
 * Util.toLanuage when the language toggle changes. The shop button is gated: while maxguanka is
 * under 10 and the shop is locked, it opens the message box with the unlock terms instead of the
 * shop.
 */
using UnityEngine.UI;
using DORVONIX;
using UnityEngine;

public class MainBtns : MonoBehaviour {
	public Button main_btn;
	public Button bag_btn;
	public Button skill_btn;
	public Button shop_btn;
	public Button mission_btn;
	public Button system_btn;
	// Use this for initialization
	void Start () {
		UIControle uiContr = FindObjectOfType<UIControle>();
		main_btn.onClick.AddListener(()=>{
            uiContr.setCurrentUIByName(nameof(MainUI));
		});
		bag_btn.onClick.AddListener(()=>{
			uiContr.setCurrentUIByName("bag");
		});
		skill_btn.onClick.AddListener(()=>{
			uiContr.setCurrentUIByName("skill");
		});
		shop_btn.onClick.AddListener(()=>{
            // The shop opens when maxguanka is 10 or more, or once isShopOpen has been set by the
            // unlock below.
            if(Core.instanse.maxguanka < 10&&!Core.instanse.isShopOpen)
            {
                MsGBox msGBox = FindObjectOfType<MainUI>().msGBox;
                msGBox.init(string.Format(@"解锁条件：1、需要{0}武力之果X10、智力之果X10和统率之果X10{1} 
                 2、关卡董卓讨伐战1",AutoScale.red_3,AutoScale.colorEnd));
                // Items 1, 2 and 3 must each be held with num above 9, so at least 10; counts of
                // 12, 10 and 9 fail. iscan is fixed when the box opens and is captured by the
                // listener.
                bool iscan = Core.instanse.getBagOf(1) != null && Core.instanse.getBagOf(1).num > 9;
                iscan = iscan && Core.instanse.getBagOf(2) != null && Core.instanse.getBagOf(2).num > 9 ;
                iscan = iscan && Core.instanse.getBagOf(3) != null && Core.instanse.getBagOf(3).num > 9 ;
                msGBox.ok_btn.GetComponentInChildren<Text>().text = iscan ? "解锁" : "确定";
                // The box comes from MainUI and is reused, so earlier handlers are removed before
                // this one is added.
                msGBox.ok_btn.onClick.RemoveAllListeners();
                msGBox.ok_btn.onClick.AddListener(delegate () {
                    msGBox.gameObject.SetActive(false);
                    if (iscan)
                    {
                        // Takes 10 of each item and sets isShopOpen, so later clicks go straight
                        // to the shop.
                        Core.instanse.removeBag(Core.instanse.getBagOf(1), 10);
                        Core.instanse.removeBag(Core.instanse.getBagOf(2), 10);
                        Core.instanse.removeBag(Core.instanse.getBagOf(3), 10);
                        Core.instanse.isShopOpen = true;
                        FindObjectOfType<MSGManage>().show("解锁商店成功");
                    }
                });
            } else {
                uiContr.setCurrentUIByName("shop");
            }
		});
		mission_btn.onClick.AddListener(()=>{
			uiContr.setCurrentUIByName("mission");
		});
		system_btn.onClick.AddListener(()=>{
			uiContr.setCurrentUIByName("system");
		});
        // Runs on every toggle change whatever its value; Util.toLanuage decides the resulting
        // text.
        FindObjectOfType<OnLanuage>().GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) {
            main_btn.GetComponent<Text>().text = Util.toLanuage("首页");
            bag_btn.GetComponent<Text>().text = Util.toLanuage("背包");
            skill_btn.GetComponent<Text>().text = Util.toLanuage("学习");
            shop_btn.GetComponent<Text>().text = Util.toLanuage("商店");
            mission_btn.GetComponent<Text>().text = Util.toLanuage("任务");
            system_btn.GetComponent<Text>().text = Util.toLanuage("系统");
        });
    }

    // Update is called once per frame
    void Update () {
	
	}
}

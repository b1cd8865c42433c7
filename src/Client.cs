/*
 * Attaches itself and the AutoGuaji instance to the scene's Core at Start. It then relays change
 * notices to the UI managers, finding each one with a fresh scene search on every call.
 */
using UnityEngine;
using KBEngine;

public class Client : MonoBehaviour {
    public Core core;
	// Use this for initialization
	void Start () {
        core = FindObjectOfType<Core>();
        core.client = this;
        core.autoGuaji = FindObjectOfType<AutoGuaji>();
    }

    // Update is called once per frame
    void Update () {
        
	}
    public void addBattleText(string content) {
        FindObjectOfType<MainUI>().textControl.addContent(content);
    }

    public void onBagsChanged()
    {
        FindObjectOfType<BagMange>().RefillCells();
    }
    public void onSkillsChanged()
    {
        FindObjectOfType<SkillManage>().RefillCells();
    }
    public void onShopChanged() {
        FindObjectOfType<ShopManage>().RefillCells();
    }
    public void onMissionChanged() {
        FindObjectOfType<MissionManage>().RefillCells();
    }

}

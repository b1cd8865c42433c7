/*
 * Drives an admin panel that sends player queries and recharges to the server through the
 * account's base entity. It lists the text the server returns through the "print" event in a
 * recycling scroll view, and the list grows with each message until the next query clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class AdminiManage : MonoBehaviour
{
    public Button about_btn;
    public Button send_btn;
    public Dropdown gn_dd;
    public InputField id_input;
    public InputField title_input;
    public InputField content_input;
    public List<string> contents;
    public LoopScrollRect scrollPlane;
    // Start is called before the first frame update
    void Start()
    {
        title_input.text = "充值信息";
        content_input.text = "钱币+100";
        about_btn.onClick.AddListener(() =>
        {
            contents = new List<string>();
            // Pulls a run of digits from the typed id; UInt64.Parse throws if what comes back is
            // not a valid unsigned number.
            var dbid = UInt64.Parse(DORVONIX.Util.get(id_input.text, @"\d+", 0));
            UserManage.account.baseEntityCall.aboutPlayer(dbid);
        });

        send_btn.onClick.AddListener(() =>
        {
            var dbid = UInt64.Parse(DORVONIX.Util.get(id_input.text, @"\d+", 0));
            UserManage.account.baseEntityCall.chongzhi(dbid, gn_dd.captionText.text, title_input.text, content_input.text);
            id_input.text = "";
        });

        // Account.print fires this event, so each server reply reaches onprint.
        KBEngine.Event.registerOut("print", this, "onprint");

    }

    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }

    public void onprint(string content)
    {
        contents.Add(content);
        if (gameObject.activeSelf)
        {
            RefillCells();
        }
    }


    //刷新滚动列表
    public void RefillCells()
    {
   
        scrollPlane.totalCount = contents.Count;
        scrollPlane.RefillCells();
        scrollPlane.verticalScrollbar.value = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }
}

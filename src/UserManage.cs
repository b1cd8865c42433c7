/*
 * Connects the account panel to KBEngine server events. Start hides the account-only buttons,
 * registers handlers by method name and wires buttons that act through the current Account. That
 * Account is read fresh from KBEngineApp.app.player() each time, so the handlers return early when
 * it is null. Losing the connection resets the panel and calls loginControl.login. Property and
 * mode changes reveal upload, download and the mode-1000 admin controls. OnDestroy deregisters so
 * the event system stops calling this object.
 */
using KBEngine;
using SG;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DORVONIX;
using Event = KBEngine.Event;

public class UserManage : MonoBehaviour
{
    public GameObject loginregistPlane, nickPlane;

    public Text id_txt, nick_txt;
    public LoginControl loginControl;
    public Button login_btn, regist_btn, upload_btn, download_btn,changNick_btn;
    public InputField changNick_input;
    public Button manage_btn;
    public GameObject manage_obj;

    public Button test_btn;

    public AdminiManage _adminiManage;
    public LoopScrollRect scrollPlane;
    // Use this for initialization
    void Start()
    {
        upload_btn.gameObject.SetActive(false);
        download_btn.gameObject.SetActive(false);
        manage_btn.gameObject.SetActive(false);
        manage_obj.SetActive(false);

        test_btn.gameObject.SetActive(false);
        // The third argument is the method name to call, so renaming a handler needs the matching
        // string changed too.
        Event.registerOut("onDisconnected", this, "onDisconnected");
        Event.registerOut("onConnectionState", this, "onConnectionState");
        Event.registerOut("onKicked", this, "onKicked");

        Event.registerOut("Accountinit", this, "onaccountInit");
        
        Event.registerOut("onProChanged", this, "onProChanged");
        Event.registerOut("onModeChanged", this, "onModeChanged");
        Event.registerOut("onMailsChanged", this, "RefillCells");
        Event.registerOut("onchongzhi", this, "onchongzhi");


        FindObjectOfType<UIControle>().onSwitchUI.AddListener(delegate
        {
            if (FindObjectOfType<UIControle>().currentUIName == name)
            {
                RefillCells();
            }
        });

        changNick_btn.onClick.AddListener(delegate 
        {
            if(account == null)
            {
                return;
            }
            // An empty nickname is ignored, and the panel closes only after a name is sent.
            if (changNick_input.text == "")
            {
                return;
            }
            account.baseEntityCall.setNickName(changNick_input.text);
            nickPlane.SetActive(false);
        });
        
        upload_btn.onClick.AddListener(delegate
        {
            if (account == null)
            {
                return;
            }
            FindObjectOfType<Core>().uploadData();
            FindObjectOfType<UIControle>().setCurrentUIByName("");
        });
        download_btn.onClick.AddListener(delegate
        {
            if (account == null)
            {
                return;
            }
            // Server data is requested under the same Core.key used locally.
            account.baseEntityCall.loadData(Core.key);
            FindObjectOfType<UIControle>().setCurrentUIByName("");
        });
        manage_btn.onClick.AddListener(delegate 
        {
            // Toggles the admin list and refills it only when it becomes visible.
            manage_obj.SetActive(!manage_obj.activeSelf);
            if (manage_obj.activeSelf)
            {
                adminiManage.RefillCells();
            }
        });
    }
    void OnDestroy()
    {
        Event.deregisterOut(this);
    }
    public static Account account
    {
        get { return KBEngineApp.app.player() as Account; }
    }
    public static AdminiManage adminiManage
    {
        // Looks up the UserManage in the scene on every access.
        get { return FindObjectOfType<UserManage>()._adminiManage; }
    }
    public static bool isconnect
    {
        get
        {
            // Only checks that the app object exists, not that a player is logged in.
            return KBEngineApp.app != null;
        }
    }
    public void onaccountInit()
    {
        loginregistPlane.SetActive(false);
        // The nickname prompt stays open while the account has no nickname.
        nickPlane.SetActive(account.nickName == "");
    }
    public void onProChanged()
    {
        id_txt.text = string.Format("ID:{0}", account.dbid);
        nick_txt.text = string.Format("呢称:{0}", account.nickName);
        nickPlane.SetActive(account.nickName == "");
        upload_btn.gameObject.SetActive(true);
        download_btn.gameObject.SetActive(true);
    }
    public void onModeChanged()
    {
        // Only mode 1000 sees the admin and test buttons.
        manage_btn.gameObject.SetActive(account.mode == 1000);
        manage_obj.SetActive(false);
        test_btn.gameObject.SetActive(account.mode == 1000);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void onDisconnected()
    {
        // Starts a new login and clears everything shown for the old account.
        loginControl.login();
        id_txt.text = "ID:";
        nick_txt.text = "呢称:";

        upload_btn.gameObject.SetActive(false);
        download_btn.gameObject.SetActive(false);
        manage_btn.gameObject.SetActive(false);
        manage_obj.SetActive(false);

        test_btn.gameObject.SetActive(false);
    }
    public void onConnectionState(bool suscce)
    {
        if (suscce)//成功
        {
            print("连接成功");
            
        }
        else
        {
            onDisconnected();
            
            print("连接失败");
        }
    }
    public void onKicked(ushort retcode)
    {
        print("onKicked:" + retcode);
    }
    void OnApplicationFocus(bool focus)
    {
        // On Android only, regaining focus without an app is treated as a disconnect.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        if (focus)
        {
            if (KBEngineApp.app == null)
            {
                onDisconnected();
                print("连接中断，正在尝试连接...");
            }
        }
    }
    void OnApplicationQuit()
    {
    }
    public void RefillCells()
    {
        if (account == null)
        {
            return;
        }
        // The list size follows the account's mail count.
        scrollPlane.totalCount = account.mails.Count;
        scrollPlane.RefillCells(0);
    }
    public void onchongzhi(string title,string content)
    {
        // The amount comes from the digits Util.get pulls out of content, and int.Parse throws if
        // none parse. Content naming 钱币 credits coins, content naming 钥匙 credits yaoshi, and
        // anything else is ignored.
        var amount = int.Parse(Util.get(content, "\\d+"));
        if (content.Contains("钱币"))
        {
            Core.instanse.coin += amount;
            return;
        }
        if (content.Contains("钥匙"))
        {
            Core.instanse.yaoshi += amount;
            return;
        }
    }
}

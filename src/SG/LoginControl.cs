/*
 * Runs the login screen. Start registers KBEngine callbacks by method name, wires the button to
 * login and fills the inputs from PlayerPrefs. login sends the typed credentials through the
 * KBEngine singleton and disables the button. The server's answer arrives through onaccountInit,
 * onLoginFailed or onVersionNotMatch, which report through MSGManage. OnDestroy removes the
 * registrations.
 */
using KBEngine;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DORVONIX;

namespace SG { 
public class LoginControl : MonoBehaviour
{
    string key ="LoginControl";
   string serverIP ;
   public InputField account_input;
   public InputField password_input;
   public Button login_btn;
    // Start is called before the first frame update
    void Start()
    {
        serverIP = FindObjectOfType<KBEMain>().ip;
        // Callbacks are found by method name, so these strings must match the public methods below
        // exactly.
        KBEngine.Event.registerOut("Accountinit", this, "onaccountInit");
        KBEngine.Event.registerOut("onLoginFailed", this, "onLoginFailed");
        KBEngine.Event.registerOut("onVersionNotMatch", this, "onVersionNotMatch");
        login_btn.onClick.AddListener(login);
        account_input.text = PlayerPrefs.GetString(key+ "account");
        password_input.text = PlayerPrefs.GetString(key + "password");
        login_btn.interactable = true;
    }
    public void onVersionNotMatch(string clientVersion,string serverVersion)
    {
        print("请下载最新版本");
        FindObjectOfType<MSGManage>().show("请下载最新版本");
        login_btn.interactable = true;
        print(string.Format("clientVersion:{0}  serverVersion:{1}", clientVersion, serverVersion));
    }
    public void on_account_input() {
        password_input.text = "";
    }
    private void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }
    void Update()
    {
        
    }

    string account {
        get => account_input.text;
        set {
            account_input.text = value;
            PlayerPrefs.SetString(key+ "account", value);
        }
    }
    string password { get => password_input.text;
        set {
            password_input.text = value;
            //密码不保存在本地, 旧版本保存的也删掉
            PlayerPrefs.DeleteKey(key + "password");
        }
    }

    public void login() {
        //基本信息
        string accountName = account;
        string password = this.password;
       // An empty account or password sends nothing and leaves the button as it is.
       if (accountName == "" || password == "") { 
            return;
        }
        // Stays disabled until onLoginFailed or onVersionNotMatch re-enables it; a successful
        // login leaves it off.
        login_btn.interactable = false;
        KBEngine.KBEngineApp.getSingleton().login(accountName, password, Encoding.UTF8.GetBytes(Core.key));
    }
    public void onaccountInit() {
        // Assigning through the properties saves the account to PlayerPrefs and removes any stored
        // password.
        account = account_input.text;
        password = password_input.text;
        
        KBEngine.KBEngineApp.getSingleton().player();
        FindObjectOfType<MSGManage>().show("登陆成功");
        UserManage.account.baseEntityCall.setGameName(Core.key);
    }
    public void onLoginFailed(ushort failedcode, byte[] serverdatas)
    {
        // Codes 4 and 23 are shown as wrong credentials, and every other code as the loading
        // message.
        if (failedcode == 4 || failedcode == 23)
        {
            FindObjectOfType<MSGManage>().show("用户名或密码错误");
        }
        else
        {
            FindObjectOfType<MSGManage>().show("资源努力加载中");
        }
        login_btn.interactable = true;
    }
}

}

/*
 * Drives the account sign-up form. SendEmail validates the address, mails a six-digit code and
 * remembers both the code and the address. regist accepts only when both still match the form,
 * then asks KBEngine to create the account and disables the button. The server reply arrives in
 * onCreateAccountResult, which is registered in Start and deregistered in OnDestroy; it reports
 * the outcome and re-enables the button.
 */
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using DORVONIX;
using KBEngine;
using System.Text;

public class CreateControl : MonoBehaviour
{
    public InputField account_input;
    public InputField password_input;
    public InputField passwordAgain_input;
    public InputField mail_input;
    public InputField checkdata;
    string _checkdata;
    string _checkmail;
    public Button send_btn;
    public Button regist_btn;
    public static string smtpHost = "smtp.qq.com";
    public static int smtpPort = 25;

    private bool ismail(string eMail)
    {
        // The local part is word characters, hyphens and dots. After the @ comes either a
        // bracketed numeric prefix or dotted labels, ending in two to four letters or one to three
        // digits.
        string pattern = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        if (!Regex.IsMatch(eMail, pattern))
        {
            return false;
        }
        return true;
    }

    private static int secureRange(int min, int max)
    {
        byte[] bytes = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(bytes);
        }
        uint value = System.BitConverter.ToUInt32(bytes, 0);
        // With min 100000 and max 999999 the remainder spans 0 to 899998, giving codes 100000 to
        // 999998; max itself never comes out.
        return min + (int)(value % (uint)(max - min));
    }

    public void on_account_input()
    {
        // Any edit to the account clears the typed password, so it must be entered again.
        password_input.text = "";
    }

    void Start()
    {
        regist_btn.onClick.AddListener(regist);
        send_btn.onClick.AddListener(SendEmail);
        KBEngine.Event.registerOut("onCreateAccountResult", this, "onCreateAccountResult");
    }

    public void SendEmail()
    {
        if (!ismail(mail_input.text))
        {
            FindObjectOfType<MSGManage>().show("邮箱格式不正确");
            return;
        }
        //构造一个Email的类
        using MailMessage mailObj = new MailMessage();
        // 发送人邮箱
        mailObj.From = new MailAddress("sender@mail.example");
        // The code and address are stored before sending, so a new request replaces the previous
        // code even if Send then throws.
        _checkdata = secureRange(100000, 999999).ToString();
        _checkmail = mail_input.text;
        // 接收者
        mailObj.To.Add(mail_input.text);
        //邮件标题
        mailObj.Subject = "文字三国100%官方邮件";
        //邮件内容
        mailObj.Body = string.Format("帐号注册验证码  {0}", _checkdata);

        //设置邮箱属性 邮箱服务器地址
        using SmtpClient sc = new SmtpClient(smtpHost, smtpPort);
        //邮箱密码取自环境变量SMTP_PASSWORD, 不写在代码里
        sc.Credentials = new NetworkCredential("sender@mail.example", System.Environment.GetEnvironmentVariable("SMTP_PASSWORD"));
        //发送邮件
        sc.Send(mailObj);
        FindObjectOfType<MSGManage>().show("验证码发送成功");
    }

    public void regist()
    {
        if (account_input.text == "")
        {
            FindObjectOfType<MSGManage>().show("帐号不能为空");
            return;
        }
        if (password_input.text != passwordAgain_input.text)
        {
            FindObjectOfType<MSGManage>().show("密码不一致");
            return;
        }
        // _checkdata starts as null, not empty, so a code typed before any was sent passes this
        // check and fails the next one.
        if (checkdata.text == "" || _checkdata == "")
        {
            FindObjectOfType<MSGManage>().show("验证码不能为空");
            return;
        }
        // Comparing the address rejects a mail field that was changed after the code was sent.
        if (checkdata.text != _checkdata || mail_input.text != _checkmail)
        {
            FindObjectOfType<MSGManage>().show("验证码不正确");
            return;
        }
        regist_btn.interactable = false;
        KBEngineApp.getSingleton().createAccount(account_input.text, password_input.text, System.Text.Encoding.UTF8.GetBytes(mail_input.text));
    }

    public void onCreateAccountResult(ushort failedcode, byte[] serverdatas)
    {
        if (failedcode == 0)
        {
            FindObjectOfType<MSGManage>().show("帐号创建成功");
        }
        else
        {
            // Every nonzero failedcode produces this same message.
            FindObjectOfType<MSGManage>().show("邮箱或帐号已注册");
        }
        regist_btn.interactable = true;
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }

}

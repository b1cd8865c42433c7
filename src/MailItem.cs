/*
 * Shows one mail from the account's list. On confirm it sends Core.key together with the shown
 * title and content to handle_mail.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;

public class MailItem : MonoBehaviour {
    public Text title_txt;
    public Text content_txt;
    public Button ok_btn;
    void ScrollCellIndex(int idx) {
        mail mail = UserManage.account.mails[idx];
        title_txt.text = mail.title;
        content_txt.text = mail.content;
    }

    void Start () {
        ok_btn.onClick.AddListener(delegate ()
        {
            // The mail is identified by its displayed title and content, not by its index.
            UserManage.account.baseEntityCall.handle_mail(Core.key, title_txt.text, content_txt.text);
        });
    }

    // Update is called once per frame
    void Update () {
	
	}
}

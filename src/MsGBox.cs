using UnityEngine;
using UnityEngine.UI;
using DORVONIX;

public class MsGBox : MonoBehaviour
{
    public Text content_txt;
    public Button ok_btn;
    public Button back_btn;
    public static MsGBox instanse;
    // Start is called before the first frame update
    void Start()
    {
        back_btn.onClick.AddListener(()=> {
            gameObject.SetActive(false);
        });
        // instanse stays null until Start has run.
        instanse = this;
    }

    /// <summary>
    /// init always resets the OK label to 确定, so callers that need another label must set it after
    /// calling init.
    /// </summary>
    public void init(string content)
    {
        gameObject.SetActive(true);
        content = Util.toLanuage(content);
        content_txt.text = content;
        ok_btn.GetComponentInChildren<Text>().text = Util.toLanuage("确定");
        content_txt.color = Color.black;
    }

    // Update is called once per frame
    void Update()
    {
    }
}

/*
 * Keeps one persistent instance that watches for a hidden click sequence. Three quick clicks on a
 * first button come first; once setKey2 hands it a second button, three quick clicks there run a
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class DoorManage : MonoBehaviour
{
    static DoorManage _instanse;
    public static DoorManage instanse { get { return _instanse; } }

    public Button key_1_btn;
    int key_1_times;
    private void Start()
    {
        // A second copy removes only this component, leaving the first instance in charge.
        if (_instanse != null)
        {
            Destroy(this);
            return;
        }
        _instanse = this;
        DontDestroyOnLoad(this);

        var pretime = DORVONIX.NetWorkTime.T1970;
        key_1_btn.onClick.AddListener(() => {
            // T1970 marks "no click yet", so the first click times against itself and counts; a
            // pause of one second or more unhooks the button and ends counting.
            pretime = pretime == DORVONIX.NetWorkTime.T1970 ? DateTime.Now : pretime;
            if (DateTime.Now.Subtract(pretime).TotalSeconds < 1)
            {
                key_1_times++;
                pretime = DateTime.Now;
            }
            else
            {
                key_1_btn.onClick.RemoveAllListeners();
            }
        });
    }

    public void setKey2(Button key_btn, UnityAction callback)
    {
        print("DoorManage key1:" + key_1_times);
        // Exactly three first-stage clicks are needed; a fourth quick click raises the count past
        // 3 and blocks this.
        if (key_1_times != 3){
            return;
        }
        key_1_times = 0;
        key_1_btn.onClick.RemoveAllListeners();
        key_1_btn = key_btn;
        key_1_btn.onClick.RemoveAllListeners();

        var pretime = DORVONIX.NetWorkTime.T1970;
        key_1_btn.onClick.AddListener(() =>
        {
            pretime = pretime == DORVONIX.NetWorkTime.T1970 ? DateTime.Now : pretime;
            if (DateTime.Now.Subtract(pretime).TotalSeconds < 1)
            {
                key_1_times++;
                pretime = DateTime.Now;
                if (key_1_times == 3)
                {
                    key_1_btn.onClick.RemoveAllListeners();
                    callback();
                }
            }
            else
            {
                key_1_btn.onClick.RemoveAllListeners();
            }
        });
    }


    // Update is called once per frame
    void Update()
    {

    }
}

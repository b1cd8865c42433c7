/*
 * Loads build-index scene 1 in the background as soon as this component starts, keeping it from
 * activating until the loading display is done. A coroutine moves a percentage label and progress
 * bar toward the load progress one step per frame. Once loading reaches 0.9 it runs the display up
 * to 100 and only then lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DORVONIX;

namespace SG { 
public class LoadManage : MonoBehaviour
{
    private int currentNUM = 0;
    public Text loadState_txt;
    public Text num_txt;
    public int num {
        // The getter keeps no field: it parses the digits back out of the label text, so the label
        // is the counter's only store.
        get => int.Parse( Util.get( num_txt.text,@"\d+"));
        set
        {
            num_txt.text = $"{ value}%";
            proessBar.current = value;
        }
}
    public DORVONIX.ProessBar proessBar;
    void Start()
    {
        startLoad();
    }

    public void startLoad() {
        StartCoroutine( loadScene(1));
    }
    AsyncOperation op;
    public IEnumerator loadScene(int scene) {
       op=  SceneManager.LoadSceneAsync(scene);
        op.allowSceneActivation = false;
        // While allowSceneActivation is false, Unity's progress stops at 0.9, so this loop ends
        // there rather than at 1.
        while (op.progress<0.9f) {
            currentNUM = (int)(op.progress*100);
            while (num<currentNUM) {
                num++;
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }
        currentNUM = 100;
       while ( num<currentNUM) {
            num++;
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;
    }

    void Update()
    {
        
    }
}

}

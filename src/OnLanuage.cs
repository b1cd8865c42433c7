/*
 * Stores the chosen script, "简体" or "繁体", in PlayerPrefs and ties it to a toggle: on means "简体",
 * which is also the default when nothing is saved.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class OnLanuage : MonoBehaviour
{
    public List<Text> texts;
    public static string lanuage {
        get { return PlayerPrefs.GetString("OnLanuagelanuage","简体");}
        set { PlayerPrefs.SetString("OnLanuagelanuage",value); } 
        }
    public void onvaluechange()
    {
        GetComponent<Text>().text = GetComponent<Toggle>().isOn ? "简体" : "繁体";
        lanuage = GetComponent<Toggle>().isOn ? "简体" : "繁体";
    }

    private void Start()
    {
       // Restores the toggle from the saved choice.
       GetComponent<Toggle>().isOn = lanuage== "简体" ? true : false;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Owns the shop scroll list. It rebuilds the list when the UI switches to the panel named like
 * this object, and it updates a refresh countdown on every NetWorkTime tick. RefillCells sizes the
 * list from Core.instanse.shopBags.
 */
using SG;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DORVONIX;

public class ShopManage : MonoBehaviour
{
    public LoopScrollRect scrollPlane;
    public Text refeshtime_txt;
    // Use this for initialization
    void Start()
    {
        FindObjectOfType<Canvas>().GetComponent<UIControle>().onSwitchUI.AddListener(delegate
        {
            if (FindObjectOfType<Canvas>().GetComponent<UIControle>().currentUIName == name)
            {
                RefillCells();
            }
        });
        FindObjectOfType<NetWorkTime>().onTimer.AddListener(delegate
        {
            // Remaining = 3600 - now + shopRefesh_time; e.g. 3600 - 1600 + 1000 = 3000 seconds,
            // shown as 00:50:00.
            refeshtime_txt.text = string.Format("刷新时间：{0}",TimeSpan.FromSeconds(3600 - (int)NetWorkTime.nowTimedelta() + Core.instanse.shopRefesh_time));
        });
    }
    public void RefillCells()
    {
        scrollPlane.totalCount = Core.instanse.shopBags.Count;
        scrollPlane.RefillCells(0);
    }
    // Update is called once per frame
    void Update()
    {

    }
}

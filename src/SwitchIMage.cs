/*
 * Makes a button cycle through its sprites on each click, wrapping from the last back to the
 * first. An unknown sprite gives index -1, so a click shows sprite 0. isTrue reads true for any
 * sprite but the first; setting it shows sprite 1 for true and sprite 0 for false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwitchIMage : MonoBehaviour
{
    public List<Sprite> sprites;
    // Use this for initialization
    void Start()
    {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(delegate
        {
            var idx = sprites.IndexOf(btn.GetComponent<Image>().sprite);
            idx++;
            if (idx > sprites.Count - 1)
            {
                idx = 0;
            }
            btn.GetComponent<Image>().sprite = sprites[idx];
        });
    }
    public bool isTrue
    {
        get
        {
            Button btn = GetComponent<Button>();
            return sprites.IndexOf(btn.GetComponent<Image>().sprite) > 0;
        }
        set
        {
            GetComponent<Button>().GetComponent<Image>().sprite = sprites[value ? 1 : 0];
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}

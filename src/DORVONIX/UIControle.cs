/*
 * Switches between UI panels identified by GameObject name. setCurrentUIByName sends every panel
 * back to its start position and moves the named one onto its parent's x, and currentUIName
 * records the choice. The class also reads and writes the trailing CJK-ideograph run of local_txt
 * and looks up components across the panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace DORVONIX
{
    public class UIControle : MonoBehaviour
    {
        public List<UIItem> uiItems;
        public UnityEvent onSwitchUI;

        public Text local_txt;

        public UIItem currentUI
        {
            get
            {
                foreach (var item in uiItems)
                {
                    if (item.name == currentUIName)
                    {
                        return item;
                    }
                }
                // Falls back to emptyitem when no panel has the stored name.
                return emptyitem;
            }
            set
            {
                currentUIName = value.name;
                value.setCurrentUI();
            }
        }

        public UIItem emptyitem;

        public string currentUIName;

        // Use this for initialization
        void Start()
        {

        }

        public string local
        {
            get
            {
                // Returns the trailing run of characters in U+4E00 to U+9FA5, or an empty string
                // if the text does not end with one.
                return Util.get(local_txt.text, @"[\u4e00-\u9fa5]+$", 0);
            }
            set
            {
                // Replaces only the first such match, searching from index 0.
                local_txt.text = Util.set(local_txt.text, @"[\u4e00-\u9fa5]+$", 0, value);
            }
        }

        public void init()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void setCurrentUIByName(string uiname)
        {
            foreach (var item in uiItems)
            {

                item.resumePosition();
                if (item.name == uiname)
                {
                    currentUI = item;
                }
            }
            // Raised even when no panel matched the name.
            onSwitchUI.Invoke();
        }

        public T getUIData<T>()
        {
            foreach (var item in uiItems)
            {
                T ui = item.GetComponent<T>();
                if (ui != null)
                {
                    return ui;
                }
            }
            return default(T);
        }

        public bool ishome
        {
            get
            {
                // Unity's null check means a missing or destroyed current panel also counts as
                // home.
                if (!currentUI)
                {
                    return true;
                }
                return !currentUI.name.Contains("eventPlane");
            }
        }
    }

}

/*
 * Writes log lines into a fixed pool of Text objects. addContent fills the first hidden one, and
 * when all are in use it clears the whole pool and starts again from the top. The scroll bar is
 * pinned at 0, and the layout is rebuilt on each add.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace DORVONIX
{
    public class TextControl : MonoBehaviour
    {
        public List<Text> content_texts;
        public Scrollbar scrollbar;
        public RectTransform LayoutGroupRect;
        public bool isPrint;

        Text _currentText;
        int numOfRound = 1;
        public void addContent(string value)
        {
           
            Text item = content_texts.Find(text => !text.gameObject.activeSelf);

            // With every entry in use, all are cleared and the call retries, which then picks the
            // first entry. numOfRound keeps counting because only clear resets it. content_texts
            // must not be empty, or the retry repeats without end.
            if (item == null)
            {
                foreach (var toitem in content_texts)
                {
                    toitem.gameObject.SetActive(false);
                    toitem.text = "";
                }
                addContent(value);
                return;
            }
            item.text = Util.toLanuage(value);
            _currentText = item;
            // Logs the value as given, before translation.
            if (isPrint)
            { print(string.Format("{0}:{1}", numOfRound, value)); }

            numOfRound += 1;
            item.gameObject.SetActive(true);

            // Rebuilds at once so the layout group sizes the new line in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(LayoutGroupRect);

        }

        public Text currentText
        {
            get
            {
                return _currentText;
            }
        }

        // Use this for initialization
        void Start()
        {

            scrollbar.onValueChanged.AddListener((num) => { scrollbar.value = 0; });
            init();
        }

        public void init()
        {
            clear();
        }

        public void clear()
        {
            foreach (var item in content_texts)
            {
                item.gameObject.SetActive(false);
                item.text = "";
            }
            numOfRound = 1;
        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}

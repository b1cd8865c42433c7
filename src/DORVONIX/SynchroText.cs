/*
 * Mirrors text from one or two source Text components into this object's own Text. Update fires
 * onupdate every frame, so whichever of the synchroFormat or percentDisplay methods are wired to
 * it rewrite the text each frame. Those methods use the Text cached in Start.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DORVONIX
{
    public class SynchroText : MonoBehaviour
    {
        public Text target;
        public Text target2;
        public string target2_pattern;
        public int target2_i;
        public string connect12 = "/";
        public UnityEvent onupdate; //对象更新

        new private Text text;  //对象

        private void Start()
        {
            text = GetComponent<Text>();
        }

        private void Update()
        {
            onupdate.Invoke();
        }

        public void synchroFormat()
        {
            text.text = target.text;
        }

        public void synchroFormat1()
        {
            text.text = $"{target.text}{connect12}{Util.get(target2.text, target2_pattern, target2_i)}";
        }

        public void synchroFormat3()
        {
            text.text = $"{target.text} {target2.text}级";
        }

        public void synchroFormat2()
        {
            text.text = $"{target.text}{connect12}{target2.text}";
        }

        public void synchroFormat4()
        {
            text.text = Util.get(target2.text, target2_pattern, target2_i);
        }

        public void synchroFormat5()
        {
            text.text = $"{connect12}{target.text}";
        }

        public void percentDisplay()
        {
            // Gives the ratio of target to target2 as a truncated whole percentage: "3" and "8"
            // give 37.5, shown as "37%". float.Parse throws on non-numeric text.
            text.text = $"{(int)(float.Parse(target.text) / float.Parse(target2.text) * 100)}%";
        }
    }
}

/*
 * Drives an Image fill from two Text fields holding integers: total_txt is the maximum, and
 * current_txt, read every Update, is the current value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORVONIX
{
    public class ProessBar : MonoBehaviour
    {

        public Image image;

        public Text total_txt;
        public Text current_txt;

        public int total
        {
            get
            {

                return int.Parse(total_txt.text);
            }
            set
            {

                total_txt.text = value.ToString();
            }
        }

        public int current
        {
            set
            {
                // The value is clamped to 0..total before dividing, so with total 200 a value of
                // 50 gives 0.25 and 250 gives 1.
                value = Mathf.Clamp(value, 0, total);
                image.fillAmount = (value * 1f) / (total * 1f);
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            current = int.Parse(current_txt.text);
        }

    }

}

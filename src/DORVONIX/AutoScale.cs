/*
 * Stretches the attached transform along X and/or Y by how far the screen's aspect ratio differs
 * from a design aspect of gameWidth by gameHeight. It also holds static rich-text color tags for
 * Unity UI Text. Start forces the WebGL window to the design size and then captures both ratios
 * once. Update reapplies the scale every frame from those cached values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORVONIX
{
    public class AutoScale : MonoBehaviour
    {
        public float gameWidth = 960;
        public float gameHeight = 640; //效果图片的宽高

        public bool canScaleX;
        public bool canScaleY;

        /// <summary>
        /// Screen aspect (width over height) and design aspect, both fixed in Start, so Update
        /// never sees a later resolution change.
        /// </summary>
        private float swsh;
        private float gwgh;

        // Use this for initialization
        void Start()
        {
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                Screen.SetResolution((int)gameWidth, (int)gameHeight, false);
            }
            swsh = Screen.width * 1f / Screen.height;
            gwgh = gameWidth / gameHeight;
        }

        // Update is called once per frame
        void Update()
        {

            float current_scaleX = transform.localScale.x;
            float current_scaleY = transform.localScale.y;

            if (canScaleX)
            {
                // The scale is screen aspect over design aspect: a 1920×1080 screen (1.778)
                // against 960×640 (1.5) gives about 1.185, and Z is always reset to 1.
                transform.localScale = new Vector3((swsh / gwgh), current_scaleY, 1.0f);
            }

            if (canScaleY)
            {
                // This reads x after the X branch may already have written it, so with both flags
                // set both axes get the same ratio.
                transform.localScale = new Vector3(transform.localScale.x, (swsh / gwgh), 1.0f);
            }

        }

        public void printScreen()
        {
            GameObject.Find("DebugText").GetComponent<Text>().text = string.Format("width:{0},height:{1}", Screen.width, Screen.height);
            print(GameObject.Find("DebugText").GetComponent<Text>().text);
        }

        /// <summary>
        /// Opening tags meant to be wrapped around text and closed with colorEnd, as in red_1 + s +
        /// colorEnd, for a Text with rich text enabled.
        /// </summary>
        public static string white = "<color=#ffffff>";
        public static string red_1 = "<color=#fac8cf>";
        public static string red_2 = "<color=#f98c9b>";
        public static string red_3 = "<color=#fa455e>";
        public static string blue_1 = "<color=#cacdfb>";
        public static string blue_2 = "<color=#8089f6>";
        public static string blue_3 = "<color=#4551fa>";
        public static string green_1 = "<color=#cafbd1>";
        public static string green_2 = "<color=#84fa95>";
        public static string green_3 = "<color=#39f954>";
        public static string yellow_1 = "<color=#f9f5bc>";
        public static string yellow_2 = "<color=#f7f07d>";
        public static string yellow_3 = "<color=#f9ee39>";
        public static string gray_1 = "<color=#BAB9B9>";
        public static string gray_2 = "<color=#6D6D6D>";
        public static string gray_3 = "<color=#414141>";
        public static string colorEnd = "</color>";

        public static string skill_color = "<color=#FFD675>";

    }

}

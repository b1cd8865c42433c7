using UnityEngine;
using UnityEngine.UI;

namespace DORVONIX
{
    public class DebugMatch : MonoBehaviour
    {

        public Text total_txt;

        public string total_pattern;
        public int total_i;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Prints capture group total_i of the first match of total_pattern; group 0 is the whole
        /// match.
        /// </summary>
        public void match()
        {
           
            print(Util.get(total_txt.text, total_pattern, total_i));
        }
    }

}

using UnityEngine;

namespace DORVONIX
{
    public class SetScreen : MonoBehaviour
    {
        public int _Txtwith = 640; //宽  
        public int _Txtheight = 960; //高  
        // Use this for initialization
        void Start()
        {
            // Windowed. The default size is portrait, unlike the landscape design size in
            // AutoScale.
            Screen.SetResolution(_Txtwith, _Txtheight, false);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}

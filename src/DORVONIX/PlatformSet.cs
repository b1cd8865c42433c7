using UnityEngine;
namespace DORVONIX
{
    public class PlatformSet : MonoBehaviour
    {

        /// <summary>
        /// Only stores a platform choice; this component has no behaviour.
        /// </summary>
        public playformType type;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}

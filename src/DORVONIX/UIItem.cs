/*
 * Stores a panel's world position in Start so resumePosition can put it back. setCurrentUI shifts
 * an unrotated, unscaled panel along x onto its parent's x, so a panel at x 12 with its parent at
 * 2 moves by -10.
 */
using UnityEngine;
namespace DORVONIX
{
    public class UIItem : MonoBehaviour
    {
        Vector3 initposition;
        // Use this for initialization
        void Start()
        {
            initposition = transform.position;
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void resumePosition()
        {
            transform.position = initposition;
        }

        public void setCurrentUI()
        {
            transform.Translate(new Vector3(-transform.position.x + transform.parent.position.x, 0, 0));
        }
    }

}

/*
 * Spawns short-lived floating message popups under parentTra. The text is converted with
 * Util.toLanuage and placed on a prefab instance. iTween moves the instance up one unit over a
 * second, and a coroutine on this component destroys it after one second. show and show2 differ
 * only in the prefab they use.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DORVONIX
{
    public class MSGManage : MonoBehaviour
    {
        public GameObject preMSG;
        public GameObject preMSG2;
        public GameObject bagItem_pre;
        public Transform parentTra;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// 延迟删除
        /// </summary>
        /// <param name="content"></param>
        public Text show(string content)
        {

            content = Util.toLanuage(content);

            GameObject gObject = Instantiate(preMSG);
            // The world position is set before parenting, SetParent keeps world position by
            // default, and the scale is then reset to 1 in the parent's space.
            gObject.transform.position = new Vector3(0, 0, 1);
            gObject.transform.SetParent(parentTra);
            gObject.transform.localScale = new Vector3(1, 1, 1);

            gObject.GetComponentInChildren<Text>().text = content;
            gObject.GetComponentInChildren<Text>().color = Color.white;

            iTween.MoveTo(gObject, iTween.Hash("y", gObject.transform.position.y + 1f, "time", 1.0f));

            // The delayed destroy runs as a coroutine of this MSGManage, so it stops if this
            // component's object is deactivated or destroyed first.
            StartCoroutine(
                SetTimeOut.CallWithDelay(1f, () =>
            {
                DestroyImmediate(gObject);
            })
            );
            // The returned Text belongs to the popup and is destroyed with it after one second.
            return gObject.GetComponentInChildren<Text>();
        }

        public Text show2(string content)
        {
            content = Util.toLanuage(content);
            GameObject gObject = Instantiate(preMSG2);
            gObject.transform.position = new Vector3(0, 0, 1);
            gObject.transform.SetParent(parentTra);
            gObject.transform.localScale = new Vector3(1, 1, 1);

            gObject.GetComponentInChildren<Text>().text = content;
            gObject.GetComponentInChildren<Text>().color = Color.white;

            iTween.MoveTo(gObject, iTween.Hash("y", gObject.transform.position.y + 1f, "time", 1.0f));

            StartCoroutine(
                SetTimeOut.CallWithDelay(1f, () =>
            {
                DestroyImmediate(gObject);

            })
            );
            return gObject.GetComponentInChildren<Text>();
        }

        public void destroyGameObject(GameObject gameObject)
        {
            DestroyImmediate(gameObject);
        }

        public void moveUP(float speed)
        {

            GetComponent<RectTransform>().Translate(Vector3.up * speed);

        }
    }

}

/*
 * Fires oncallback at most once per calendar day of the NetWorkTime clock, on the first timer tick
 * at or after the configured hour. Progress is kept in PlayerPrefs under a key built from this
 * object's full hierarchy path, so renaming or moving the object starts a fresh record.
 */
using UnityEngine;
using UnityEngine.Events;
namespace DORVONIX
{
    public class FixedTimeCallback : MonoBehaviour
    {
        public int hour;
        public UnityEvent oncallback;
        public bool debug;
        NetWorkTime netWorkTime;
        UnityAction ontimer;

        string key
        {
            get
            {
                return "FixedTimeCallback" + Util.getGameObjectPath(transform);
            }
        }

        /// <summary>
        /// This defaults to true when nothing is stored, but the first tick finds no saved date
        /// (T1970), so isSameDay is false and the flag is cleared.
        /// </summary>
        bool isoncallbacked
        {
            get
            {
                return PlayerPrefs.GetInt(key + "isoncallbacked", 1) > 0;
            }
            set
            {
                PlayerPrefs.SetInt(key + "isoncallbacked", value ? 1 : 0);
            }

        }

        bool isSameDay
        {
            get
            {
                return FindObjectOfType<NetWorkTime>().time.Date == NetWorkTime.getTime(key, NetWorkTime.T1970).Date;
            }
        }

        // Use this for initialization
        void Start()
        {
            netWorkTime = FindObjectOfType<NetWorkTime>();
            // onTimer follows onInited on every reply, so a clock inited before this Start still
            // ticks here.
            netWorkTime.onTimer.AddListener(ontimer = () =>
            {

                if (!isSameDay)
                {
                    isoncallbacked = false;
                }

                // Example: with hour 9, a first tick today at 10:15 with the flag clear invokes
                // oncallback, sets the flag and saves today's time; later ticks skip until the
                // date changes.
                if (FindObjectOfType<NetWorkTime>().time.Hour >= hour && !isoncallbacked)
                {
                    oncallback.Invoke();
                    isoncallbacked = true;
                    NetWorkTime.saveTime(key, FindObjectOfType<NetWorkTime>().time);
                }

            });
        }

        void OnDestroy()
        {
            if (netWorkTime != null)
            {
                netWorkTime.onTimer.RemoveListener(ontimer);
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}

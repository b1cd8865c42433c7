/*
 * Keeps a clock taken from a remote text file. The first instance to Start becomes the static
 * singleton and polls timeUrl once a second, parsing the body as a count of seconds. Each good
 * reply sets time and raises onTimer, preceded by onInited only the first time time leaves T1970.
 * A failed request clears isconnect and raises onDisconnect, leaving time unchanged. Static
 * helpers store DateTime values in PlayerPrefs and convert to and from second counts based eight
 * hours after T1970.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
namespace DORVONIX
{
    public class NetWorkTime : MonoBehaviour
    {
        public static System.DateTime T1970
        {
            get
            {
                return new System.DateTime(1970, 1, 1);
            }
        }
        /// <summary>
        /// Looks up a NetWorkTime in the scene on each call rather than using instanse.
        /// </summary>
        public static System.DateTime now
        {
            get
            {
                return FindObjectOfType<NetWorkTime>().time;
            }
        }

        public UnityEvent onInited;
        public UnityEvent onTimer;
        public UnityEvent onDisconnect;
        [HideInInspector]
        public System.DateTime time = T1970;
        public static bool isconnect;
        public static string timeUrl = "203.0.113.10/time.txt";
        public bool debugMode;

        /// <summary>
        /// Any parsed reply counts as inited, even 0, which gives 08:00 on 1 Jan 1970, since only
        /// exactly T1970 does not.
        /// </summary>
        public bool isinited
        {
            get
            {
                return time != T1970;
            }
        }

        static NetWorkTime _instanse;

        public static NetWorkTime instanse
        {
            get
            {
                return _instanse;
            }
        }
        void Start()
        {
            // A later instance removes only this component, not its GameObject.
            if (_instanse != null)
            {
                Destroy(this);
                return;
            }
            _instanse = this;
            DontDestroyOnLoad(this);

            // CallWithDelayEver calls before its first wait, so the first request starts at once
            // and a new one follows every second, even if the previous one has not finished.
            StartCoroutine(SetTimeOut.CallWithDelayEver(1.0f, () =>
            {
                StartCoroutine(GetTime());
            }));
        }

        // Update is called once per frame
        void Update()
        {

        }

        IEnumerator GetTime()
        {
            using UnityWebRequest webRequest = UnityWebRequest.Get(timeUrl);
            yield return webRequest.SendWebRequest();
            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                Debug.Log(webRequest.error);
                isconnect = false;
                onDisconnect.Invoke();
                yield break;
            }
            isconnect = true;
            bool isFrist = false;
            if (!isinited)
            {
                isFrist = true;
            }
            string data = webRequest.downloadHandler.text;

            // The body must be a decimal integer that fits in int; "3600", for example, gives
            // 09:00 on 1 Jan 1970.
            time = fromTimedelta(int.Parse(data));
            if (isFrist)
            {
                onInited.Invoke();
            }

            onTimer.Invoke();
        }

        public static void saveTime(string key, System.DateTime time)
        {
            PlayerPrefs.SetString(key, time.ToBinary().ToString());
        }

        public static System.DateTime getTime(string key, System.DateTime defaultValue)
        {
            string str = PlayerPrefs.GetString(key, string.Empty);
            if (!string.IsNullOrEmpty(str))
            {
                return System.DateTime.FromBinary(System.Convert.ToInt64(str));
            }
            return defaultValue;
        }

        public static System.DateTime fromTimedelta(int timedelta)
        {
            System.DateTime time = new System.DateTime(1970, 1, 1, 8, 0, 0);
            return time.AddSeconds(timedelta);
        }

        /// <summary>
        /// Uses the device's local clock, not the fetched time.
        /// </summary>
        public static double nowTimedelta()
        {
            System.DateTime startTime = new System.DateTime(1970, 1, 1, 8, 0, 0);
            System.DateTime nowTime = System.DateTime.Now;
            return (nowTime - startTime).TotalSeconds;
        }

        public static System.TimeSpan toTimeSpan(System.DateTime date)
        {
            System.DateTime startTime = new System.DateTime(1970, 1, 1, 8, 0, 0);

            return (date - startTime);
        }
    }

}

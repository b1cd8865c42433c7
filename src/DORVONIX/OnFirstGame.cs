/*
 * Raises onfirstGame in Start while a PlayerPrefs flag keyed by this object's name is set, which
 * it is by default, then always raises onStart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

namespace DORVONIX
{
    public class OnFirstGame : MonoBehaviour
    {

        public UnityEvent onStart;

        public bool firstGame
        {
            get
            {
                return PlayerPrefs.GetInt(name + "firstGame", 1) > 0;
            }
            set
            {
                PlayerPrefs.SetInt(name + "firstGame", value ? 1 : 0);
            }
        }

        public UnityEvent onfirstGame;

        // Use this for initialization
        void Start()
        {
            // Start only reads the flag, so it stays set until something assigns firstGame false,
            // and objects sharing a name share the flag.
            if (firstGame)
            {
                print(string.Format("firstGame:{0}", gameObject.name));
                onfirstGame.Invoke();
            }

            onStart.Invoke();
        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}

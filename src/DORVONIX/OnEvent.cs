/*
 * Exposes Unity lifecycle and activation changes as inspector events: Awake raises onAwake then
 * onAfterAwake, and Start raises onStart. Each frame, Update compares observeObject.activeSelf
 * with preActive and raises onActive or onDeactive when they differ.
 */
using UnityEngine;
using UnityEngine.Events;

namespace DORVONIX
{
    public class OnEvent : MonoBehaviour
    {
        public GameObject observeObject;

        public bool preActive;
        public UnityEvent onActive;
        public UnityEvent onDeactive;
        public UnityEvent onStart;
        public UnityEvent onAwake;
        public UnityEvent onAfterAwake;

        void Start()
        {
            onStart.Invoke();
        }

        private void Awake()
        {
            onAwake.Invoke();
            onAfterAwake.Invoke();
        }

        // Update is called once per frame
        void Update()
        {
            if (observeObject == null)
            {return;}
            // If preActive starts out different from the object's real state, the matching event
            // fires on the first Update.
            if (observeObject.activeSelf != preActive)
            {
                preActive = observeObject.activeSelf;
                if (preActive)
                {
                    onActive.Invoke();
                    return;
                }
                onDeactive.Invoke();
            }
        }
    }

}

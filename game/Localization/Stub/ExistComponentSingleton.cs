using UnityEngine;
using StandardAssets;

namespace Localization.Stub
{
    /// <summary>
    /// Singleton taken from a component placed in a scene; only the first instance's Awake becomes
    /// the instance.
    /// </summary>
    public abstract class ExistComponentSingleton<T> : MonoBehaviour
        where T : ExistComponentSingleton<T>
    {
        private static T _instance;
        public static T instance { get { return _instance; } }

        /// <summary>
        /// Static and never reset, so once the singleton is torn down no later instance can
        /// register for the rest of the session.
        /// </summary>
        private static bool noRefState;

        protected virtual void InitSingleton() { }

        protected virtual void ClearSingleton() { }

        private void Awake()
        {
            if (noRefState)
            {
                Debug.LogError("ExistComponentSingleton is in no ref state");
                return;
            }

            // A duplicate is not the instance, so SetNoRefState leaves the live singleton in place.
            if (instance != null)
            {
                Debug.LogError("Multiple ref to ExistComponentSingleton");
                SetNoRefState();
                return;
            }

            GameObjectExtension.DontDestroyOnLoad(this.gameObject);
            _instance = (T)this;
            InitSingleton();
        }

        private void OnDestroy()
        {
            SetNoRefState();
        }

        private void OnApplicationQuit()
        {
            SetNoRefState();
        }

        /// <summary>
        /// Disabling the component ends the singleton the same way destroying it does, with no way
        /// to restart it.
        /// </summary>
        private void OnDisable()
        {
            SetNoRefState();
        }

        private void SetNoRefState()
        {
            // Guards against ClearSingleton running more than once when destroy, disable and quit
            // all fire, and against a duplicate ending the live instance.
            if (noRefState || _instance != this) { return; }
            noRefState = true;
            _instance = null;
            ClearSingleton();
        }
    }
}

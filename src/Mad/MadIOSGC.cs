/*
 * Keeps one MadIOSGC component alive for the whole game. The instance getter first looks for an
 * existing one in the loaded scenes. If none exists, it builds a new GameObject to host one.
 * Whenever the instance is newly obtained, the getter marks its GameObject to survive scene loads
 * and runs init once.
 */
namespace Mad {
    public class MadIOSGC : MadSocial {
        protected static MadSocialInterface _instance = null;
        protected static UnityEngine.GameObject _container;
        private string _authcode = string.Empty;

        public static MadSocialInterface instance {
            get {
                bool newMadSocialCreated = false;

                // Unity makes a destroyed component compare equal to null, so this branch also
                // runs again after the cached component is destroyed.
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(MadIOSGC)) as MadSocialInterface;

                    if (_instance != null)
                        _container = _instance.gameObject;

                    newMadSocialCreated = true;
                }

                if (_instance == null)
                {
                    _container = new UnityEngine.GameObject("MadIOSGC");
                    _instance = _container.AddComponent(typeof(MadIOSGC)) as MadSocialInterface;

                    newMadSocialCreated = true;
                }

                if (newMadSocialCreated)
                {
                    DontDestroyOnLoad(_container);

                    ((MadIOSGC)_instance).init();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Empty here, so a first access only does the lookup and DontDestroyOnLoad.
        /// </summary>
        protected override void init() { }
    }
}

/*
 * Editor-side settings asset that holds a Facebook app id. Access goes through a lazily resolved
 * instance. The getter first loads an asset named FbSetting from any Resources folder. Otherwise
 * it creates a new in-memory instance after making sure the Assets/MadSocial/Resources folder
 * exists on disk.
 */
using UnityEngine;
using System.IO;

namespace MadSocial.Editor {
    public class FbSetting : ScriptableObject {
        static string MadSocialEditorResourcesPath = "MadSocial/Resources";
        static string MadSocialFbSettingFileName = "FbSetting.asset";

        /// <summary>
        /// Serialized so the id is stored in the asset even though the field is private. The
        /// property below exposes it read-only to other classes.
        /// </summary>
        [SerializeField]
        string _fbAppId = string.Empty;

        static FbSetting _instance = null;
        public static FbSetting instance {
            get {
                if (_instance == null)
                    _instance = Resources.Load("FbSetting") as FbSetting;

                // Resources.Load gives null when no such asset exists. The result of either step
                // is cached, so later calls skip both.
                if (_instance == null)
                    _instance = create();

                return _instance;
            }
        }

        public string facebookAppId {
            get {
                return _fbAppId;
            }
            private set {
                _fbAppId = value;
            }
        }

        void updateFbAppId()
        {
        }

        static FbSetting create() {
            
            var setting = CreateInstance<FbSetting>();

            string fullpath = Path.Combine(Application.dataPath, MadSocialEditorResourcesPath);
            if (!Directory.Exists(fullpath))
                Directory.CreateDirectory(fullpath);

            string assetPath = Path.Combine(Path.Combine("Assets", MadSocialEditorResourcesPath), MadSocialFbSettingFileName);
            
            return setting;
        }

        public static void FbSettingMenuItem() {
        }

        public void OnGUI() {        
        }
    }
}

using UnityEngine;
namespace IAPC.Metro.Core
{
    /*
     Class has no direct usage. It is used by the plugin to store configuration specified  in the editor and to use the same at run time
     The instance of the class is loaded from resource file "IAPCrossMetroSettings"
     Instance can be used to get the Configuration Data like Simulator
     */
    public class Settings : ScriptableObject {
        private static Settings instance;
        public static Settings Instance
        {
            get
            {
                if (instance == null)
                {
                    // Resources.Load returns null when the asset is missing; "as" also yields null
                    // when the asset is of another type.
                    instance = Resources.Load("IAPCrossMetroSettings") as Settings;
                    if (instance == null)
                    {
                        // If not found outside the editor, create the settings object.
                        if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
                        {
                            // In the editor instance stays null and is looked up again on each
                            // access, so a settings asset created later is still picked up.
                            instance = CreateInstance<Settings>();
                        }
                    }
                }
                return instance;
            }
            set
            {
                // The setter only fills an empty slot; once loaded, further assignments are
                // ignored.
                if (instance == null)
                {
                    instance = value;
                }
            }
        }
        public bool isSimulator = false;
        /// <summary>
        /// New assets default to the 8.1 store target.
        /// </summary>
        public Platforms targetPlatform = Platforms.WindowsStore_8_1;
        public enum Platforms
        {
            WindowsStore_8_0,
            WindowsStore_8_1
        }
    }
}

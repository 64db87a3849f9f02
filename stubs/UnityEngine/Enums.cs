// Stand-in for Unity 4's enums used by scripts and the engine: KeyCode, Space, RuntimePlatform, SystemLanguage,
// with Unity's numeric values.
namespace UnityEngine {
	public enum KeyCode {
		A = 97, B = 98, C = 99, JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334, JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339, JoystickButton10 = 340,
		JoystickButton11 = 341, JoystickButton12 = 342, JoystickButton13 = 343, JoystickButton14 = 344, JoystickButton15 = 345
	}

	public enum Space { World = 0, Self = 1 }

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8 }

	public enum SystemLanguage { English = 10, French = 14, German = 15 }
}

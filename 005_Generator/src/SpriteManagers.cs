/*
 * Maps material names to sprite managers through one shared instance, which is found in the scene
 * or created on first access. Lookups scan the serialized array in order and return the first
 * match's manager or prefab, or null.
 */
using UnityEngine;

[System.Serializable]
public class SpriteManagerMaterial
{
    public string materialName;
    public SpriteManager spriteManager;
    public SpriteManager spriteManagerPrefab;
}

public class SpriteManagers : MonoBehaviour 
{
    static SpriteManagers instance;

	public SpriteManagerMaterial[] spriteManagerMaterials;

	public static SpriteManagers Instance
	{
		get
		{
			// Unity's overloaded bool test treats a destroyed component as missing, so the lookup
			// runs again.
			if (!instance) {
					instance = (SpriteManagers)FindObjectOfType(typeof(SpriteManagers));

				if (!instance)
				{
					GameObject container = new GameObject();
					container.name = "SpriteManagers";
					instance = (SpriteManagers)container.AddComponent(typeof(SpriteManagers));
				}
			}
				return instance;
		}
	}
	
	public SpriteManager GetSpriteManager(string name)
	{
		
		foreach (var element in spriteManagerMaterials) {
				Debug.Log (element.materialName + " : " + name);

			// This is a case-sensitive, exact comparison. With duplicate names the earliest entry
			// wins.
			if (element.materialName == name)
			{
				return element.spriteManager;
			}
		}

		return null;
	}
	

	
	public SpriteManager GetSpriteManagerPrefab(string name)
	{

		foreach (var element in spriteManagerMaterials) {
				Debug.Log (element.materialName + " : " + name);

			if (element.materialName == name)
			{
				return element.spriteManagerPrefab;
			}
		}
		
		return null;
	}
	
}

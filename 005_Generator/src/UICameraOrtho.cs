/*
 * Gives single-instance access to this component: Instance searches the scene and, if none is
 * found, creates a new object carrying it.
 */
using UnityEngine;

public class UICameraOrtho : MonoBehaviour
{
	
	#region Singleton
	
		protected static UICameraOrtho instance;
				
	    public static UICameraOrtho Instance
	    {
	        get
	        {
	            if (instance == null)
	            {
	                instance = (UICameraOrtho)FindObjectOfType(typeof(UICameraOrtho));
	
	                if (instance == null)
	                {
	                    instance = new GameObject("UICameraOrtho").AddComponent(typeof(UICameraOrtho)) as UICameraOrtho;
					}
	            }
	
	            return instance;
	        }
	    }		
		
		void OnDestroy()
		{
			// Clears the cached reference so the next Instance call searches or creates again.
			instance = null;
		}
	
	#endregion
}

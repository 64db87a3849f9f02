/*
 * Exposes inspector-assigned layer masks through one lazily resolved static instance. The getter
 * returns the cached reference, or else finds one in the scene, or else creates a GameObject with
 * the component.
 */
using UnityEngine;

// A Singleton class to provide layer mask ot static access to LayerMask

public class Layers : MonoBehaviour
{
	[SerializeField]
	private LayerMask dirt;
	[SerializeField]
	private LayerMask ground;
	[SerializeField]
	private LayerMask metal;
    [SerializeField]
	private LayerMask gameCameras;
	[SerializeField]
	private LayerMask uiCameras;
    [SerializeField]
    private LayerMask truckBody;
    [SerializeField]
    private LayerMask shadow;
    [SerializeField]
    private LayerMask bounding;
    [SerializeField]
    private LayerMask wheels;
    [SerializeField]
    private LayerMask garageCamera;
	[SerializeField]
	private LayerMask triggerCollider;
    [SerializeField]
    private LayerMask soft;
    [SerializeField]
    private LayerMask wall;


    /// <summary>
    /// Cached reference shared by all callers and cleared on destroy, so the next access resolves
    /// it again.
    /// </summary>
    protected static Layers instance;

    // Publics

    public LayerMask Wall { get => wall; }
    public LayerMask Ground { get=> ground; }
    public LayerMask Metal { get => metal; }
    public LayerMask GameCameras { get => gameCameras; }
    public LayerMask UICameras { get => uiCameras; }

    // Use this for initialization
    void Start()
    {
       
    }

	void OnDestroy()
	{
		instance = null;
	}
	
	public static Layers Instance{
	
		get{

			
			// Unity's overloaded bool check also treats a destroyed component as missing, so a
			// stale reference triggers a fresh lookup.
			if(!instance)
			{
				instance = (Layers)FindObjectOfType (typeof(Layers));
				
				if(!instance)
				{
					// Fallback when the scene has no Layers; the new object's serialized masks are
					// not set from the inspector.
					instance = new GameObject (){name = "Layers"}.AddComponent(typeof(Layers)) as Layers;						
				}
			}
			return instance; 
		}
	}	
	
}

/*
 * Flips a show-layers flag on each button tap and, on Awake, fills one hide flag per layer from
 * the game camera mask.
 */
using UnityEngine;

public class HideLayers : MonoBehaviour {
	bool showLayers = false;
	bool gui = false;
	bool onMesh = false;
	bool twoFiftySix = false;
	bool[] hideLayer = new bool[32];
	
	
	
	
	void Awake() {
		GetComponent<UIButton>().SetInputDelegate(ShowLayers);
		Setup();
	}

	void ShowLayers(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			showLayers = !showLayers;
		}	
	}
	
	void Setup() {
		LayerMask mask = Layers.Instance.GameCameras;
		for(int i=0;i<=31;i++) {
			// Layer i is flagged when bit i is set, e.g. mask value 5 flags layers 0 and 2.
			hideLayer[i] = ((mask.value & (1 << i)) != 0 ) ;
		}
	}

	
	
}

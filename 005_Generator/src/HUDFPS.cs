using UnityEngine;

public class HUDFPS : MonoBehaviour {

	public float updateInterval = 0.5F;
	
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private UVTimerText text;

	// Use this for initialization
	void Start () {
		text = GetComponent<UVTimerText>();
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		// Adds each frame's instantaneous rate. With timeScale 1 and 0.02s frames, each adds 50,
		// so 25 frames average to 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			float fps = accum/frames;
			text.Text = System.String.Format("{0:F2}",fps);
			// Below 10 is red, 10 up to 30 is yellow, 30 and above green.
			if(fps < 10)
				text.renderer.material.color = Color.red;
			else
				if(fps < 30)
					text.renderer.material.color = Color.yellow;
				else
					text.renderer.material.color = Color.green;
			// The counters reset so that each reading covers only one interval.
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}

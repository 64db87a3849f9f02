/*
 * Loops a garage welding scene. The Weld clip plays, then Welding repeats every 0.1 seconds,
 * flickering the flare, light and sparks in bursts until a random total time has passed. It then
 * cancels its invokes, plays Unweld and HelmetUP, waits one to three seconds, plays HelmetDown and
 * returns to BeginWeld 1.5 seconds later. The steps are chained with Invoke by method name, so
 * those strings must match the method names.
 */
using UnityEngine;

public class UIGarageAnimation : MonoBehaviour
{
    public Animation man;

    public float beganWelding;
    public float beganWeldFor;
    public float weldFor;
    public float totalWeldFor;

    public ParticleEmitter spark;
    public LensFlare flare;

    public Light light;
    public AudioSource weldingSource;

    public bool welding;
    private bool weldBlue = true;
	
	public void Start()
	{
        BeginWeld();
	}

    private void BeginWeld()
    {
        this.Invoke("EndBeginWeld", man.GetClip("Weld").length);
        man.Play("Weld");
    }

    public void EndBeginWeld()
    {
        beganWelding = this.beganWeldFor = Time.time;
        // The float overload returns 0.5 to 5 seconds for the first burst.
        this.weldFor = UnityEngine.Random.Range(0.5f, 5f);
        // The int overload excludes the upper bound, so the total is 6 to 12 seconds.
        this.totalWeldFor = UnityEngine.Random.Range(6, 13);
        welding = true;

        this.InvokeRepeating("Welding", 0, 0.1f);
    }

    private void Welding()
    {
                if (Time.time - beganWelding < totalWeldFor)
                {
                    // During a burst each tick toggles weldBlue, so the brightness alternates 7/2
                    // and 4/4 and sparks emit on every other tick.
                    if (Time.time - beganWeldFor < weldFor && welding)
                    {
                        if (this.weldBlue)
                        {
                            this.flare.brightness = 7f;
                            this.light.intensity = 2.0f;
                        }
                        else
                        {
                            this.flare.brightness = 4f;
                            this.light.intensity = 4.0f;
                        }
                        spark.emit = this.weldBlue;
                        this.weldBlue = !this.weldBlue;
                    }
                    else if (Time.time - beganWeldFor > weldFor && !welding)
                    {

                        this.light.intensity = 0.5f;
                        this.flare.brightness = 0f;
                        beganWeldFor = Time.time;
                        weldFor = UnityEngine.Random.Range(0.3f, 2f);
                        welding = true;

                        spark.emit = false;
                    }
                    else if (welding)
                    {
                        this.light.intensity = 0.5f;
                        this.flare.brightness = 0f;
                        beganWeldFor = Time.time;
                        welding = false;

                        spark.emit = false;
                    }
                }
                else
                {
                    // CancelInvoke stops the repeating Welding calls before the unweld sequence
                    // starts.
                    this.light.intensity = 0.5f;
                    this.flare.brightness = 0f;

                    spark.emit = false;
                    this.welding = false;

                    this.totalWeldFor = UnityEngine.Random.Range(6, 13);

                    this.CancelInvoke();
                    BeginUnWeld();
                }

                // Sound follows the welding flag: it plays during bursts and stops in pauses and
                // after the final tick.
                if (this.weldingSource.isPlaying == false && welding )
                {
                    this.weldingSource.Play();
                }
                else if (this.weldingSource.isPlaying && welding == false)
                {
                    this.weldingSource.Stop();
                }
    }

    private void BeginUnWeld()
    {

        man.Play("Unweld");
        man.PlayQueued("HelmetUP");
        // HelmetUP is queued after Unweld, so the wait covers both clips.
        this.Invoke("EndBeginHelmetUp", man.GetClip("Unweld").length + man.GetClip("HelmetUP").length);
    }

    private void EndBeginHelmetUp()
    {
        this.Invoke("HelmetDown", UnityEngine.Random.Range(1f, 3f));
    }

    private void HelmetDown()
    {
        // Helmet down plays slowed; the weld clip and then welding start again 1.5 seconds later.
        man.animation["HelmetDown"].speed = 0.6f;
        man.Play("HelmetDown");
        this.Invoke("BeginWeld", 1.5f);
    }
}

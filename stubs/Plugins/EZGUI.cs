// Stand-in for AnBSoft's EZ GUI / SpriteManager 2 (a Unity UI plugin): the sprite and text components keep their
// text, colour and hidden state; buttons keep their input delegates and the host's part presses them through
// OnInput, as EZ GUI's input path does; EZAnimator (made on first use, on its own GameObject) runs the EZAnimation
// tweens frame by frame on Time.deltaTime: the delay first, then the duration through the interpolator, calling the
// start delegate as a tween begins and the end delegate as it ends. ANIM_MODE To goes from the value at the start
// to dest, FromTo from begin to dest, By from the value at the start on by dest (a begin handed in is not used).
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
}

public class SpriteRoot : MonoBehaviour
{
	public Color color = Color.white;
	bool hidden;

	public void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}
}

public class SimpleSprite : SpriteRoot
{
}

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	bool hidden;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		PRESS = 1,
		RELEASE = 2,
		TAP = 3,
		MOVE = 4,
		RELEASE_OFF = 6
	}

	public INPUT_EVENT evt;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class UIButton : SpriteRoot
{
	EZInputDelegate inputDelegate;

	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	public void OnInput(POINTER_INFO ptr)
	{
		if (inputDelegate != null)
			inputDelegate(ref ptr);
	}
}

public class UIButton3D : MonoBehaviour
{
	EZInputDelegate inputDelegate;

	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	public void OnInput(POINTER_INFO ptr)
	{
		if (inputDelegate != null)
			inputDelegate(ref ptr);
	}
}

public class UIListItemContainer : MonoBehaviour
{
}

public class UIScrollList : MonoBehaviour
{
	List<UIListItemContainer> items = new List<UIListItemContainer>();

	public int Count
	{
		get { return items.Count; }
	}

	public void AddItem(UIListItemContainer item)
	{
		items.Add(item);
	}

	public UIListItemContainer GetItem(int index)
	{
		return items[index];
	}
}

public class UIProgressBar : SpriteRoot
{
	float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}
}

[System.Serializable]
public class EZCameraSettings
{
	public Camera camera;
}

public class UIManager : MonoBehaviour
{
	static UIManager s_Instance;

	public EZCameraSettings[] uiCameras = new EZCameraSettings[0];

	public static UIManager instance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = (UIManager)FindObjectOfType(typeof(UIManager));
			return s_Instance;
		}
	}

	public void RemoveCamera(int index)
	{
		List<EZCameraSettings> cameras = new List<EZCameraSettings>(uiCameras);
		cameras.RemoveAt(index);
		uiCameras = cameras.ToArray();
	}
}

public class EZScreenPlacement : MonoBehaviour
{
	public enum HORIZONTAL_ALIGN
	{
		SCREEN_CENTER = 3
	}

	public enum VERTICAL_ALIGN
	{
		SCREEN_TOP = 1
	}

	[System.Serializable]
	public class RelativeTo
	{
		public HORIZONTAL_ALIGN horizontal;
		public VERTICAL_ALIGN vertical;
	}

	public Vector3 screenPos = Vector3.forward;
	public RelativeTo relativeTo = new RelativeTo();
}

public class EZAnimator : MonoBehaviour
{
	static EZAnimator me;

	internal List<EZAnimation> animations = new List<EZAnimation>();

	public static EZAnimator instance
	{
		get
		{
			if (me == null)
				me = new GameObject("EZAnimator").AddComponent<EZAnimator>();
			return me;
		}
	}

	void Update()
	{
		foreach (EZAnimation animation in animations.ToArray())
			if (animation.running)
				animation.Step(Time.deltaTime);
		animations.RemoveAll(animation => !animation.running);
	}

	/// <summary>
	/// Stops the subject's animations where they are, without their end delegates.
	/// </summary>
	public void Stop(object subject)
	{
		foreach (EZAnimation animation in animations.ToArray())
			if (animation.running && animation.GetSubject() == subject)
				animation.Stop();
	}

	/// <summary>
	/// Jumps the subject's animations to their final values and calls their end delegates.
	/// </summary>
	public void End(object subject)
	{
		foreach (EZAnimation animation in animations.ToArray())
			if (animation.running && animation.GetSubject() == subject)
				animation.End();
	}
}

public abstract class EZAnimation
{
	public enum ANIM_MODE
	{
		To,
		FromTo,
		By
	}

	public delegate float Interpolator(float time, float start, float delta, float duration);

	public delegate void CompletionDelegate(EZAnimation animation);

	public bool running;
	Interpolator interpolator;
	protected float duration;
	float wait;
	float timeElapsed;
	bool started;
	CompletionDelegate startDelegate;
	CompletionDelegate endDelegate;
	ANIM_MODE mode;
	float[] begin;
	float[] dest;
	protected float[] start;
	float[] delta;

	public static float linear(float time, float start, float delta, float duration)
	{
		return delta * (time / duration) + start;
	}

	public static float spring(float time, float start, float delta, float duration)
	{
		float t = time / duration;
		t = (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
		return start + delta * t;
	}

	public abstract object GetSubject();

	protected abstract float[] GetValue();

	protected abstract void SetValue(float[] value);

	/// <summary>
	/// Sets the animation going and hands it back; begin is null, or the mode By, when the tween starts from the
	/// subject's value at the time it begins.
	/// </summary>
	protected static A Start<A>(A animation, ANIM_MODE mode, float[] begin, float[] dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel) where A : EZAnimation
	{
		animation.mode = mode;
		animation.begin = begin;
		animation.dest = dest;
		animation.interpolator = interp;
		animation.duration = dur;
		animation.wait = delay;
		animation.startDelegate = startDel;
		animation.endDelegate = endDel;
		animation.running = true;
		EZAnimator.instance.animations.Add(animation);
		if (animation.wait <= 0f)
			animation.Step(0f);
		return animation;
	}

	protected virtual void Apply(float time)
	{
		float[] value = new float[start.Length];
		for (int i = 0; i < start.Length; i++)
			value[i] = interpolator(time, start[i], delta[i], duration);
		SetValue(value);
	}

	internal void Step(float timeDelta)
	{
		// A destroyed subject ends its animations silently.
		if ((Object)GetSubject() == null)
		{
			Stop();
			return;
		}
		if (!started)
		{
			wait -= timeDelta;
			if (wait > 0f)
				return;
			timeDelta = -wait;
			Begin();
		}
		timeElapsed += timeDelta;
		if (timeElapsed >= duration)
			End();
		else
			Apply(timeElapsed);
	}

	void Begin()
	{
		started = true;
		start = begin != null && mode != ANIM_MODE.By ? begin : GetValue();
		delta = new float[start.Length];
		for (int i = 0; i < start.Length; i++)
			delta[i] = mode == ANIM_MODE.By ? dest[i] : dest[i] - start[i];
		if (startDelegate != null)
			startDelegate(this);
	}

	public void Stop()
	{
		running = false;
	}

	public void End()
	{
		if (!started)
			Begin();
		float[] value = new float[start.Length];
		for (int i = 0; i < start.Length; i++)
			value[i] = start[i] + delta[i];
		SetValue(value);
		running = false;
		if (endDelegate != null)
			endDelegate(this);
	}

	protected static float[] Values(Vector3 v)
	{
		return new float[] { v.x, v.y, v.z };
	}

	protected static Vector3 ToVector3(float[] value)
	{
		return new Vector3(value[0], value[1], value[2]);
	}

	protected static float[] Values(Color c)
	{
		return new float[] { c.r, c.g, c.b, c.a };
	}
}

/// <summary>
/// An animation of one subject.
/// </summary>
public abstract class EZAnimation<S> : EZAnimation where S : Object
{
	protected S subject;

	public override object GetSubject()
	{
		return subject;
	}
}

public class AnimateScale : EZAnimation<GameObject>
{
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		return Start(new AnimateScale { subject = sub }, mode, null, Values(dest), interp, dur, delay, startDel, del);
	}

	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		return Start(new AnimateScale { subject = sub }, mode, Values(begin), Values(dest), interp, dur, delay, startDel, del);
	}

	protected override float[] GetValue()
	{
		return Values(subject.transform.localScale);
	}

	protected override void SetValue(float[] value)
	{
		subject.transform.localScale = ToVector3(value);
	}
}

/// <summary>
/// Moves the object's EZScreenPlacement.screenPos when it has one, else its local position.
/// </summary>
public class AnimateScreenPosition : EZAnimation<GameObject>
{
	EZScreenPlacement placement;

	public static AnimateScreenPosition Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		return Start(new AnimateScreenPosition { subject = sub, placement = sub.GetComponent<EZScreenPlacement>() }, mode, Values(begin), Values(dest), interp, dur, delay, startDel, del);
	}

	protected override float[] GetValue()
	{
		return Values(placement != null ? placement.screenPos : subject.transform.localPosition);
	}

	protected override void SetValue(float[] value)
	{
		if (placement != null)
			placement.screenPos = ToVector3(value);
		else
			subject.transform.localPosition = ToVector3(value);
	}
}

/// <summary>
/// Fades the text's alpha only; the colours given lend just their alpha.
/// </summary>
public class FadeTextAlpha : EZAnimation<SpriteText>
{
	public static FadeTextAlpha Do(SpriteText text, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		return Start(new FadeTextAlpha { subject = text }, mode, null, new float[] { dest.a }, interp, dur, delay, startDel, del);
	}

	public static FadeTextAlpha Do(SpriteText text, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		return Start(new FadeTextAlpha { subject = text }, mode, new float[] { begin.a }, new float[] { dest.a }, interp, dur, delay, startDel, del);
	}

	protected override float[] GetValue()
	{
		return new float[] { subject.color.a };
	}

	protected override void SetValue(float[] value)
	{
		subject.color = new Color(subject.color.r, subject.color.g, subject.color.b, value[0]);
	}
}

public class FadeSprite : EZAnimation<SpriteRoot>
{
	public static FadeSprite Do(SpriteRoot sprite, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		return Start(new FadeSprite { subject = sprite }, mode, null, Values(dest), interp, dur, delay, startDel, del);
	}

	public static FadeSprite Do(SpriteRoot sprite, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		return Start(new FadeSprite { subject = sprite }, mode, Values(begin), Values(dest), interp, dur, delay, startDel, del);
	}

	protected override float[] GetValue()
	{
		return Values(subject.color);
	}

	protected override void SetValue(float[] value)
	{
		subject.color = new Color(value[0], value[1], value[2], value[3]);
	}
}

/// <summary>
/// Punches the scale out by up to magnitude and lets it settle back, ending on the scale it started from (a By
/// tween of nothing, its steps adding the punch).
/// </summary>
public class PunchScale : AnimateScale
{
	Vector3 magnitude;

	public static PunchScale Do(GameObject sub, Vector3 mag, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		return Start(new PunchScale { subject = sub, magnitude = mag }, ANIM_MODE.By, null, new float[3], null, dur, delay, startDel, del);
	}

	protected override void Apply(float time)
	{
		float t = time / duration;
		float punch = Mathf.Pow(2f, -10f * t) * Mathf.Sin(t * 2f * Mathf.PI / 0.3f);
		subject.transform.localScale = ToVector3(start) + magnitude * punch;
	}
}

/// <summary>
/// Shakes the object's local position at random around where it started, by up to magnitude, dying down over the
/// duration, and puts it back at the end (a By tween of nothing, its steps adding the shake).
/// </summary>
public class Crash : EZAnimation<GameObject>
{
	Vector3 magnitude;

	public static Crash Do(GameObject sub, Vector3 mag, float dur)
	{
		return Start(new Crash { subject = sub, magnitude = mag }, ANIM_MODE.By, null, new float[3], null, dur, 0f, null, null);
	}

	protected override void Apply(float time)
	{
		float fall = 1f - time / duration;
		Vector3 shake = new Vector3(Random.Range(-1f, 1f) * magnitude.x, Random.Range(-1f, 1f) * magnitude.y, Random.Range(-1f, 1f) * magnitude.z);
		subject.transform.localPosition = ToVector3(start) + shake * fall;
	}

	protected override float[] GetValue()
	{
		return Values(subject.transform.localPosition);
	}

	protected override void SetValue(float[] value)
	{
		subject.transform.localPosition = ToVector3(value);
	}
}

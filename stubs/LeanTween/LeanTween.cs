// Stand-in for the LeanTween plug-in: tweens move their values frame by frame and fire their callbacks when done.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An empty class here, unlike the plug-in's LTRect, which holds a rectangle for tweening
/// immediate-mode GUI; in this stub it carries no data and cancel ignores it.
/// </summary>
public class LTRect
{
}

/// <summary>
/// Only a subset of the plug-in's ease types, in an order of its own, so their numeric values need
/// not match the plug-in's.
/// </summary>
public enum LeanTweenType
{
	notUsed,
	linear,
	easeInQuad,
	easeOutQuad,
	easeInOutQuad,
	easeInCubic,
	easeOutCubic,
	easeInOutCubic,
	easeInSine,
	easeOutSine,
	easeInOutSine,
	easeInBack,
	easeOutBack,
	easeInOutBounce,
}

public class LTDescr
{
	internal enum Kind
	{
		Delay,
		Move,
		MoveToTransform,
		MoveAnchored,
		MoveLocalX,
		MoveLocalY,
		MoveY,
		MoveAnchoredY,
		Scale,
		RotateAround,
		Value,
		Alpha,
	}

	static int lastId;
	// Frame times are float sums: a tween due within this much of now counts as done.
	const float Epsilon = 1e-4f;

	internal readonly Kind kind;
	internal readonly GameObject gameObject;
	internal bool removed;

	readonly bool needsObject;
	readonly float time;
	Vector3 from;
	Vector3 to;
	bool fromSet;
	Transform target;
	Vector3 axis;
	Action<float> onValue;
	Action onComplete;
	Action<float> onUpdate;
	LeanTweenType ease = LeanTweenType.linear;
	float delay;
	bool ignoreTimeScale;
	bool pingPong;
	int legs = 1;
	int legsDone;
	bool forward = true;
	bool started;
	float passed;
	float applied;

	public LTRect ltRect;

	internal LTDescr(Kind kind, GameObject gameObject, float time)
	{
		this.kind = kind;
		this.gameObject = gameObject;
		this.needsObject = !ReferenceEquals(gameObject, null);
		this.time = time;
		id = ++lastId;
	}

	public int id { get; private set; }

	public int uniqueId
	{
		get { return id; }
	}

	public bool hasExtraOnCompletes
	{
		get { return onComplete != null; }
	}

	public void callOnCompletes()
	{
		if (onComplete != null)
		{
			onComplete();
		}
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setEaseInOutBounce()
	{
		return setEase(LeanTweenType.easeInOutBounce);
	}

	public LTDescr setEaseInOutCubic()
	{
		return setEase(LeanTweenType.easeInOutCubic);
	}

	public LTDescr setEaseInOutSine()
	{
		return setEase(LeanTweenType.easeInOutSine);
	}

	public LTDescr setEaseInSine()
	{
		return setEase(LeanTweenType.easeInSine);
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setFrom(float from)
	{
		this.from = new Vector3(from, 0f, 0f);
		fromSet = true;
		return this;
	}

	public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
	{
		ignoreTimeScale = useUnScaledTime;
		return this;
	}

	// Number of runs; -1 (or 0) repeats forever.
	public LTDescr setLoopCount(int loopCount)
	{
		legs = loopCount;
		return this;
	}

	public LTDescr setRepeat(int repeat)
	{
		legs = repeat;
		return this;
	}

	// There and back `loops` times; 0 goes on forever.
	public LTDescr setLoopPingPong(int loops)
	{
		pingPong = true;
		legs = loops <= 0 ? -1 : loops * 2;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		this.onUpdate = onUpdate;
		return this;
	}

	internal LTDescr To(Vector3 to)
	{
		this.to = to;
		return this;
	}

	internal LTDescr ToTarget(Transform target)
	{
		this.target = target;
		return this;
	}

	internal LTDescr Around(Vector3 axis, float angle)
	{
		this.axis = axis;
		to = new Vector3(angle, 0f, 0f);
		return this;
	}

	internal LTDescr Values(Action<float> onValue, float from, float to)
	{
		this.onValue = onValue;
		setFrom(from);
		this.to = new Vector3(to, 0f, 0f);
		return this;
	}

	internal void Cancel()
	{
		removed = true;
		onComplete = null;
	}

	// Advances one frame; true when the tween is over (finished, or its object is gone).
	internal bool Tick()
	{
		if (needsObject && gameObject == null)
		{
			return true;
		}
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > Epsilon)
			{
				return false;
			}
			dt = Math.Max(0f, -delay);
			delay = 0f;
		}
		if (!started)
		{
			started = true;
			Begin();
		}
		passed += dt;
		float ratio = passed >= time - Epsilon ? 1f : passed / time;
		float value = Apply(Ease(ease, forward ? ratio : 1f - ratio));
		if (onUpdate != null)
		{
			onUpdate(value);
		}
		if (ratio < 1f)
		{
			return false;
		}
		legsDone++;
		if (legs <= 0 || legsDone < legs)
		{
			passed = time > 0f ? passed - time : 0f;
			if (pingPong)
			{
				forward = !forward;
			}
			else
			{
				applied = 0f;
			}
			return false;
		}
		Action done = onComplete;
		Cancel();
		if (done != null)
		{
			done();
		}
		return true;
	}

	void Begin()
	{
		if (fromSet)
		{
			if (kind == Kind.MoveLocalX || kind == Kind.MoveLocalY || kind == Kind.MoveY || kind == Kind.MoveAnchoredY || kind == Kind.Alpha)
			{
				Apply(0f);
			}
			return;
		}
		Transform t = needsObject ? gameObject.transform : null;
		switch (kind)
		{
			case Kind.Move:
			case Kind.MoveToTransform:
				from = t.position;
				break;
			case Kind.MoveAnchored:
				from = ((RectTransform)t).anchoredPosition;
				break;
			case Kind.MoveAnchoredY:
				from.x = ((RectTransform)t).anchoredPosition.y;
				break;
			case Kind.MoveLocalX:
				from.x = t.localPosition.x;
				break;
			case Kind.MoveLocalY:
				from.x = t.localPosition.y;
				break;
			case Kind.MoveY:
				from.x = t.position.y;
				break;
			case Kind.Scale:
				from = t.localScale;
				break;
			case Kind.Alpha:
				from.x = GetAlpha();
				break;
		}
	}

	// Puts the tween at eased progress e and returns the value handed to setOnUpdate.
	float Apply(float e)
	{
		if (kind == Kind.Delay)
		{
			return e;
		}
		Transform t = gameObject.transform;
		float v = from.x + (to.x - from.x) * e;
		switch (kind)
		{
			case Kind.Move:
				t.position = Lerp(from, to, e);
				break;
			case Kind.MoveToTransform:
				if (target != null)
				{
					t.position = Lerp(from, target.position, e);
				}
				break;
			case Kind.MoveAnchored:
				((RectTransform)t).anchoredPosition = Lerp(from, to, e);
				break;
			case Kind.MoveAnchoredY:
			{
				RectTransform rt = (RectTransform)t;
				Vector2 p = rt.anchoredPosition;
				p.y = v;
				rt.anchoredPosition = p;
				break;
			}
			case Kind.MoveLocalX:
			{
				Vector3 p = t.localPosition;
				p.x = v;
				t.localPosition = p;
				break;
			}
			case Kind.MoveLocalY:
			{
				Vector3 p = t.localPosition;
				p.y = v;
				t.localPosition = p;
				break;
			}
			case Kind.MoveY:
			{
				Vector3 p = t.position;
				p.y = v;
				t.position = p;
				break;
			}
			case Kind.Scale:
				t.localScale = Lerp(from, to, e);
				break;
			case Kind.RotateAround:
			{
				float angle = to.x * e;
				t.localEulerAngles = t.localEulerAngles + axis * (angle - applied);
				applied = angle;
				break;
			}
			case Kind.Value:
				if (onValue != null)
				{
					onValue(v);
				}
				return v;
			case Kind.Alpha:
				SetAlpha(v);
				return v;
		}
		return e;
	}

	float GetAlpha()
	{
		SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
		if (sprite != null)
		{
			return sprite.color.a;
		}
		Graphic graphic = gameObject.GetComponent<Graphic>();
		return graphic != null ? graphic.color.a : 1f;
	}

	void SetAlpha(float a)
	{
		SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
		if (sprite != null)
		{
			Color c = sprite.color;
			c.a = a;
			sprite.color = c;
		}
		Graphic graphic = gameObject.GetComponent<Graphic>();
		if (graphic != null)
		{
			Color c = graphic.color;
			c.a = a;
			graphic.color = c;
		}
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float e)
	{
		return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
	}

	// Standard easing curves on progress t in [0, 1].
	internal static float Ease(LeanTweenType type, float t)
	{
		const float c1 = 1.70158f;
		const float c3 = c1 + 1f;
		switch (type)
		{
			case LeanTweenType.easeInQuad:
				return t * t;
			case LeanTweenType.easeOutQuad:
				return t * (2f - t);
			case LeanTweenType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
			case LeanTweenType.easeInCubic:
				return t * t * t;
			case LeanTweenType.easeOutCubic:
				return 1f - (1f - t) * (1f - t) * (1f - t);
			case LeanTweenType.easeInOutCubic:
				return t < 0.5f ? 4f * t * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) * (2f - 2f * t) / 2f;
			case LeanTweenType.easeInSine:
				return 1f - MathF.Cos(t * MathF.PI / 2f);
			case LeanTweenType.easeOutSine:
				return MathF.Sin(t * MathF.PI / 2f);
			case LeanTweenType.easeInOutSine:
				return (1f - MathF.Cos(MathF.PI * t)) / 2f;
			case LeanTweenType.easeInBack:
				return c3 * t * t * t - c1 * t * t;
			case LeanTweenType.easeOutBack:
				return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
			case LeanTweenType.easeInOutBounce:
				return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
			default:
				return t;
		}
	}

	static float BounceOut(float x)
	{
		const float n1 = 7.5625f;
		const float d1 = 2.75f;
		if (x < 1f / d1)
		{
			return n1 * x * x;
		}
		if (x < 2f / d1)
		{
			x -= 1.5f / d1;
			return n1 * x * x + 0.75f;
		}
		if (x < 2.5f / d1)
		{
			x -= 2.25f / d1;
			return n1 * x * x + 0.9375f;
		}
		x -= 2.625f / d1;
		return n1 * x * x + 0.984375f;
	}
}

// In the plug-in LeanTween is also the MonoBehaviour whose Update drives the tweens; one hidden
// instance is made on first use and kept across scene loads.
public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	void Update()
	{
		if (this != runner)
		{
			return;
		}
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (tween.removed)
			{
				continue;
			}
			bool over;
			try
			{
				over = tween.Tick();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				over = true;
			}
			if (over)
			{
				tween.Cancel();
				tweens.Remove(tween);
			}
		}
	}

	static LTDescr Add(LTDescr tween)
	{
		if (runner == null)
		{
			if (!ReferenceEquals(runner, null))
			{
				// The world was torn down with the runner: its tweens went with it.
				tweens.Clear();
			}
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<LeanTween>();
		}
		// The list grows without bound here, while the plug-in reserves a fixed number of tween
		// slots when it initialises and cannot hold tweens beyond them.
		tweens.Add(tween);
		return tween;
	}

	static void Cancel(Predicate<LTDescr> match)
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (match(tween))
			{
				tween.Cancel();
				tweens.Remove(tween);
			}
		}
	}

	// Cancelling never calls the tween's onComplete.
	public static void cancel(GameObject gameObject)
	{
		Cancel(t => ReferenceEquals(t.gameObject, gameObject));
	}

	public static void cancel(GameObject gameObject, int uniqueId)
	{
		Cancel(t => ReferenceEquals(t.gameObject, gameObject) && t.id == uniqueId);
	}

	public static void cancel(RectTransform rect)
	{
		GameObject gameObject = rect.gameObject;
		Cancel(t => ReferenceEquals(t.gameObject, gameObject));
	}

	public static void cancel(int uniqueId)
	{
		Cancel(t => t.id == uniqueId);
	}

	public static void cancel(LTRect ltRect, int uniqueId)
	{
		cancel(uniqueId);
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Add(new LTDescr(LTDescr.Kind.Delay, null, delayTime).setOnComplete(callback));
	}

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		return Add(new LTDescr(LTDescr.Kind.Delay, gameObject, delayTime).setOnComplete(callback));
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.Move, gameObject, time).To(to));
	}

	public static LTDescr move(GameObject gameObject, Transform to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.MoveToTransform, gameObject, time).ToTarget(to));
	}

	// A RectTransform moves by its anchored position.
	public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.MoveAnchored, rectTrans.gameObject, time).To(to));
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.MoveLocalX, gameObject, time).To(new Vector3(to, 0f, 0f)));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.MoveLocalY, gameObject, time).To(new Vector3(to, 0f, 0f)));
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.MoveY, gameObject, time).To(new Vector3(to, 0f, 0f)));
	}

	public static LTDescr moveY(RectTransform rectTrans, float to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.MoveAnchoredY, rectTrans.gameObject, time).To(new Vector3(to, 0f, 0f)));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.Scale, gameObject, time).To(to));
	}

	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
	{
		return scale(rectTrans.gameObject, to, time);
	}

	// Turns the object by `add` degrees about the axis over `time`.
	public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.RotateAround, gameObject, time).Around(axis, add));
	}

	public static LTDescr rotateAround(RectTransform rectTrans, Vector3 axis, float add, float time)
	{
		return rotateAround(rectTrans.gameObject, axis, add, time);
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.Value, gameObject, time).Values(callOnUpdate, from, to));
	}

	// The value reaches the caller through setOnUpdate.
	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.Value, gameObject, time).Values(null, from, to));
	}

	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		return Add(new LTDescr(LTDescr.Kind.Alpha, gameObject, time).To(new Vector3(to, 0f, 0f)));
	}

	public static float easeOutSine(float start, float end, float val)
	{
		return start + (end - start) * LTDescr.Ease(LeanTweenType.easeOutSine, val);
	}
}

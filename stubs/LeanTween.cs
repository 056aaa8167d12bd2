// Stand-in for the LeanTween tween library: a small working replacement written from the scripts' calls. Each tween
// takes its start value when made, runs in Engine.Frame, and calls its completion when it ends.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
	internal GameObject target;
	internal float time;
	internal Action<float> apply;
	float elapsed;
	Action onComplete;
	Func<float, float> ease = t => t;

	public LTDescr setOnComplete(Action action)
	{
		onComplete = action;
		return this;
	}

	public LTDescr setEaseOutBack()
	{
		ease = t => 1 - Back(1 - t);
		return this;
	}

	public LTDescr setEaseInBack()
	{
		ease = Back;
		return this;
	}

	static float Back(float t) => t * t * (2.70158f * t - 1.70158f);

	// Advances the tween by dt; true once it has ended. A tween whose object is gone ends with no completion.
	internal bool Step(float dt)
	{
		if (!target) return true;
		elapsed += dt;
		float t = time > 0 ? Math.Min(elapsed / time, 1) : 1;
		apply(ease(t));
		if (t < 1) return false;
		onComplete?.Invoke();
		return true;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	internal static void Update(float dt)
	{
		foreach (LTDescr tween in tweens.ToArray())
			if (tween.Step(dt)) tweens.Remove(tween);
	}

	static LTDescr Add(GameObject target, float time, Action<float> apply)
	{
		LTDescr tween = new LTDescr { target = target, time = time, apply = apply };
		tweens.Add(tween);
		return tween;
	}

	static float Lerp(float from, float to, float t) => from + (to - from) * t;

	static Color WithAlpha(Color color, float a)
	{
		color.a = a;
		return color;
	}

	public static LTDescr alpha(GameObject go, float to, float time)
	{
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
		float from = renderer ? renderer.color.a : to;
		return Add(go, time, t => { if (renderer) renderer.color = WithAlpha(renderer.color, Lerp(from, to, t)); });
	}

	public static LTDescr moveY(RectTransform rt, float to, float time)
	{
		float from = rt.anchoredPosition.y;
		return Add(rt.gameObject, time, t => rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, Lerp(from, to, t)));
	}

	public static LTDescr LeanMoveY(this RectTransform rt, float to, float time) => moveY(rt, to, time);

	public static LTDescr LeanAlphaText(this RectTransform rt, float to, float time)
	{
		Text text = rt.GetComponent<Text>();
		float from = text.color.a;
		return Add(rt.gameObject, time, t => text.color = WithAlpha(text.color, Lerp(from, to, t)));
	}

	public static LTDescr LeanColor(this RectTransform rt, Color to, float time)
	{
		Image image = rt.GetComponent<Image>();
		Color from = image.color;
		return Add(rt.gameObject, time, t => image.color = Color.Lerp(from, to, t));
	}
}

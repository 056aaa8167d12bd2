/*
 * Small Unity helpers used as extension methods. Most of them copy a struct value (a transform's
 * position or Euler angles, a RectTransform's anchoredPosition, or a renderer's colour), change
 * one component, and assign the copy back. Writing one component of the property directly would
 * only change a temporary copy. The rest convert the mouse position to world space through
 * Camera.main, fetch or update components by type, and run a callback after a delay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bunch of Extension Method.
/// </summary>
public static class ExtensionMethod
{
	/// <summary>
	/// Sets the Z Euler angle to an absolute value and keeps the current X and Y angles.
	/// </summary>
	public static void RotateZ(this GameObject go, float angle){
		Vector3 angles = go.transform.eulerAngles;
		angles.z = angle;
		go.transform.eulerAngles = angles;
	}

	public static void MoveX(this GameObject go, float pos)
	{
		Vector3 position = go.transform.position;
		position.x = pos;
		go.transform.position = position;
	}

	public static void MoveLocalX(this GameObject go, float pos)
	{
		Vector3 position = go.transform.localPosition;
		position.x = pos;
		go.transform.localPosition = position;
	}

	/// <summary>
	/// anchoredPosition is a Vector2 and is widened to a Vector3 here, so the z of 0 is dropped
	/// again when it is written back.
	/// </summary>
	public static void MoveX(this RectTransform rt, float pos)
	{
		Vector3 position = rt.anchoredPosition;
		position.x = pos;
		rt.anchoredPosition = position;
	}

	/// <summary>
	/// Moves relative to the current world x, unlike MoveX: x = 2 with val = 0.5 ends at 2.5.
	/// </summary>
	public static void SlideX(this GameObject go, float val)
	{
		Vector3 position = go.transform.position;
		position.x += val;
		go.transform.position = position;
	}

	public static void MoveY(this GameObject go, float pos)
	{
		Vector3 position = go.transform.position;
		position.y = pos;
		go.transform.position = position;
	}
	public static void MoveLocalY(this GameObject go, float pos)
	{
		Vector3 position = go.transform.localPosition;
		position.y = pos;
		go.transform.localPosition = position;
	}

	public static void MoveY(this RectTransform rt, float pos)
	{
		Vector3 position = rt.anchoredPosition;
		position.y = pos;
		rt.anchoredPosition = position;
	}

	/// <summary>
	/// Needs a camera tagged MainCamera, because Camera.main is null otherwise.
	/// </summary>
	public static void SetToMousePos(this GameObject go, float offsetX = 0, float offsetY = 0)
	{
		Vector3 mousePos = Input.mousePosition;
		mousePos = Camera.main.ScreenToWorldPoint(mousePos);
		// Keeps the object's own depth instead of the z produced by ScreenToWorldPoint, so only x
		// and y follow the mouse.
		mousePos.z = go.transform.position.z;
		// Offsets are added after the conversion, so they are in world units, not pixels.
		mousePos.x += offsetX;
		mousePos.y += offsetY;
		go.transform.position = mousePos;
	}

	public static Vector2 GetMouseUnitPos()
	{
		Vector2 mousePos = Input.mousePosition;
		// The world point is stored in a Vector2, so its z is discarded.
		mousePos = Camera.main.ScreenToWorldPoint(mousePos);
		return mousePos;
	}

	public static SpriteRenderer GetSpriteRenderer(this GameObject go)
	{
		return go.GetComponent<SpriteRenderer>();
	}

	// Change Sprite

	public static void ChangeSprite(this GameObject go, Sprite spr)
	{
		// GetComponent returns null when the component is missing, so this line then throws a
		// NullReferenceException.
		go.GetComponent<SpriteRenderer>().sprite = spr;
	}

	public static void ChangeImageSprite(this GameObject go, Sprite spr)
	{
		go.GetComponent<Image>().sprite = spr;
	}
	public static void ChangeImageSprite(this RectTransform rt, Sprite spr)
	{
		rt.GetComponent<Image>().sprite = spr;
	}

	public static RectTransform GetRectTransform(this GameObject go)
	{
		return go.GetComponent<RectTransform>();
	}

	// Decrease Alpha
	public static void DecreaseAlpha(this SpriteRenderer renderer, float value){
		Color color = renderer.color;
		// No clamping happens here: alpha 0.3 minus 0.5 stores -0.2.
		color.a -= value;
		renderer.color = color;
	}

	public static void SetAlphaTo(this SpriteRenderer renderer, float value)
	{
		Color color = renderer.color;
		color.a = value;
		renderer.color = color;
	}

	// Stop ParticleSystems
	public static void StopParticleSystems(this GameObject go)
	{
		go.GetComponent<ParticleSystem>().Stop();
	}

	public static void PlayParticleSystems(this GameObject go)
	{
		go.GetComponent<ParticleSystem>().Play();
	}

	public static void DelayAction(this MonoBehaviour mono, Action act, float delay)
	{
		// A throwaway GameObject acts only as the target of an alpha tween, so that LeanTween
		// times the delay.
		GameObject go = new GameObject();
		LeanTween.alpha(go, 0, delay).setOnComplete(
			() =>
			{
				// The timer object is destroyed before act runs on completion.
				GameObject.Destroy(go);
				act();
			});
	}
}

/*
 * Fills every page of the collection book on the first frame. A tapped item's sprite and tint are
 * shown in one preview image, reached through the static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectionScene : MonoBehaviour
{
	public static CollectionScene instance;

	/// <summary>
	/// Images on each page of the collection book.
	/// </summary>
	public int imageSlot = 9;

	[SerializeField] CollectionContainer[] pages;
	[SerializeField] Image previewImage;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].GenerateContent();
		}
	}

	public void PreviewItem(Sprite sprite, Color color)
	{
		previewImage.sprite = sprite;
		previewImage.color = color;
	}
}

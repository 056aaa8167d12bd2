/*
 * Shows one collection item. Set loads the item sprite by number and tints it black, then switches
 * it to white when ItemManager marks the item unlocked. A click forwards the sprite and its colour
 * to the scene preview.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CollectionImage : MonoBehaviour
{
    Image icon;
    int id;
    void Awake(){

    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void Set(int num){

        id = num;

        icon = transform.GetChild(0).GetComponent<Image>();
        

        icon.sprite = Resources.Load<Sprite>("Sprites/GiftItems/Item "+num);
        icon.gameObject.GetRectTransform().LeanColor(Color.black,0);

        // A value of 1 in UnlockedItem marks the item as unlocked, and any other value leaves it
        // black.
        bool unlocked = ItemManager.UnlockedItem[num]==1;

        if(unlocked){
            icon.gameObject.GetRectTransform().LeanColor(Color.white,0);
        }
    }

    public void OnClick(){

        SoundManager.PlayButtonClick();

        CollectionScene.instance.PreviewItem(icon.sprite,icon.color);
        
    }
}

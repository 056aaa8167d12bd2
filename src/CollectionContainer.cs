/*
 * Fills a collection page with item thumbnails. GenerateContent builds up to
 * CollectionScene.instance.imageSlot CollectionImage objects from a prefab, lays them out on a
 * three-column grid and gives each its item number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CollectionContainer : MonoBehaviour
{
    public int pageNumber;

    GameObject collectionImagePrefabs;

    bool generated = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void GenerateContent(){
        // This guard means a page builds its thumbnails only once, and any later call returns at
        // once.
        if(generated==true) return;

        generated = true;

        if(collectionImagePrefabs==null)
            collectionImagePrefabs = Resources.Load<GameObject>("Prefabs/UI/CollectionImage");


        float step = 116;
        
        float backHorizontal = -118;
        float horizontal = backHorizontal;

        float vertical = 71;

        int xslot = 3;
        float column = 0;

        for(int i=0;i<CollectionScene.instance.imageSlot;i++)
        {

            // Item numbers start at 1, so with imageSlot 9, page 2 shows items 19 to 27.
            int imageNumber = pageNumber*CollectionScene.instance.imageSlot + i + 1;

            // The last page stops early once the item count runs out.
            if(imageNumber>ItemManager.TotalItem){
                return;
            }

            GameObject go = Instantiate(collectionImagePrefabs);
            go.transform.SetParent(transform);
            go.GetRectTransform().localScale = new Vector2(1,1);
            go.name = "CollectionImage " + imageNumber;
            go.GetRectTransform().anchoredPosition = new Vector2(horizontal,vertical);
            go.GetComponent<CollectionImage>().Set(imageNumber);

            horizontal +=step;
            column++;
            // After three columns the row wraps. Slots go to x -118, -2 and 114 at y 71, then back
            // to -118 at y -45.
            if(column>=xslot){
                column=0;
                horizontal = backHorizontal;
                vertical-=step;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

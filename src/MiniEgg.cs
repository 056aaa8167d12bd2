/*
 * Gives a mini egg a random sprite from the current egg set and reports its number to GumballScene
 * when it reaches the MiniEggCollider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniEgg : MonoBehaviour
{

    int eggNum;
    // Start is called before the first frame update
    void Start()
    {

        // Random.Range with ints excludes the upper bound, so set 0 gives 41 to 50, set 1 gives 1
        // to 10, and so on. Any other set leaves eggNum at 0.
        if(Reg.currentEggSet==0)
            eggNum = Random.Range(41,51);

        if(Reg.currentEggSet==1)
            eggNum = Random.Range(1,11);

        if(Reg.currentEggSet==2)
            eggNum = Random.Range(11,21);
        
        if(Reg.currentEggSet==3)
            eggNum = Random.Range(21,31);

        if(Reg.currentEggSet==4)
            eggNum = Random.Range(31,41);

        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Telur Kecil/Telur "+ eggNum);
        transform.position = new Vector3(transform.position.x,transform.position.y,-1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseDown(){
        GumballScene.instance.AddForceToMiniEggs(this.gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "MiniEggCollider")
        {
            // The collider object is destroyed, and this egg removes itself 0.1 s after passing
            // its number to SetSelectedEgg.
            Destroy(col.gameObject);
            GumballScene.instance.SetSelectedEgg(eggNum);

            this.DelayAction(()=>{

                Destroy(this.gameObject);
            },.1f);
            
        }
        
    }
}

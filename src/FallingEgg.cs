using UnityEngine;
using UnityEngine.SceneManagement;

public class FallingEgg : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes the upper bound, so this is 1 to 10. It is stored in Reg
        // for other scripts to read.
        Reg.eggNumber = Random.Range(1,11);
        this.gameObject.GetSpriteRenderer().sprite = Resources.Load<Sprite>("Sprites/Telur Kecil/Telur "+Reg.eggNumber);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerExit2D(Collider2D col)
    {
        Debug.Log(col.gameObject.name);
        // Matched by object name, so renaming the border stops the scene change.
        if (col.gameObject.name == "Bottom Border")
        {
            SceneManager.LoadScene("PachinkoScene");
        }
        
    }
}

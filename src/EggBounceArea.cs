using UnityEngine;
using UnityEngine.SceneManagement;

public class EggBounceArea : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Passes the bounce area itself rather than an egg; OnMouseDown needs a collider here.
    /// </summary>
    void OnMouseDown(){
        GumballScene.instance.AddForceToMiniEggs(this.gameObject);
    }
}

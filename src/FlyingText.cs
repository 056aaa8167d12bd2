/*
 * Animates a floating "+value" label that rises, fades and then destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FlyingText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Set(int val, Vector2 pos){

        GetComponent<Text>().text = "+"+val;
        gameObject.GetRectTransform().anchoredPosition = pos;

        gameObject.GetRectTransform().LeanMoveY(pos.y + 150,.8f);
        // Alpha is cut to 0 at once, then brought back up to 1 over 0.1 s.
        gameObject.GetRectTransform().LeanAlphaText(0,0).setOnComplete(()=>{
            gameObject.GetRectTransform().LeanAlphaText(1,.1f);
        });
        
        // The fade-out starts at 0.55 s and lasts 0.25 s, so the object is destroyed at about 0.8
        // s, as the 150-unit rise ends.
        this.DelayAction(()=>{
            gameObject.GetRectTransform().LeanAlphaText(0,.25f).setOnComplete(()=>{

                Destroy(gameObject);
            });
        },0.55f);
    }

    
}

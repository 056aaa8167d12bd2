/*
 * Runs hole selection for the pachinko egg. A lit lamp cycles across the holes until StopLamp is
 * called. DropEgg then blinks the chosen lamp, moves the PachinkoEgg over that hole and lets
 * physics drop it. The egg stays static from Start until the end of DropEgg. StopLamp also sets
 * shared PachinkoScene state: the tutorial hint, eggDropped and tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HoleIndicator : MonoBehaviour
{

    /// <summary>
    /// There is one lamp per hole, and the index into this array is the hole number that DropEgg
    /// uses.
    /// </summary>
    [SerializeField] GameObject[] lamp;
    [SerializeField] Sprite spriteA;
    [SerializeField] Sprite spriteB;
    int holeNumber = 0;

    /// <summary>
    /// This is the delay before the first lamp step, and later steps use 0.15 s.
    /// </summary>
    float tick = .1f;

    bool allowUpdate = true;

    [SerializeField]
    GameObject stopButton;
    // Start is called before the first frame update
    void Start()
    {
        // Holding the egg static keeps it from falling while the player picks a hole.
        PachinkoEgg.instance.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        InitIndicator();
    }

    private void InitIndicator(){
        // Sprite names use the background index plus 1, so background 0 loads "1A" and "1B". A
        // marks the current hole and B marks the others.
        spriteA = Resources.Load<Sprite>("Sprites/Pachinko/"+ (Reg.currentPachinkoBG+1) +"A");
        spriteB = Resources.Load<Sprite>("Sprites/Pachinko/"+ (Reg.currentPachinkoBG+1) +"B");

        for(int i=0;i<lamp.Length;i++){
            lamp[i].ChangeImageSprite(spriteB);
        }
        lamp[holeNumber].ChangeImageSprite(spriteA);
    }

    // Update is called once per frame
    void Update()
    {
        
        UpdateTimer();
        
        
    }

    private void UpdateTimer(){
        if(!allowUpdate) return;
        
        tick -=Time.deltaTime;
        if(tick<0){
            tick = .15f;
            holeNumber++;
            // This wraps to the first lamp after the last one, so with four lamps the order runs
            // 0, 1, 2, 3, 0.
            if(holeNumber>=lamp.Length) holeNumber = 0;

            for(int i=0;i<lamp.Length;i++){
                lamp[i].ChangeImageSprite(spriteB);
            }
            lamp[holeNumber].ChangeImageSprite(spriteA);
        }
        
        
    }

    public void StopLamp()
    {
        // Stopping the cycle keeps holeNumber fixed for DropEgg.
        allowUpdate = false;
        Destroy(stopButton);
        StartCoroutine(DropEgg());
        PachinkoScene.instance.fingerClickTutorial.SetActive(false);
        PachinkoScene.instance.eggDropped = true;
        PachinkoScene.instance.tick = 0;
    }

    IEnumerator DropEgg()
    {
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteB);
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteA);
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteB);
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteA);
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteB);
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteA);
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteB);
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteA);
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteB);
        yield return new WaitForSeconds(.1f);
        lamp[holeNumber].ChangeImageSprite(spriteA);
        // Holes 0 to 3 map to x values 0.8 apart, from -1.2 to 1.2. Any other hole number leaves
        // the egg where it is.
        if (holeNumber == 0)
            PachinkoEgg.instance.gameObject.MoveX(-1.2f);
        if (holeNumber == 1)
            PachinkoEgg.instance.gameObject.MoveX(-0.4f);
        if (holeNumber == 2)
            PachinkoEgg.instance.gameObject.MoveX(0.4f);
        if (holeNumber == 3)
            PachinkoEgg.instance.gameObject.MoveX(1.2f);
        yield return new WaitForSeconds(.1f);
        // The egg turns dynamic and falls only here, 0.1 s after it was moved.
        PachinkoEgg.instance.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }
}

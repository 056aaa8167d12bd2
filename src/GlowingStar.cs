using UnityEngine;
using UnityEngine.SceneManagement;

public class GlowingStar : MonoBehaviour
{
    [SerializeField]
    public int id;

    float rotationSpeed = .8f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Adds 0.8 degrees per frame, so speed follows frame rate: 48 degrees per second at 60
        // fps.
        gameObject.RotateZ(transform.eulerAngles.z+rotationSpeed);
    }

    
}

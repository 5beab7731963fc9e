using UnityEngine;

public class CubeRotate : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 2 degrees per frame, so the speed follows the frame rate.
        transform.Rotate(0, 2, 0);
    }
}

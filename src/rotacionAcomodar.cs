using UnityEngine;

public class rotacionAcomodar : MonoBehaviour
{
    public Vector3 rotacion;
    // Start is called before the first frame update
    void Start()
    {
        // Sets the world rotation once from rotacion in Euler degrees. Later edits to rotacion
        // have no effect.
        var rot = new Quaternion();
        rot.eulerAngles = rotacion;
        transform.rotation = rot;
    }

}

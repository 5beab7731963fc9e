using UnityEngine;

public class InvocadoTv : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        var F = GameObject.FindGameObjectsWithTag("Piece");

        for (int I = 0; I < F.Length; I++)
        {
            if(F[I].GetComponent<InvocadoTv>() != null && F[I] != gameObject) Destroy(F[I]);
        }
    }
}

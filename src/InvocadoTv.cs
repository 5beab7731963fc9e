using UnityEngine;

public class InvocadoTv : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Keeps only this instance: other objects tagged Piece that carry InvocadoTv are
        // destroyed.
        var piezas = GameObject.FindGameObjectsWithTag("Piece");

        for (int I = 0; I < piezas.Length; I++)
        {
            if(piezas[I].GetComponent<InvocadoTv>() != null && piezas[I] != gameObject) Destroy(piezas[I]);
        }
    }
}

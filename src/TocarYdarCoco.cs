/*
 * Collectible that reports one coconut to its MisionCocos mission when a Player-tagged collider
 * touches it, then destroys itself.
 */
using UnityEngine;

public class TocarYdarCoco : MonoBehaviour {

    [SerializeField]
    private MisionCocos Padre;

    private void OnTriggerEnter(Collider Col)
    {
        if (Col.tag == "Player")
        {
            Padre.RecibirCoco();
            Destroy(this.gameObject);
        }
    }

}

/*
 * Forwards a chosen emote index to the spawned player's EmotesCharacter component.
 */
using UnityEngine;

public class Emotes : MonoBehaviour
{
    [SerializeField]
    SpawnerJugador Padre;
    public void EmoteEnviar(int numerador)
    {
        Padre.EsteJugador.GetComponent<EmotesCharacter>().SetEmoji(numerador);
    }
}

/*
 * One row of the private-room list: Constructor keeps a room and shows its name and player count,
 * and Seleccionar hands that room to Padre.
 */
using UnityEngine;
using UnityEngine.UI;

public class botonSala : MonoBehaviour
{
    public SalaPrivada Padre;
    [SerializeField] private Text NombreTx;
    [SerializeField] private Text JugadoresTx;
    private RoomInfo Sala;

    public void Constructor(RoomInfo SalaRc)
    {
        Sala = SalaRc;
        NombreTx.text = SalaRc.Name;
        JugadoresTx.text = SalaRc.PlayerCount + "/" + SalaRc.MaxPlayers;
    }

    public void Seleccionar()
    {
        Padre.RecibirSala(Sala);
    }
}

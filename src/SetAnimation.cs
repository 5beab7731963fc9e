using UnityEngine;

public class SetAnimation : MonoBehaviour
{
    [SerializeField] private SpawnerJugador Padre;
    [SerializeField] private bl_PlayerMovement AnimacionSet;
    [SerializeField] private GameObject[] AnimacionesProListado;
    #region publicos

    //DEFECTO
    /*0=  Live Idle
      1=  Hit Right Back
      2=  Hit Right Front
      3=  Hit Left Front
      4= Hit Left Back
       5=  Dive
       6=  Hatch Difusse x2
       7=  Spiral Effect
       8=  Flight / Release Effect
       9=  Idle
       10=  Picked
       11=  Ready
       12=  Sleep / Stop Idle
       13=  Sit


        ADICIONALES 

        20=  Sitia 1 Torreta
        21=  Sitia 2 Torreta
        22=  Sitia 3 Torreta*/

    #endregion
    
    
    #region Funciones

    public void RectificarAnimacionesPro()
    {
        bool habilitar = false;
        // Requires a GameObject named "CHAT" with SistemaGuardado. Objects are only ever switched
        // on here, never off.
        if (GameObject.Find("CHAT").GetComponent<SistemaGuardado>().MisDatos.Complementos[0])
        {
            habilitar = true;
        }
        else
            habilitar = false;

        if (habilitar)
        {
            for (int i =0;i< AnimacionesProListado.Length; i++)
            {
                AnimacionesProListado[i].SetActive(true);
            }
        }
    }

    public void SetAnim(int Numerador)
    {
        // The movement component is looked up once from Padre.EsteJugador and then cached.
        if (AnimacionSet==null)
        {
            AnimacionSet = Padre.EsteJugador.GetComponent<bl_PlayerMovement>();
        }

        AnimacionSet.AnimacionPoner(Numerador);
    }





    #endregion
}

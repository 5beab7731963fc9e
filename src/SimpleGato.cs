using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
/// <summary>
/// A mission cat that, after being picked up, follows the local player using a NavMeshAgent.
/// </summary>
public class SimpleGato : MonoBehaviour
{
    //Target que perseguira el Gato
    public Transform Target;
    //Clase de gato
    public NavMeshAgent Ai;
    //Animaciones dle gato
    public Animator Anim;
    //Bool que define si el gato se puede agarrar por primera vez
    public bool SePuedeRecoger;
    //Padre el que tendra informacion sobre el numerador del gato, con padre solo envio informacion hacia "atras"
    public MisionGatos Padre;
    //Numerador del gato, es el que se le da por el script de padre que controla gatos (Padre)
    [SerializeField]
    private int Numerador;
    //Bool que es verdadera cuando el gato fue recogido
    public bool Recogido;
    //Corutina que genera busqueda y negacion del personaje
    public Coroutine Repetidor;
    // Use this for initialization
    void Start ()
    {
        StartCoroutine(Animaciones());
    }
    /// <summary>
    /// Before pickup, each call restarts a 5 second wait after which the cat can be collected.
    /// </summary>
    public void IrAlDestino()
    {
        Ai.SetDestination(Target.position);
        if (!Recogido)
        {
            StartCoroutine(Carga());
        }
    }
    private IEnumerator Carga()
    {
        yield return new WaitForSeconds(5f);
        SePuedeRecoger = true;
    }
    public void RecogerGatito()
    {
        // Reports the cat once; Recogido stops repeat reports and further pickup timers.
        if (SePuedeRecoger && Recogido == false)
        {
            Padre.RecibirGatito(Numerador);
            // From now on the target is the local player, refreshed every 0.2 seconds by
            // BuscarSeguir.
            Target = FindObjectOfType<SpawnerJugador>().EsteJugador.transform;
            IrAlDestino();
            Recogido = true;
            Repetidor =  StartCoroutine(BuscarSeguir());
        }
    }
    private IEnumerator BuscarSeguir()
    {
        while (true)
        {
             IrAlDestino();
            yield return new WaitForSeconds(0.2f);
        }
    }
    IEnumerator Animaciones()
    {
        while (true)
        {
            // Exact zero check: any nonzero speed, even tiny drift, shows the walk animation.
            if (Ai.velocity == Vector3.zero)
            {
                Anim.SetBool("Idle", true);
                Anim.SetBool("Walk", false);
             
            }
            else
            {
                Anim.SetBool("Idle", false);
                Anim.SetBool("Walk", true);
            }
            yield return new WaitForSeconds(0.07f);
        }
    }
  
    

  
}

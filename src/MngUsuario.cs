/*
 * Shows the outcome of PlayFab friend requests: every callback hides the loading window, and both
 * errors and successes go through a two-second message window. A successful friend list creates
 * one button per friend under RutaAmigos. Start reads the stored player id from PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

public class MngUsuario : MonoBehaviour
{
    private string id;
    #region ventanaError
   [Header("ventanaError")]
   [SerializeField] private GameObject VentanaError;
   [SerializeField] private Text MensajeErrorTexto;
   #endregion

   #region Agregar Amigo
   [Header("Agregar Amigo")]
   [SerializeField] private InputField NombreUsuarioInput; 
   [SerializeField] private GameObject VentanaCargando;
    #endregion

   #region Listado Amigos
   [Header("Listado Amigos")]
   [SerializeField] private Transform RutaAmigos;
   [SerializeField] private GameObject BotonAmigos;
    #endregion


   /// <summary>
   /// StopAllCoroutines halts every coroutine on this component, not only Merror. For example, a
   /// message at 0 s and another at 1 s leaves the second visible until 3 s.
   /// </summary>
   private void MensajeError(string Mensaje){
       StopAllCoroutines();
       StartCoroutine(Merror(Mensaje));
   }

   /// <summary>
   /// Each call hides the window 2 seconds after its own start; MensajeError stops the earlier
   /// call first, so it cannot close a newer message early.
   /// </summary>
   private IEnumerator Merror(string Mensaje){
       VentanaError.SetActive(true);
       MensajeErrorTexto.text = Mensaje;
       yield return new WaitForSeconds(2f);
       VentanaError.SetActive(false);

   }
   // Start is called before the first frame update
   void Start()
   {
       id = PlayerPrefs.GetString("Id");
   }



   public void AgregarAmigo(){
   }
   private void AgregarAmigoExito(AddFriendResult result){
       VentanaCargando.SetActive(false);
       // Success reuses the error window to show its text.
       MensajeError("Done!");
   }
   private void AgregarAmigoError(PlayFabError error){
       VentanaCargando.SetActive(false);
       MensajeError(error.ErrorMessage);
   }


   public void ListadoAmigos(){
   }

   private void ListadoAmigosExitoso(GetFriendsListResult result){
       VentanaCargando.SetActive(false);
       for(int i = 0; i < result.Friends.Count; i++){
           // Each friend gets its own instance of BotonAmigos parented to RutaAmigos, and its
           // botonFriend component takes the username and the PlayFab id.
           GameObject temp = Instantiate(BotonAmigos, RutaAmigos);
           temp.GetComponent<botonFriend>().Nombre.text = result.Friends[i].Username;
           temp.GetComponent<botonFriend>().id = result.Friends[i].FriendPlayFabId;
       }
   }
   private void ListadoAmigosError(PlayFabError error){
       VentanaCargando.SetActive(false);
       MensajeError(error.ErrorMessage);
   }

}

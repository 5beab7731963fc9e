/*
 * Reports a player through PlayFab with two chained requests. A username lookup yields the PlayFab
 * ID, and that ID is then sent with the typed reason as a report. The loading window stays visible
 * across both calls. Success shows green text, and failure shows the error message; both clear the
 * inputs.
 */
using PlayFab.ClientModels;
using PlayFab;
using UnityEngine.UI;
using UnityEngine;

public class ReportarJugador : MonoBehaviour
{
    [SerializeField] private Text ErrorTexto;
    [SerializeField] private InputField UsuarioInput, RasonInput;
    [SerializeField] private GameObject VentanaCargando; 

    

    public void EnviarReporte()
    {
        // An empty username is rejected locally and never reaches PlayFab.
        if (UsuarioInput.text.Length >= 1)
        {
            BuscarUsuario();
        }
        else
        {
            ErrorTexto.text = "Username Invalid";
        }
    }

    void BuscarUsuario()
    {
        VentanaCargando.SetActive(true);
        var request = new GetAccountInfoRequest { Username = UsuarioInput.text };
        PlayFabClientAPI.GetAccountInfo(request, OnBuscarSuccess, OnBuscarError);
    }
    private void OnBuscarSuccess(GetAccountInfoResult Result)
    {
        Debug.Log(Result.AccountInfo.PlayFabId);
        // The reason is read only now, after the lookup returns, so its current text is what gets
        // sent.
        Reportar(Result.AccountInfo.PlayFabId, RasonInput.text);
       

    }

    private void OnBuscarError(PlayFabError Error)
    {
        ErrorTexto.color = Color.red;
        UsuarioInput.text = string.Empty;
        RasonInput.text = string.Empty;
        VentanaCargando.SetActive(false);
        ErrorTexto.text = Error.ErrorMessage;
    }

    void Reportar(string playfabid,string razonss)
    {

        var request = new ReportPlayerClientRequest { ReporteeId = playfabid, Comment =razonss };

        // This reuses the lookup's error handler, so a failed report also hides the loading window
        // and clears both fields.
        PlayFabClientAPI.ReportPlayer(request, OnReportSuccess, OnBuscarError);

    }
    void OnReportSuccess(ReportPlayerClientResult Resultado)
    {
        ErrorTexto.color = Color.green;
        ErrorTexto.text = "Success";
        VentanaCargando.SetActive(false);
        UsuarioInput.text = string.Empty;
        RasonInput.text = string.Empty;

    }



}

/*
 * A UI row that controls one audio source's volume. Constructor binds the source, a mute icon and
 * a name label and sets the slider and button state from the current volume. AudioVolumen applies
 * slider values and switches between the muted and unmuted states at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMute : MonoBehaviour
{
    [SerializeField] private AudioSource PadreAudio;

    [SerializeField] private GameObject iconoMute;

    [SerializeField] private Text Nombre;

    [SerializeField] private Slider SlideS;

    [SerializeField] private GameObject BotonEnIconoMute,BotonEnIconoNoMute;

    public void Constructor(string NombreRc, GameObject IconoMuteRc, AudioSource LinkAudio)
    {
        // A null source keeps the previous binding, and the slider and buttons stay unchanged.
        if(LinkAudio != null) {
            PadreAudio = LinkAudio;
            SlideS.value = LinkAudio.volume;
            if (LinkAudio.volume <= 0)
            {
                BotonEnIconoMute.SetActive(true);
                BotonEnIconoNoMute.SetActive(false);
            }
            else
            {
                BotonEnIconoMute.SetActive(false);
                BotonEnIconoNoMute.SetActive(true);            
            }
        } 
        // A null icon keeps the one already assigned, which AudioVolumen needs to show or hide.
        if(IconoMuteRc != null) {
            iconoMute = IconoMuteRc;
        }
        Nombre.text = NombreRc;
    }

    public void AudioVolumen(float valor)
    {
        if (PadreAudio != null)
        {
            PadreAudio.volume = valor;
            // Zero or below counts as muted; 0.01 already counts as unmuted and hides the mute
            // icon.
            if (valor <= 0)
            {
                iconoMute.SetActive(true);
                BotonEnIconoMute.SetActive(true);
                BotonEnIconoNoMute.SetActive(false);
            }
            else
            {
                iconoMute.SetActive(false);
                BotonEnIconoMute.SetActive(false);
                BotonEnIconoNoMute.SetActive(true);
            }
        }
    }
}

/*
 * Shows this object's renderer only while the voice speaker on the parent object is playing; if
 * either component is missing at start, the script disables itself and stops updating.
 */
using UnityEngine;

public class HighlightSpeaker : MonoBehaviour
{
    private PhotonVoiceSpeaker speaker;
    private Renderer rendererComp;

    void Start ()
    {
        speaker = transform.parent.GetComponent<PhotonVoiceSpeaker>();
        if (speaker == null)
        {
            this.enabled = false;
            return;
        }
        rendererComp = GetComponent<Renderer>();
        if (rendererComp == null)
        {
            this.enabled = false;
            return;
        }
    }

    void Update ()
    {
        if (speaker != null) {
            rendererComp.enabled = speaker.IsPlaying;
        }
    }
}

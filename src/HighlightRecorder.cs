/*
 * Shows this object's renderer only while the voice recorder on the parent object is transmitting;
 * if either component is missing at start, the script disables itself and stops updating.
 */
using UnityEngine;

public class HighlightRecorder : MonoBehaviour
{
    private PhotonVoiceRecorder recorder;
    private Renderer rendererComp;

    void Start ()
    {
        recorder = transform.parent.GetComponent<PhotonVoiceRecorder>();
        if (recorder == null)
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
        if (recorder != null) {
            rendererComp.enabled = recorder.IsTransmitting;
        }
    }
}

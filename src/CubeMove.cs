/*
 * Moves a transform at 5 units per second along its local up, down, left or right while the
 * matching D-pad direction is held, as reported by EasyInput.
 */
using UnityEngine;
using UnityEngine.UI.Menu;

public class CubeMove : MonoBehaviour
{
    public Transform trans;
    
    /// <summary>
    /// Falls back to this object's own transform when none was assigned.
    /// </summary>
    void Awake()
    {
        if (trans == null)
            trans = this.transform;
    }

	void Update()
    {
        if (EasyInput.GetKey(EasyKeyCode.DPadUp))
        {
            trans.Translate(Vector3.up * 5.0f * Time.deltaTime);
        }
        if (EasyInput.GetKey(EasyKeyCode.DPadDown))
        {
            trans.Translate(Vector3.down * 5.0f * Time.deltaTime);
        }
        if (EasyInput.GetKey(EasyKeyCode.DPadRight))
        {
            trans.Translate(Vector3.right * 5.0f * Time.deltaTime);
        }
        if (EasyInput.GetKey(EasyKeyCode.DPadLeft))
        {
            trans.Translate(Vector3.left * 5.0f * Time.deltaTime);
        }
    }
}

/*
 * A UNet behaviour where only the instance with authority reacts to keys. P makes child a child of
 * parent, and U detaches child to the scene root.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ChildingTestScript : NetworkBehaviour {

    public GameObject parent;
    public GameObject child;

	void Update ()
    {
        if(hasAuthority)
        {
            if(Input.GetKeyDown(KeyCode.P))
            {
                child.transform.parent = parent.transform;
            }
            if(Input.GetKeyDown(KeyCode.U))
            {
                child.transform.parent = null;
            }
        }
	}

    void UNetVersion()
    {

    }

    /// <summary>
    /// Returning false reports that no state was written, and OnDeserialize reads nothing, so this
    /// component adds no data of its own to network updates.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {

    }


}

// Stand-ins for two asset-store kits the spawner wires to the local player: HellTap's Interaction Kit (with the
// project's added Iniciar(), which starts it for the spawned player) and Lovatto's vehicle kit (the scene's
// vehicles and seats learn who the local player is). Plain: they only keep what they are given.
using UnityEngine;

namespace HellTap.InteractionKit
{
    public class InteractionKit : MonoBehaviour
    {
        public void Iniciar() { enabled = true; }
    }

    public class InteractionKitGUI : MonoBehaviour
    {
        public void Iniciar() { enabled = true; }
    }
}

public class bl_VehicleManager : MonoBehaviour
{
    public GameObject Player;
    public PhotonView LocalPlayerView;
}

public class bl_Passenger : MonoBehaviour
{
    public GameObject Player;
    public PhotonView LocalPlayerView;
    public bl_PlayerCar PlayerCar;
}

public class bl_PlayerCar : MonoBehaviour { }

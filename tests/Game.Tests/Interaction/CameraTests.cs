/*
 * Checks the camera scripts on the own player built by CameraPlayer. TerceraPersona switches
 * between first-person, third-person and fly cameras. MoverManos shows a hand view whose IK goals
 * follow the hand gizmos. CambiarCam switches the player's cameras through the Spawner, and
 * ExtendedFlycam and SmoothFollow move over frames. Most assertions read active states, positions
 * and the head-look target, so each step shows what a mode turns on and off.
 */
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

namespace Game.Tests.Interaction
{
    // J65: cameras.
    public class CameraTests : InteractionTest
    {
        [Fact]
        public void TerceraPersonaSwitchesFirstThirdPersonAndTheFlyCamera()
        {
            var me = CameraPlayer();
            // The player is placed at x=5 so the third-person camera position shows the offset
            // added to it.
            me.transform.position = new Vector3(5, 0, 0);
            var tp = me.GetComponent<TerceraPersona>();
            var head = me.GetComponentInChildren<bl_PlayerAnimator>();
            Assert.Equal("Camara", tp.VentanaCamara.name);
            // The rig starts in first person: the window is "Camara" and the third-person camera
            // is off.
            Assert.False(tp.ObjCamara.activeSelf);

            tp.abrirTerceraPersona();
            Host.Frames(5);
            Assert.False(tp.VentanaCamara.activeSelf);
            Assert.False(me.GetComponentInChildren<bl_MouseLook>(true).enabled);
            // The third-person camera sits at the player plus the "Vacio" offset: (5,0,0)+(0,2,-4)
            // = (5,2,-4).
            Assert.Equal(new Vector3(5, 2, -4), tp.ObjCamara.transform.position);
            // The head-look target moves to the head inside the third-person camera's rig.
            Assert.Equal("CabezaTer", head.mTarget.name);

            tp.AbrirFlyCamara();
            Assert.True(tp.CamaraFly.activeSelf);
            Assert.False(tp.ObjCamara.activeSelf);
            // Opening the fly camera parents it to the player.
            Assert.Same(me.transform, tp.CamaraFly.transform.parent);
            // Closing the fly camera returns to third person, not first person.
            tp.CerrarFlyCamera();
            Assert.False(tp.CamaraFly.activeSelf);
            Assert.True(tp.ObjCamara.activeSelf);

            tp.AbrirPrimeraPersona();
            Assert.True(tp.VentanaCamara.activeSelf);
            Assert.False(tp.ObjCamara.activeSelf);
            Assert.True(me.GetComponentInChildren<bl_MouseLook>().enabled);
            Assert.Equal("Cabeza", head.mTarget.name);
        }

        [Fact]
        public void MoverManosShowsTheHandViewAndTheHandsFollowTheGizmos()
        {
            // "Canvas Controls" exists before the hand view opens, so the view can hide it and
            // later restore it.
            var controls = new GameObject("Canvas Controls");
            var me = CameraPlayer();
            PhotonNetwork.InstantiateAs(PhotonNetwork.AddPlayer("Ana"), "Jugador", new Vector3(10, 0, 0), Quaternion.identity);
            var hands = me.GetComponent<MoverManos>();
            var animator = me.GetComponentInChildren<Animator>();
            Host.Frame();
            // After one frame, the model no longer has a FullBodyBipedIK.
            Assert.Null(me.GetComponentInChildren<FullBodyBipedIK>());
            // The primary camera's far clip plane is set to 550.
            Assert.Equal(550, hands.CamaraPrimaria.GetComponent<Camera>().farClipPlane);

            // The hand camera replaces the primary one, and the controls canvas is hidden.
            hands.ActivarMovimientoCamara();
            Assert.False(hands.CamaraPrimaria.activeSelf);
            Assert.True(me.transform.Find("CamaraManos").gameObject.activeSelf);
            Assert.False(controls.activeSelf);
            hands.ActivarMovimientoIk();
            hands.VisorLeft.transform.position = new Vector3(-2, 1.5f, 1);
            Host.Frame();
            // With IK on, both hand weights are 1 and the left-hand goal matches the left gizmo's
            // position.
            Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
            Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
            Assert.Equal(new Vector3(-2, 1.5f, 1), animator.GetIKPosition(AvatarIKGoal.LeftHand));

            // Resetear puts the gizmo back at its laid local position (-1,1,0). Turning IK and the
            // camera off then zeroes the weight and restores the primary camera and the controls.
            hands.Resetear();
            hands.DesactivarMovimientoIk();
            hands.DesactivarMovimientoCamera();
            Host.Frame();
            Assert.Equal(new Vector3(-1, 1, 0), hands.VisorLeft.transform.localPosition);
            Assert.Equal(0f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
            Assert.True(hands.CamaraPrimaria.activeSelf);
            Assert.True(controls.activeSelf);
        }

        [Fact]
        public void CambiarCamSwitchesTheOwnPlayersCameras()
        {
            var me = SpawnPlayer(p => p.AddComponent<CamaraPersona>());
            var first = Part<Camera>("Primera", me.transform).gameObject;
            var third = Part<Camera>("Tercera", me.transform).gameObject;
            // Host.Set returns its target, so both private camera fields are set in one chain.
            Host.Set(Host.Set(me.GetComponent<CamaraPersona>(), "CamaraPrimera", first), "CamaraTercera", third);
            // CambiarCam reaches the player through the Spawner, whose EsteJugador holds it.
            var buttons = Lay<CambiarCam>(c => Host.Set(c, "Padre", Spawner));
            buttons.Cambiar3();
            Assert.False(first.activeSelf);
            Assert.True(third.activeSelf);
            buttons.Cambiar1();
            Assert.True(first.activeSelf);
            Assert.False(third.activeSelf);
        }

        [Fact]
        public void ExtendedFlycamMovesAndClimbsByTheJoystickAxesAndButtons()
        {
            var cam = Lay<ExtendedFlycam>();
            Host.Input.SetAxis("VerticalFly", 1);
            Host.Frames(30);
            // Thirty frames at full forward axis move the camera 5 units along z.
            Assert.Equal(5f, cam.transform.position.z, 2);
            Host.Input.SetAxis("VerticalFly", 0);
            Host.Input.PressButton("Subir");
            // Holding "Subir" for thirty frames climbs 2 units.
            Host.Frames(30);
            Assert.Equal(2f, cam.transform.position.y, 2);
        }

        [Fact]
        public void SmoothFollowStaysBehindAndAboveItsTargetLookingAtIt()
        {
            var target = new GameObject("Jugador").transform;
            target.SetPositionAndRotation(new Vector3(3, 0, 0), Quaternion.Euler(0, 90, 0));
            // A damping of 60 makes the camera settle within one frame.
            var cam = Lay<UnityStandardAssets.Utility.SmoothFollow>(f => Host.Set(Host.Set(Host.Set(f, "target", target), "rotationDamping", 60f), "heightDamping", 60f));
            Host.Frame();
            // The target is at (3,0,0) facing +x, so the camera ends 10 units behind it and 5
            // above: (3-10, 5, 0) = (-7,5,0).
            Assert.True(new Vector3(-7, 5, 0) == cam.transform.position);
            // Vector3 == compares within a small tolerance, so the look direction is checked
            // approximately.
            Assert.True((target.position - cam.transform.position).normalized == cam.transform.forward);
        }
    }
}

using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

namespace Game.Tests.Interaction
{
    // J65: cameras.
    public class CameraTests : InteractionTest
    {
        /// <summary>The player's camera rig as the prefab holds it: first-person window four levels down child 0, the
        /// head model at child 1, the third-person and fly camera prefabs, the hand gizmos of MoverManos.</summary>
        static GameObject Player() => SpawnPlayer(p =>
        {
            var t = p.transform;
            for (int i = 0; i < 3; i++) t = Child<Transform>("c" + i, t);
            var window = Child<bl_MouseLook>("Camara", t);
            window.gameObject.AddComponent<Camera>();
            Child<Transform>("Cabeza", window.transform);
            var model = Child<bl_PlayerAnimator>("Modelo", p.transform);
            model.gameObject.AddComponent<Animator>();
            model.gameObject.AddComponent<bl_HeatLookMecanim>();
            model.gameObject.AddComponent<FullBodyBipedIK>();
            p.AddComponent<bl_PlayerMovement>();
            var tp = p.AddComponent<TerceraPersona>();
            var behind = new GameObject("Vacio"); behind.transform.position = new Vector3(0, 2, -4);
            Host.Set(tp, "Vacio", behind);
            tp.ObjCamara = new GameObject("CamaraTercera", typeof(CameraFollow));
            Child<Transform>("CabezaTer", Child<Transform>("rig", tp.ObjCamara.transform));
            tp.CamaraFly = new GameObject("Fly", typeof(ExtendedFlycam));
            tp.CamaraFly.SetActive(false);

            var hands = p.AddComponent<MoverManos>();
            hands.CamaraPrimaria = window.gameObject;
            hands.VisorLeft = Child<MeshRenderer>("VisorL", p.transform).gameObject;
            hands.VisorRight = Child<MeshRenderer>("VisorR", p.transform).gameObject;
            hands.VisorLeft.transform.localPosition = new Vector3(-1, 1, 0);
            Host.Set(hands, "LeftRender", hands.VisorLeft.GetComponent<MeshRenderer>());
            Host.Set(hands, "RightRender", hands.VisorRight.GetComponent<MeshRenderer>());
            Host.Set(hands, "CamaraSecundaria", Child<Camera>("CamaraManos", p.transform).gameObject);
            hands.CanvasMovimiento = Child<Transform>("CanvasManos", p.transform).gameObject;
            hands.MiIk = model.GetComponent<FullBodyBipedIK>();
        });

        [Fact]
        public void TerceraPersonaSwitchesFirstThirdPersonAndTheFlyCamera()
        {
            var me = Player();
            me.transform.position = new Vector3(5, 0, 0);
            var tp = me.GetComponent<TerceraPersona>();
            var head = me.GetComponentInChildren<bl_PlayerAnimator>();
            Assert.Equal("Camara", tp.VentanaCamara.name);
            Assert.False(tp.ObjCamara.activeSelf);

            tp.abrirTerceraPersona();
            Host.Frames(5);
            Assert.False(tp.VentanaCamara.activeSelf);
            Assert.False(me.GetComponentInChildren<bl_MouseLook>(true).enabled);
            Assert.Equal(new Vector3(5, 2, -4), tp.ObjCamara.transform.position);
            Assert.Equal("CabezaTer", head.mTarget.name);

            tp.AbrirFlyCamara();
            Assert.True(tp.CamaraFly.activeSelf);
            Assert.False(tp.ObjCamara.activeSelf);
            Assert.Same(me.transform, tp.CamaraFly.transform.parent);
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
            var controls = new GameObject("Canvas Controls");
            var me = Player();
            var hands = me.GetComponent<MoverManos>();
            var animator = me.GetComponentInChildren<Animator>();
            Host.Frame();
            Assert.Null(me.GetComponentInChildren<FullBodyBipedIK>());
            Assert.Equal(550, hands.CamaraPrimaria.GetComponent<Camera>().farClipPlane);

            hands.ActivarMovimientoCamara();
            Assert.False(hands.CamaraPrimaria.activeSelf);
            Assert.True(me.transform.Find("CamaraManos").gameObject.activeSelf);
            Assert.False(controls.activeSelf);
            hands.ActivarMovimientoIk();
            hands.VisorLeft.transform.position = new Vector3(-2, 1.5f, 1);
            Host.Frame();
            Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
            Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
            Assert.Equal(new Vector3(-2, 1.5f, 1), animator.GetIKPosition(AvatarIKGoal.LeftHand));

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
            var first = Child<Camera>("Primera", me.transform).gameObject;
            var third = Child<Camera>("Tercera", me.transform).gameObject;
            Host.Set(Host.Set(me.GetComponent<CamaraPersona>(), "CamaraPrimera", first), "CamaraTercera", third);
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
            Assert.Equal(5f, cam.transform.position.z, 2);
            Host.Input.SetAxis("VerticalFly", 0);
            Host.Input.PressButton("Subir");
            Host.Frames(30);
            Assert.Equal(2f, cam.transform.position.y, 2);
        }
    }
}

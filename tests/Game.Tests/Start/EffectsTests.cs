/*
 * Checks small effect components by laying each one, advancing frames and reading its transform,
 * activity or destruction. Destroyed components are detected with Unity's null comparison. Where a
 * result depends on elapsed time, the test only brackets it between two frame counts.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using VRM.Samples;
using Xunit;

namespace Game.Tests.Start
{
    // J07: object effects.
    public class EffectsTests : EngineTest
    {
        [Fact]
        public void CubeRotateTurnsTwoDegreesAFrameAndRotacionAcomodarSetsItsAngles()
        {
            // The cube is laid with no settings.
            var cube = Lay<CubeRotate>();
            var fixedOne = Lay<rotacionAcomodar>(r => r.rotacion = new Vector3(0, 45, 0));
            Host.Frames(10);
            // The cube turns 2 degrees a frame, so 10 frames give 20 degrees.
            Assert.Equal(20f, cube.transform.eulerAngles.y, 2);
            Assert.Equal(45f, fixedOne.transform.eulerAngles.y, 2);
        }

        [Fact]
        public void SubirMorirTransformFloatsUpThenDies()
        {
            // Velocidad 1 and TiempoMorir 0.5 make the object rise and later destroy itself.
            var s = Lay<SubirMorirTransform>(x => Host.Set(Host.Set(x, "Velocidad", 1f), "TiempoMorir", 0.5f));
            // After 15 frames the object has risen above 0.2 but still exists.
            Host.Frames(15);
            Assert.True(s.transform.position.y > 0.2f);
            // After 45 frames in total it is gone.
            Host.Frames(30);
            Assert.True(s == null);
        }

        [Fact]
        public void MoverRisesAndIsGoneAfterItsTime()
        {
            var m = Lay<mover>();
            Host.Frames(30);
            Assert.True(m.transform.position.y > 0);
            Host.Frames(60);
            Assert.True(m == null);
        }

        [Fact]
        public void InvocadoTvKeepsOnlyTheNewestTv()
        {
            // Both TVs carry the "Piece" tag, and a newer one destroys the older one.
            var first = Lay<InvocadoTv>(); first.tag = "Piece";
            Host.Frame();
            // The first TV has already run a frame before the second is laid.
            var second = Lay<InvocadoTv>(); second.tag = "Piece";
            Host.Frames(2);
            Assert.True(first == null);
            Assert.True(second != null);
        }

        [Fact]
        public void TimedObjectsActivateAndDestroyOnTime()
        {
            // The lamp starts inactive so that its activation can be seen. The box should be
            // destroyed after the same 0.5 s delay.
            var lamp = new GameObject("lamp"); lamp.SetActive(false);
            var box = new GameObject("box");
            Lay<TimedObjectActivator>(t => t.entries.entries = new[]
            {
                new TimedObjectActivator.Entry { target = lamp, action = TimedObjectActivator.Action.Activate, delay = 0.5f },
                new TimedObjectActivator.Entry { target = box, action = TimedObjectActivator.Action.Destroy, delay = 0.5f },
            });
            var d = Lay<TimedObjectDestructor>(x => Host.Set(x, "m_TimeOut", 0.2f));
            // After 20 frames the 0.2 s destructor has run but the 0.5 s entries have not, which
            // brackets the frame time.
            Host.Frames(20);
            Assert.True(d == null);
            Assert.False(lamp.activeSelf);
            // After 40 frames both 0.5 s entries have fired.
            Host.Frames(20);
            Assert.True(lamp.activeSelf);
            Assert.True(box == null);
        }

        [Fact]
        public void SimpleActivatorMenuCyclesObjects()
        {
            var a = new GameObject("A"); var b = new GameObject("B");
            var label = new GameObject("label").AddComponent<GUIText>();
            // The label shows "A" straight after laying, so the first object is selected on start.
            var menu = Lay<SimpleActivatorMenu>(m => { m.camSwitchButton = label; m.objects = new[] { a, b }; });
            Assert.Equal("A", label.text);
            // NextCamera deactivates the current object and shows the next object's name.
            menu.NextCamera();
            Assert.Equal("B", label.text);
            Assert.False(a.activeSelf);
            // With two objects the cycle wraps back to A.
            menu.NextCamera();
            Assert.True(a.activeSelf && !b.activeSelf);
        }

        [Fact]
        public void TargetMoverOrbitsAtItsRadius()
        {
            var t = Lay<TargetMover>();
            Host.Frames(30);
            var p = t.transform.localPosition;
            // The mover orbits in the xz plane at radius 5, and after 30 frames it is on the
            // positive z side.
            Assert.Equal(5f, new Vector2(p.x, p.z).magnitude, 3);
            Assert.True(p.z > 0);
        }

        [Fact]
        public void CubitoTakesANewColourAndNuevoShaderSwapsEveryMaterialsShader()
        {
            // The cube reads its starting colour from the red material on the first frame.
            var cube = Lay<CambiarColorCubito>(c => c.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { color = Color.red });
            Host.Frame();
            Assert.Equal((Color32)Color.red, cube.currentColor);
            // CambiarColor puts currentColor onto the renderer's material.
            cube.CambiarColor();
            Assert.Equal((Color)cube.currentColor, cube.r.material.color);

            var toon = Shader.Find("Toon");
            var body = new GameObject("body").AddComponent<SkinnedMeshRenderer>();
            body.sharedMaterials = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
            // The body is parented under the nuevoShader object, and each of its two materials
            // ends up using the Toon shader.
            Lay<nuevoShader>(n => { body.transform.SetParent(n.transform); Host.Set(n, "NuevoShader", toon); });
            Assert.All(body.materials, m => Assert.Same(toon, m.shader));
        }
    }
}

/*
 * Runs the photo flow on the camera rig player. SistemaDeFotos.AbrirSistema turns on the fly
 * camera. CapturarImagen hides the capture window and clears the title, then later writes a
 * screenshot under Application.dataPath + "/ImageUploader" and shows it in the preview.
 * EnviarImagen shares the path, title and description through KTPlayHost and swaps the windows
 * back, and CerrarSistema turns the fly camera off.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Interaction
{
    // J43: photo mode and share.
    public class PhotoTests : InteractionTest
    {
        [Fact]
        public void PhotoModeFliesCapturesAPngWithPreviewAndSharesItWithTitleAndDescription()
        {
            var me = CameraPlayer();
            var capture = new GameObject("VentanaCaptura");
            var taken = new GameObject("YaTomada"); taken.SetActive(false);
            var title = Part<InputField>("Titulo"); var text = Part<InputField>("Descripcion");
            var preview = Part<Image>("Preview");
            var fotos = Lay<SistemaDeFotos>(f =>
            {
                f.Padre = Spawner;
                foreach (var (field, v) in new (string, object)[] { ("Titulo", title), ("Descripcion", text), ("PreviewDeCapture", preview), ("VentanaUiCapture", capture), ("VentanaUiYaTomada", taken) })
                    Host.Set(f, field, v);
            });
            var fly = me.GetComponent<TerceraPersona>().CamaraFly;

            fotos.AbrirSistema();
            Assert.True(fly.activeSelf);
            title.text = "old";
            fotos.CapturarImagen();
            Assert.False(capture.activeSelf);
            // Capturing clears the old title, ready for the new photo.
            Assert.Equal("", title.text);
            // The file and the "YaTomada" window come at least a frame later, so the test waits
            // for them.
            Assert.True(Host.RunUntil(() => taken.activeSelf));
            var png = File.ReadAllBytes(fotos.PathToScreenShot);
            // The file's first four bytes must match the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
            Assert.StartsWith(Application.dataPath + "/ImageUploader", fotos.PathToScreenShot);
            Assert.Same(fotos.Screenshot, preview.sprite.texture);
            // The screenshot is 1024 pixels wide.
            Assert.Equal(1024, fotos.Screenshot.width);

            title.text = "Playa"; text.text = "Atardecer";
            fotos.EnviarImagen();
            // Exactly one share is made, carrying the saved path and the typed texts.
            Assert.Equal((fotos.PathToScreenShot, "Playa", "Atardecer"), KTPlayHost.Shares.Single());
            // After sharing, the capture window is back and the taken window is hidden.
            Assert.True(capture.activeSelf);
            Assert.False(taken.activeSelf);
            fotos.CerrarSistema();
            Assert.False(fly.activeSelf);
        }
    }
}

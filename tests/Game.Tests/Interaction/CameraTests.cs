using UnityEngine;
using Xunit;

namespace Game.Tests.Interaction
{
    // J65: cameras.
    public class CameraTests : EngineTest
    {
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

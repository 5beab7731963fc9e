using System.Linq;
using UnityEngine;
using UnityEngine.UI.Menu;
using Xunit;

public class GamePadTests : MenuTest
{
    readonly string m_System = SystemInfo.operatingSystem;

    // The pads plugged in and the system they run on; EasyInput picks its tables again when the pad list changes.
    static void Pads(string system, params string[] names)
    {
        SystemInfo.operatingSystem = system;
        Host.Input.JoystickNames = names;
    }

    static void Axis(int axis, int joystick, float value) => Host.Input.SetAxis(InputDefine.GetAxisName(axis, joystick), value);

    public override void Dispose()
    {
        SystemInfo.operatingSystem = m_System;
        Host.Input.JoystickNames = new string[0];
        EasyInput.GetKey(EasyKeyCode.ActionDown);
        base.Dispose();
    }

    // J11: the table is chosen by pad name and platform; its buttons and axes read as EasyKeyCode and EasyAxis,
    // reversed halves coming out positive for Up and Right.
    [Fact]
    public void PadTableByNameAndPlatform()
    {
        Pads("Linux 6.8 Ubuntu 64bit", "Sony Computer Entertainment Wireless Controller");
        Host.Input.Press(KeyCode.Joystick1Button1);
        Axis(7, 1, -1f);
        Host.Frame();
        Assert.True(EasyInput.GetKey(EasyKeyCode.ActionDown));
        Assert.False(EasyInput.GetKey(EasyKeyCode.ActionRight));
        Assert.Equal(1f, EasyInput.GetAxis(EasyAxis.DPadY));
        Assert.Equal(1f, EasyInput.GetAxis(EasyKeyCode.DPadUp));
        Assert.Equal(0f, EasyInput.GetAxis(EasyKeyCode.DPadDown));

        // The same pad on Android reads its d-pad from axis 5; on Windows the name is unknown.
        Pads("Android OS 9 / API-28", "", "Sony Computer Entertainment Wireless Controller");
        Axis(5, 2, 1f);
        Assert.Equal(-1f, EasyInput.GetAxis(EasyAxis.DPadY, EPlayer.Player2));
        Assert.Equal(0f, EasyInput.GetAxis(EasyAxis.DPadY, EPlayer.Player1));
        Pads("Windows 10  (10.0.0) 64bit", "Sony Computer Entertainment Wireless Controller");
        Assert.False(EasyInput.GetKey(EasyKeyCode.ActionDown));
    }

    // An axis half works as a button: pressed when it moves out of the dead zone, with one down and one up edge.
    [Fact]
    public void AxisHalfActsAsButton()
    {
        Pads("Windows 10  (10.0.0) 64bit", "Controller (XBOX 360 For Windows)");
        Assert.False(EasyInput.GetKey(EasyKeyCode.DPadUp));
        Axis(6, 1, 1f);
        Host.Frame();
        Assert.True(EasyInput.GetKeyDown(EasyKeyCode.DPadUp) && EasyInput.GetKey(EasyKeyCode.DPadUp));
        Host.Frame();
        Assert.False(EasyInput.GetKeyDown(EasyKeyCode.DPadUp));
        Axis(6, 1, 0.1f);
        Host.Frame();
        Assert.True(EasyInput.GetKeyUp(EasyKeyCode.DPadUp));
        Assert.False(EasyInput.GetKey(EasyKeyCode.DPadUp));
    }

    // GamePad moves the menu with the d-pad and clicks it with a face button.
    [Fact]
    public void GamePadMovesAndClicksMenu()
    {
        Pads("Windows 10  (10.0.0) 64bit", "Controller (XBOX 360 For Windows)");
        var menu = Menu<RectMenu>("Pad");
        menu.menuMode = IMenuNeat.EMenuMode.Spawn;
        UsePool(menu);
        Host.AddComponent<GamePad>(menu.gameObject).target = menu;
        menu.gameObject.SetActive(true);
        menu.CreateCells(Contents(3));
        Host.Frame();

        Axis(5, 1, 1f);
        Host.Frame();
        Axis(5, 1, 0f);
        Host.Frame();
        Host.Input.Tap(KeyCode.Joystick1Button0);
        Host.Frame();
        Assert.Equal(new[] { "Pad Right 1 Normal", "Pad click 1 ActionDown 0" }, Events);
    }

    // Windows stick clicks and centre buttons: each button reads as its own binding only.
    [Theory]
    [InlineData("Logitech Rumblepad 2 USB", KeyCode.Joystick1Button10, EasyKeyCode.LeftStick, EasyKeyCode.RightStick)]
    [InlineData("Controller (Rumble Gamepad F510)", KeyCode.Joystick1Button8, EasyKeyCode.LeftStick, EasyKeyCode.Back)]
    [InlineData("Controller (Rumble Gamepad F510)", KeyCode.Joystick1Button7, EasyKeyCode.Start, EasyKeyCode.ShoulderBottomRight)]
    public void PadButtonReadsOneBinding(string pad, KeyCode button, EasyKeyCode pressed, EasyKeyCode other)
    {
        Pads("Windows 10  (10.0.0) 64bit", pad);
        Host.Input.Press(button);
        Host.Frame();
        Assert.True(EasyInput.GetKey(pressed));
        Assert.False(EasyInput.GetKey(other));
    }
}

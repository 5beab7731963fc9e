/*
 * Checks that a sound component bound to a spawned vertical menu picks one clip per operator
 * action. A key with its own key-audio pair plays that clip, and any other key plays the general
 * click clip. Each direction change plays the clip for its direction.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI.Menu;
using Xunit;

public class SoundPlayTests : MenuTest
{
    // J17: a click plays the click clip, or the clip set for that key; a change plays the clip of its direction.
    [Fact]
    public void ClipForKeyOrDirectionPlays()
    {
        var menu = Menu<RectMenu>("Menu");
        menu.menuMode = IMenuNeat.EMenuMode.Spawn;
        menu.operaDirection = IMenuNeat.ELayoutMode.Vertical;
        UsePool(menu);
        var sound = Host.AddComponent<SoundPlay>(menu.gameObject);
        // The target menu goes into a private field, so this component reacts to this menu's
        // clicks and changes.
        Set(sound, "m_TargetMenu", menu);
        sound.clipOnClick = new AudioClip { name = "click" };
        sound.allCustomKeyAudioPairs.Add(new SoundPlay.KeyAudioPair { key = EasyKeyCode.Return, audio = new AudioClip { name = "enter" } });
        sound.onChangePlayType = SoundPlay.EPlayType.Advanced;
        // In Advanced mode the clip is chosen by direction from this up, down, left, right array.
        // The expected list shows that Down plays the second clip and Left still plays the third,
        // even though the menu is vertical.
        sound.clipsOnChange = new[] { "up", "down", "left", "right" }.Select(n => new AudioClip { name = n }).ToArray();
        menu.gameObject.SetActive(true);
        menu.CreateCells(Contents(3));

        IOperator op = menu;
        op.Click(EasyKeyCode.A);
        op.Click(EasyKeyCode.Return);
        op.ChangeOption(EDirection.Down, true);
        op.ChangeOption(EDirection.Up, true);
        op.ChangeOption(EDirection.Left, true);
        Assert.Equal(new[] { "click", "enter", "down", "up", "left" }, Host.PlayedClips.Select(c => c.name));
    }
}

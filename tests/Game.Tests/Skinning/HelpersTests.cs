/*
 * Tests for small helpers: the TaskExecutor queue, the Test render singleton, the ToneAudioReader
 * sine generator, the gizmo drawer, the frame-rate text, and the GetActive extension. Each test
 * resets the host first, so clock time, the log and gizmo records start empty.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.GUI;
using ExitGames.Client.Photon.Voice;
using UnityEngine;
using Xunit;

public class HelpersTests
{
    /// <summary>
    /// ToneAudioReader is created by reflection from the Game assembly, with non-public
    /// constructors allowed by the true argument.
    /// </summary>
    static IAudioReader<float> Tone() => (IAudioReader<float>)Activator.CreateInstance(Type.GetType("ToneAudioReader, Game"), true);

    [Fact] // J142
    public void TasksRunInOrderSingletonIsOneToneFillsAndGizmosDraw()
    {
        Host.Reset();
        var tasks = new TaskExecutor();
        var ran = new List<int>();
        // Of 101 scheduled tasks the queue reports 100, and the earliest are kept, since three
        // dequeues run 0, 1 and 2.
        for (int i = 0; i < 101; i++) { int n = i; tasks.ScheduleTask(() => ran.Add(n)); }
        Assert.Equal(100, tasks.count);
        for (int i = 0; i < 3; i++) tasks.dequeTask();
        Assert.Equal(new[] { 0, 1, 2 }, ran);

        var test = new GameObject("Render").AddComponent<Test>();
        Assert.Same(test, Test.Instance);
        Assert.Same(test, Test.Instance);

        var tone = Tone();
        Host.Frames(6);
        var buf = new float[480];
        Assert.True(tone.Read(buf));
        // Slots 200 and 201 hold the same value, so each sample fills two adjacent slots; slot 200
        // is sample 100 of a 440 Hz, 0.2-amplitude sine at 24000 Hz.
        Assert.Equal(0.2f * (float)Math.Sin(2 * Math.PI * 440 / 24000 * 100), buf[200], 5);
        Assert.Equal(buf[200], buf[201]);

        foreach (GizmoType type in Enum.GetValues(typeof(GizmoType)))
            GizmoTypeDrawer.Draw(Vector3.up, type, Color.red, 2f);
        // The enum values draw in order as wire sphere, sphere, wire cube and cube; a size of 2
        // gives radius 1 and a cube size of 2 on each axis, and the gizmo colour is left red.
        Assert.Equal(new[] { "WireSphere", "Sphere", "WireCube", "Cube" }, Gizmos.Drawn.ConvertAll(d => d.kind));
        Assert.Equal(1f, Gizmos.Drawn[0].radius);
        Assert.Equal(Vector3.one * 2, Gizmos.Drawn[3].size);
        Assert.Equal(Color.red, Gizmos.color);
    }

    [Fact]
    public void ToneWaitsForTheClockAndResyncsAfterDrift()
    {
        Host.Reset();
        var tone = Tone();
        var buf = new float[480];
        // With no clock time yet there is nothing to read.
        Assert.False(tone.Read(buf));
        Host.Frame(1f);
        Assert.True(tone.Read(buf));
        Assert.Contains("Warning: ToneAudioReader sample time is out: 0 / 24000", Host.Log);
        // After one second the reader is 24000 samples behind, warns, and resyncs; the first
        // sample read is 23760, which is 24000 minus the 240 samples that 480 slots hold.
        Assert.Equal(0.2f * (float)Math.Sin(2 * Math.PI * 440 / 24000 * 23760), buf[0], 5);
        // Having caught up, the reader has nothing more for this frame.
        Assert.False(tone.Read(buf));
    }

    [Fact]
    public void TaskScheduledByATaskRunsOnTheNextCall()
    {
        Host.Reset();
        var tasks = new TaskExecutor();
        var ran = new List<string>();
        // A task scheduled from inside a task waits for the next dequeTask.
        tasks.ScheduleTask(() => { ran.Add("a"); tasks.ScheduleTask(() => ran.Add("b")); });
        tasks.dequeTask();
        Assert.Equal(new[] { "a" }, ran);
        tasks.dequeTask();
        tasks.dequeTask();
        Assert.Equal(new[] { "a", "b" }, ran);
        Assert.Equal(0, tasks.count);
    }

    [Fact]
    public void MissingSingletonIsMadeAndServesARenderOnTheNextFrame()
    {
        Host.Reset();
        var test = Test.Instance;
        // Reading Instance with no object present creates one and logs an error.
        Assert.Contains("Error: Object is not axesbul", Host.Log);
        test.SetTexture(new byte[4], "skins/face.png", IntPtr.Zero, 2, 2);
        test.StartRender();
        // The render is deferred and happens on the next frame.
        Assert.DoesNotContain("skins/face.png", Host.Log);
        Host.Frame();
        Assert.Contains("skins/face.png", Host.Log);
    }

    [Fact]
    public void FrameRateTextAndActiveInHierarchy()
    {
        Host.Reset();
        Assert.Equal("1000 (1ms)", bl_ApplicationDataManager.FrameRate);
        Host.Frame(1 / 60f);
        // One frame of 1/60 s, about 16.7 ms, is shown as 17 ms.
        Assert.Equal("58 (17ms)", bl_ApplicationDataManager.FrameRate);

        var parent = new GameObject("Parent");
        var child = new GameObject("Child");
        child.transform.SetParent(parent.transform);
        parent.SetActive(false);
        Assert.True(child.activeSelf);
        // activeSelf ignores the inactive parent, while GetActive reflects the hierarchy.
        Assert.False(child.GetActive());
    }
}

using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

// Downloads end on another thread: frames run in step with the clock until the condition holds (false after
// the time), as the engine's frames would.
static class Wait
{
    public static bool Until(Func<bool> cond, int ms = 5000, float dt = 0.005f)
    {
        for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < ms; Thread.Sleep(5))
        {
            Host.Frame(dt);
            if (cond()) return true;
        }
        return false;
    }
}

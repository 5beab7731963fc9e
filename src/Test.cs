/*
 * Singleton that queues a texture job. SetTexture stores the inputs, StartRender raises the load
 * flag, and the next Update consumes it and calls CastRenderEvent, which logs the path and clears
 * the busy state.
 */
using System;

using UnityEngine;

public class Test : Singleton<Test>
{
    private string texturePath;
    IntPtr texture;
    int width;
    int height;
    private bool isLoading = false;
    private bool load = false;
    private byte[] data;

    public delegate void RenderCompleteEventHandler();
    public RenderCompleteEventHandler RenderCompleteEvent;


    void Update()
    {
        if (load)
        {
            // The flag is cleared before the call, so one StartRender triggers one
            // CastRenderEvent.
            isLoading = true;
            load = false;
            CastRenderEvent();
        }
    }

    public void SetTexture(byte[] raw, string path, IntPtr tex, int w, int h)
    {
        if (!isLoading)
        {
            data = raw;
            texturePath = path;
            texture = tex;
            width = w;
            height = h;
        }
        else
        {
            // Inputs cannot be replaced while isLoading is set.
            throw new Exception("Already Rendering");
        }
    }

    public void StartRender()
    {
        if (!isLoading)
        {
            load = true;
        }
    }

    public void CastRenderEvent()
    {
        Debug.Log(texturePath);
        isLoading = false;
    }
}

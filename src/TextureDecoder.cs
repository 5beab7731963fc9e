/*
 * Decodes image bytes into raw texture data on a BackgroundWorker and reports the result through
 * OnProcessed. The constructor stores the bytes and attaches DecodeTexture and OnDecodingCompleted
 * to the worker, and Process starts it. DecodeTexture loads the pixels with STBImageLoader into an
 * EmbeddedTextureData. OnDecodingCompleted passes that data, or null if decoding threw, to the
 * subscribers.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using Debug = UnityEngine.Debug;
using TriLib;
using STB;
public class TextureDecoder
{
    #region Public Methods
    public TextureDecoder(byte[] data)
    {
        rawData = data;
        bw = new BackgroundWorker();
        bw.DoWork += DecodeTexture;
        bw.RunWorkerCompleted += OnDecodingCompleted;
    }

    public event EventHandler<TextureHandlerEventArgs> OnProcessed;
    public void Process()
    {
        // RunWorkerAsync throws while the worker is still busy, so Process must not be called
        // again before it completes.
        bw.RunWorkerAsync();
    }
    #endregion
    #region Private Methods
    /// <summary>
    /// Runs on a worker thread, apart from the caller.
    /// </summary>
    private void DecodeTexture(object sender, DoWorkEventArgs eventArgs)
    {
        embeddedTextureData = new EmbeddedTextureData();
        embeddedTextureData.DataPointer = STBImageLoader.LoadTextureDataFromByteArray(rawData, out embeddedTextureData.Width, out embeddedTextureData.Height, out embeddedTextureData.NumChannels, out embeddedTextureData.DataLength);
        // The decoded data carries STBImageLoader.UnloadTextureData as its disposal callback,
        // which frees the buffer it loaded.
        embeddedTextureData.OnDataDisposal = STBImageLoader.UnloadTextureData;
        // The input bytes are released once decoded.
        rawData = null;
        Debug.Log(embeddedTextureData.Width + "/" + embeddedTextureData.Height);
    }
  /// <summary>
  /// Raised by the BackgroundWorker once decoding ends; the handlers are called with the decoded
  /// data, or with null when decoding threw.
  /// </summary>
  private void OnDecodingCompleted(object e, RunWorkerCompletedEventArgs eventArgs)
    {
        if (OnProcessed != null)
        {
            OnProcessed(this, new TextureHandlerEventArgs(eventArgs.Error == null ? embeddedTextureData : null));
        }
    }
  
      
    #endregion
    #region Variables
    private byte[] rawData;
    private bool Pendejo;
    Texture2D Enviar;
    private string filePath;
    private BackgroundWorker bw;
    private EmbeddedTextureData embeddedTextureData;

    #endregion
}

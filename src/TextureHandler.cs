/*
 * Wraps TextureDecoder: CreateTextureHandle starts decoding the given bytes, and OnProcessed
 * forwards the decoder's result to OnCompleted subscribers. TextureHandlerEventArgs carries the
 * decoded EmbeddedTextureData, or null on failure.
 */
using System;

public class TextureHandler
{
    public event EventHandler<TextureHandlerEventArgs> OnCompleted;
    private TextureDecoder textureDecoder;
    #region Public Methods
    public void CreateTextureHandle(byte[] rawData)
    {
        // Each call replaces the stored decoder, but an earlier one still raises its result into
        // this handler.
        textureDecoder = new TextureDecoder(rawData);
        textureDecoder.OnProcessed += OnProcessed;
        textureDecoder.Process();
    }
    #endregion
    #region Event Methods

    public void OnProcessed(object sender, TextureHandlerEventArgs eventArgs)
    {
        if (OnCompleted != null)
        {
            OnCompleted(this, eventArgs);
        }
    }
    #endregion
}
public class TextureHandlerEventArgs : EventArgs
{

    public TriLib.EmbeddedTextureData Construido;
    public TextureHandlerEventArgs(TriLib.EmbeddedTextureData Rc)
        {
        Construido = Rc;
    }
}

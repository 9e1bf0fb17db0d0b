namespace Eldeza.Clipboard;

/// <summary>
/// The system clipboard.
/// </summary>
public interface IConcurrentSystemClipboard
{
    /// <summary>
    /// Puts the data on the clipboard in the format of the given type, in place of what it held.
    /// </summary>
    void SetDataObject(object data, Type format);

    /// <summary>
    /// Tells the user that nothing could be put on the clipboard.
    /// </summary>
    void PlayFailSound();
}

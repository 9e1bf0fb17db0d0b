namespace Eldeza.Clipboard.Dto;

/// <summary>
/// Base of the serializable forms that the plug-in puts on the clipboard.
/// </summary>
[Serializable]
public abstract class CustomClipboardDto
{
}

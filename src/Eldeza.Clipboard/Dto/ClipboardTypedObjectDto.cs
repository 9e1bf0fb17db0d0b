namespace Eldeza.Clipboard.Dto;

/// <summary>
/// Clipboard form of a typed value: the stored form of the value and the name of its type.
/// </summary>
[Serializable]
public sealed class ClipboardTypedObjectDto
{
    /// <summary>
    /// The value in its stored form.
    /// </summary>
    public byte[]? DtoValue { get; init; }

    /// <summary>
    /// The assembly-qualified name of the value's type.
    /// </summary>
    public string? ValueTypeName { get; init; }
}

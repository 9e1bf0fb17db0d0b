namespace Eldeza.Clipboard.Dto;

/// <summary>
/// Base of the serializable forms that the plug-in puts on the clipboard.
/// </summary>
[Serializable]
public abstract class CustomClipboardDto
{
    /// <summary>
    /// A form that names no value type.
    /// </summary>
    protected CustomClipboardDto()
    {
    }

    /// <summary>
    /// A form of a value of <paramref name="valueType"/>.
    /// </summary>
    protected CustomClipboardDto(Type valueType)
    {
        Guard.ThrowIf.Argument.IsNull(valueType, nameof(valueType));

        ValueTypeName = valueType.AssemblyQualifiedName;
    }

    /// <summary>
    /// The assembly-qualified name of the type of the value this form restores.
    /// </summary>
    public string? ValueTypeName { get; init; }
}

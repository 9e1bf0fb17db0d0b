namespace Eldeza.Clipboard;

/// <summary>
/// What a clipboard converter may need beyond the copied value itself to restore it on paste
/// (for instance the names of the objects the value refers to); converters ask for the kind of
/// context they need.
/// </summary>
public interface ISerializationContext
{
}

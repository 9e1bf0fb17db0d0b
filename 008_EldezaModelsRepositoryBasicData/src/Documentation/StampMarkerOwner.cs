namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// The object a stamp marker's field is read from.
/// </summary>
public enum StampMarkerOwner
{
    None,
    Frame,
    Stamp,
    DocumentationSheet,
    DocumentationSet,
    DocumentationProject
}

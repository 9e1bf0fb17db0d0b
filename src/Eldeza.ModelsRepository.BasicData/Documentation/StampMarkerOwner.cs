using Eldeza.DataEnum;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// The object a stamp marker's field is read from.
/// </summary>
[DataEnum("02B6FBE0-A166-4349-AE1D-619CB9F69170", false)]
public enum StampMarkerOwner
{
    [DataEnumConstantName(0)] None,
    [DataEnumConstantName(1)] Frame,
    [DataEnumConstantName(2)] Stamp,
    [DataEnumConstantName(3)] DocumentationSheet,
    [DataEnumConstantName(4)] DocumentationSet,
    [DataEnumConstantName(5)] DocumentationProject
}

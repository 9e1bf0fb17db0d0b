using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;

/// <summary>
/// Checks a property translation rule's IFC import mask against the property's type.
/// </summary>
internal interface IConcurrentIfcImportMaskValidator
{
    /// <summary>
    /// Tells whether the mask has an error (a wrong dependency, or no compiling to the result type) and gives its text.
    /// </summary>
    bool TryGetError(IfcMappingPropertyImportMask mask, ITypeDefinition resultType, out string error);
}

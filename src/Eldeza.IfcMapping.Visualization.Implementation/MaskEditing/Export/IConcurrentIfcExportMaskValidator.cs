namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;

/// <summary>
/// Checks a property translation rule's IFC export mask against the IFC property's type.
/// </summary>
internal interface IConcurrentIfcExportMaskValidator
{
    /// <summary>
    /// Tells whether the mask has an error (a wrong dependency, or no compiling to the result type) and gives its text.
    /// </summary>
    bool TryGetError(IfcExportMaskEditorContext context, out string error);
}

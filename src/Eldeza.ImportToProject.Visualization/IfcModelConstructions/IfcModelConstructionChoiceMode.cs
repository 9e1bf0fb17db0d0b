namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

/// <summary>
/// Whether the constructions of an IFC model are placed for a first import or for an update of a model imported before.
/// </summary>
internal enum IfcModelConstructionChoiceMode
{
    Import,
    Update,
}

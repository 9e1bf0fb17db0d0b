namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Level of the IFC spatial structure an object stands for.
/// </summary>
public enum IfcSpatialKind
{
    Project,
    Site,
    Building,
    Storey
}

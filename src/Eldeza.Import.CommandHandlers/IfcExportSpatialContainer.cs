/*
 * One node of the export's spatial hierarchy, pairing a construction with its IFC spatial kind and
 * linking to its parent; a null parent marks the top node.
 */
using Eldeza.Constructions;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers;

internal sealed class IfcExportSpatialContainer
{
    public IfcExportSpatialContainer(
        ConstructionInTree construction,
        IfcSpatialKind kind,
        IfcExportSpatialContainer? parent)
    {
        Kind = kind;
        Construction = construction;
        Parent = parent;
    }

    public IfcSpatialKind Kind { get; }

    public ConstructionInTree Construction { get; }

    public IfcExportSpatialContainer? Parent { get; }

    /// <summary>
    /// Converts the typed construction id to the untyped InstanceId form.
    /// </summary>
    public InstanceId ObjectId => Construction.ConstructionId.AsUntyped();
}

using JetBrains.Annotations;

using Prisarix.Common.Guard;

using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents an IFC Project as a multi-layered object structure.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class IfcProjectDataTransferObject
{
    public IfcProjectDataTransferObject(
        StringIfcGuid ifcProjectGuid,
        IfcVersion ifcVersion,
        IReadOnlyList<ObjectInstanceDataTransferObject> objectInstances,
        IReadOnlyCollection<string> errorMessages,
        IReadOnlyDictionary<int, int> decomposesRelations,
        IReadOnlyDictionary<int, int> containedInRelations,
        IReadOnlyDictionary<int, int> assignsToGroupRelations,
        IReadOnlyDictionary<int, int> fillsOrVoidsRelations,
        SiteDataTransferObject? site = null)
    {
        ThrowIf.Argument.IsNull(objectInstances);
        ThrowIf.Argument.IsNull(errorMessages);
        ThrowIf.Argument.IsNull(decomposesRelations);
        ThrowIf.Argument.IsNull(containedInRelations);
        ThrowIf.Argument.IsNull(assignsToGroupRelations);
        ThrowIf.Argument.IsNull(fillsOrVoidsRelations);

        IfcProjectGuid = ifcProjectGuid;
        ObjectInstances = objectInstances;
        ErrorMessages = errorMessages;
        DecomposesRelations = decomposesRelations;
        ContainedInRelations = containedInRelations;
        AssignsToGroupRelations = assignsToGroupRelations;
        FillsOrVoidsRelations = fillsOrVoidsRelations;
        IfcVersion = ifcVersion;
        Site = site;
    }

    /// <summary>
    /// Gets the guid of the IFC project.
    /// </summary>
    public StringIfcGuid IfcProjectGuid { get; }

    /// <summary>
    /// Gets the IFC version.
    /// </summary>
    public IfcVersion IfcVersion { get; }

    /// <summary>
    /// Gets the object instances.
    /// </summary>
    public IReadOnlyList<ObjectInstanceDataTransferObject> ObjectInstances { get; }

    /// <summary>
    /// Gets the error messages.
    /// </summary>
    public IReadOnlyCollection<string> ErrorMessages { get; }

    /// <summary>
    /// Gets the decomposes relations.
    /// </summary>
    public IReadOnlyDictionary<int, int> DecomposesRelations { get; }

    /// <summary>
    /// Gets the contained in relations.
    /// </summary>
    public IReadOnlyDictionary<int, int> ContainedInRelations { get; }

    /// <summary>
    /// Gets the assigns to groups relations.
    /// </summary>
    public IReadOnlyDictionary<int, int> AssignsToGroupRelations { get; }

    /// <summary>
    /// Gets the fills or voids relations.
    /// </summary>
    public IReadOnlyDictionary<int, int> FillsOrVoidsRelations { get; }

    /// <summary>
    /// Gets the site.
    /// </summary>
    public SiteDataTransferObject? Site { get; }
}

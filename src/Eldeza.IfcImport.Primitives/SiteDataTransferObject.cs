using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents an IFC site.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class SiteDataTransferObject
{
    public SiteDataTransferObject(string name, StringIfcGuid ifcGlobalId)
    {
        ThrowIf.Argument.IsNull(name);

        Name = name;
        IfcGlobalId = ifcGlobalId;
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the guid of the IFC site.
    /// </summary>
    public StringIfcGuid IfcGlobalId { get; }
}

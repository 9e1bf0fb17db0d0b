using JetBrains.Annotations;

using Prisarix.Common.Guard;

using System.Collections.Generic;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents a property set of the IFC object.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class PropertySetDataTransferObject
{
    public PropertySetDataTransferObject(IReadOnlyList<PropertyDataTransferObject> properties, string name)
    {
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(properties);

        Properties = properties;
        Name = name;
    }

    /// <summary>
    /// Gets the name of the property set.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the OEM supported property set.
    /// </summary>
    public IReadOnlyList<PropertyDataTransferObject> Properties { get; }
}

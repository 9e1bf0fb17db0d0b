/*
 * Carries the property set, property and IFC data type names of a failed export value and keeps
 * them through runtime serialization: GetObjectData stores each name under its property's name,
 * and the private constructor reads them back by the same keys.
 */
using JetBrains.Annotations;
using System.Runtime.Serialization;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Thrown on export when a property's value cannot be written as the IFC data type the property
/// asks for.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class IfcExportDataTypeMismatchException : Exception
{
    public IfcExportDataTypeMismatchException(string propertySetName, string propertyName, string ifcDataTypeName)
        : base($"Property '{propertyName}' of property set '{propertySetName}' cannot be written as '{ifcDataTypeName}'.")
    {
        PropertySetName = propertySetName;
        PropertyName = propertyName;
        IfcDataTypeName = ifcDataTypeName;
    }

    private IfcExportDataTypeMismatchException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // A name stored as null comes back as an empty string, so these properties are never null
        // after deserialization.
        PropertySetName = info.GetString(nameof(PropertySetName)) ?? string.Empty;
        PropertyName = info.GetString(nameof(PropertyName)) ?? string.Empty;
        IfcDataTypeName = info.GetString(nameof(IfcDataTypeName)) ?? string.Empty;
    }

    public string PropertySetName { get; }

    public string PropertyName { get; }

    public string IfcDataTypeName { get; }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The base call saves the message and other exception data; the keys added below must
        // match those read in the private constructor.
        base.GetObjectData(info, context);
        info.AddValue(nameof(PropertySetName), PropertySetName);
        info.AddValue(nameof(PropertyName), PropertyName);
        info.AddValue(nameof(IfcDataTypeName), IfcDataTypeName);
    }
}

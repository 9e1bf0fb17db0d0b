using Prisarix.Common.Guard;

using System.ComponentModel;
using System.Runtime.Serialization;

using Overflow = System.OverflowException;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Defines an exception thrown when a value can not be converted from IFC data model primitive type
/// to a target type binary representation.
/// </summary>
[Localizable(false)]
[Serializable]
public sealed class FromIfcValueConversionOverflowException : Overflow
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FromIfcValueConversionOverflowException" /> class.
    /// </summary>
    /// <param name="message"> The message. </param>
    /// <param name="ifcTypeName"> Name of the ifc type. </param>
    /// <param name="ifcValue"> The ifc value. </param>
    /// <param name="innerException"> The inner exception. </param>
    public FromIfcValueConversionOverflowException(string message, string ifcTypeName, string ifcValue, Exception innerException)
        : base(message, innerException)
    {
        ThrowIf.Argument.IsNull(innerException);
        ThrowIf.Argument.IsNull(message);
        ThrowIf.Argument.IsNull(ifcTypeName);

        IfcTypeName = ifcTypeName;
        IfcValue = ifcValue;
    }

    private FromIfcValueConversionOverflowException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        IfcTypeName = info.GetString(nameof(IfcTypeName)) ??
                      throw new SerializationException($"Missing {nameof(IfcTypeName)}.");
        IfcValue = info.GetString(nameof(IfcValue))!;
    }

    /// <summary>
    /// Gets the name of the ifc type.
    /// </summary>
    public string IfcTypeName { get; }

    /// <summary>
    /// Gets the ifc value.
    /// </summary>
    public string IfcValue { get; }

    /// <inheritdoc />
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        ThrowIf.Argument.IsNull(info);

        base.GetObjectData(info, context);

        info.AddValue(nameof(IfcTypeName), IfcTypeName);
        info.AddValue(nameof(IfcValue), IfcValue);
    }
}

/*
 * A FormatException raised when IFC text cannot be parsed. Its message holds both the value and
 * the IFC type name, and IfcTypeName keeps the type name for callers.
 */
using System.ComponentModel;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

[Localizable(false)]
public sealed class UnrecognizedIfcValueException : FormatException
{
    public UnrecognizedIfcValueException(string ifcTypeName, string ifcValue)
        : base($"Value '{ifcValue}' of {ifcTypeName} is not recognized.")
    {
        // These checks run after the base message has been built; interpolation tolerates null, so
        // the guard is what throws on a null argument.
        Guard.ThrowIf.Argument.IsNull(ifcTypeName, nameof(ifcTypeName));
        Guard.ThrowIf.Argument.IsNull(ifcValue, nameof(ifcValue));
        IfcTypeName = ifcTypeName;
    }

    public string IfcTypeName { get; }
}

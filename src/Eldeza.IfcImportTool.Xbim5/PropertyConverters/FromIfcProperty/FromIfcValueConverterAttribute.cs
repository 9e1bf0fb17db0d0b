/*
 * Marker attribute placed on each concrete IFC-to-value converter; because Inherited is false, a
 * subclass is not marked unless it carries the attribute itself.
 */
namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class FromIfcValueConverterAttribute : Attribute
{
}

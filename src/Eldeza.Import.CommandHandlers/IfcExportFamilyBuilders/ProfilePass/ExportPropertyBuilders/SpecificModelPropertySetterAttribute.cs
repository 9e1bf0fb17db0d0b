namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a class that defines the <see cref="ISpecificModelPropertySetter"/> implementation.
/// The class containing this attribute will be automatically registered upon building the UOW container.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
internal sealed class SpecificModelPropertySetterAttribute : Attribute
{
}

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// An attribute marking a class directly inheriting <see cref="ICommonInstanceFamilyDataBuilder"/>
/// as a family data builder.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class CommonInstanceFamilyDataBuilderAttribute : Attribute
{
}

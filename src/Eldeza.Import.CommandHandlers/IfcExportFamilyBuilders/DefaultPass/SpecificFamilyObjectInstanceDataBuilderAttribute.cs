namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <summary>
/// Represents a class that defines the <see cref="ISpecificFamilyDataBuilder"/> implementation.
/// The class containing this attribute will be automatically registered upon building the UOW container.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class SpecificFamilyObjectInstanceDataBuilderAttribute : Attribute
{}

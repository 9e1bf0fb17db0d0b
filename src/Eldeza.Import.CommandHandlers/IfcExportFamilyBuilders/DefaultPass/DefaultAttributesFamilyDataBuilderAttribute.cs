namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass
{
    /// <summary>
    /// A marker attribute for registrations of default IFC attributes builders
    /// for predefined instances families.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultAttributesFamilyDataBuilderAttribute : Attribute
    {
    }
}

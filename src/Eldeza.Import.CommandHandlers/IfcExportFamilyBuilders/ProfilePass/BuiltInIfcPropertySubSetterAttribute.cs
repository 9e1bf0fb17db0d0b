namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    /// <summary>
    /// A marker attribute for registrations of IFC built-in property setters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    sealed class BuiltInIfcPropertySubSetterAttribute : Attribute
    {
    }
}

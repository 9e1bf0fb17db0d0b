/*
 * Extension checks that classify an IfcObjectClass by equality against standard IFC class names,
 * so callers can test for systems or spaces without comparing names themselves.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers;

internal static class IfcObjectClassExtensions
{
    public static bool IsSystem(this IfcObjectClass ifcObjectClass)
    {
        // Both the generic and the distribution system class count as systems.
        return ifcObjectClass.Equals(IfcExportFamilyBuilders.IfcStandardNames.IfcSystem)
               || ifcObjectClass.Equals(IfcExportFamilyBuilders.IfcStandardNames.IfcDistributionSystem);
    }

    /// <summary>
    /// Only an exact match with the standard space name counts; unlike IsSystem, there is no second
    /// accepted class.
    /// </summary>
    public static bool IsSpace(this IfcObjectClass ifcObjectClass)
    {
        return ifcObjectClass.Equals(IfcExportFamilyBuilders.IfcStandardNames.IfcSpace);
    }
}

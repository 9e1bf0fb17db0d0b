/*
 * Base of the family building handlers, exposing the facade type that each handler is associated
 * with.
 */
namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IFamilyBuildingHandler
    {
        Type FacadeType { get; }
    }
}

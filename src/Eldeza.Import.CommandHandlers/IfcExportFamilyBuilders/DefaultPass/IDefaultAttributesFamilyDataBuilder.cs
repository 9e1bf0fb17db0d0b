namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <summary>
/// Builds the data of one predefined family, of a product's type and of an instance alike, exported only with all
/// properties (<see cref="DefaultAttributesFamilyDataBuilderAttribute"/> marks the implementations).
/// </summary>
internal interface IDefaultAttributesFamilyDataBuilder : IProductFamilyBuildingHandler, IInstanceFamilyBuildingHandler
{
}

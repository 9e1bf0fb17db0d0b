namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// Builds the data of one predefined family of an instance, exported in every properties mode
/// (<see cref="CommonInstanceFamilyDataBuilderAttribute"/> marks the implementations).
/// </summary>
internal interface ICommonInstanceFamilyDataBuilder : IInstanceFamilyBuildingHandler
{
}

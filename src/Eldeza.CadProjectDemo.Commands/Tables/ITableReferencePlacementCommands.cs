namespace Eldeza.CadProjectDemo.Commands.Tables;

/// <summary>
/// The placement commands of a table view's reference, made for one source view.
/// </summary>
internal interface ITableReferencePlacementCommands : ITablePlacementCommands
{
}

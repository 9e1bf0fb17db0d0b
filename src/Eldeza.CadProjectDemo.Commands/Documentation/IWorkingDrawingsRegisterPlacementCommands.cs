using Eldeza.CadProjectDemo.Commands.Tables;

namespace Eldeza.CadProjectDemo.Commands.Documentation;

/// <summary>
/// The placement commands of the working drawings register.
/// </summary>
internal interface IWorkingDrawingsRegisterPlacementCommands : ITablePlacementCommands
{
}

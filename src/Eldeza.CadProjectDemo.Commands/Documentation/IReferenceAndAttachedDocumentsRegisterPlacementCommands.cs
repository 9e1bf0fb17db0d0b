using Eldeza.CadProjectDemo.Commands.Tables;

namespace Eldeza.CadProjectDemo.Commands.Documentation;

/// <summary>
/// The placement commands of the reference and attached documents register.
/// </summary>
internal interface IReferenceAndAttachedDocumentsRegisterPlacementCommands : ITablePlacementCommands
{
}

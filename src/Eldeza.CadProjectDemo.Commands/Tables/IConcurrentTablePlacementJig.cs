using System.Diagnostics.CodeAnalysis;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.CadProjectDemo.Commands.Tables;

/// <summary>
/// Asks the user where a table goes on a sheet: a point, or a stamp under the cursor.
/// </summary>
internal interface IConcurrentTablePlacementJig
{
    /// <summary>
    /// The placement command for what the user picked; false when the input was cancelled.
    /// </summary>
    bool TryAcquire(CadEnvironment environment, ProjectDocumentCommandParameters parameters, ITablePlacementCommands placementCommands,
        [NotNullWhen(true)] out IFallibleRepositoryCommand<EmptyOutput>? command);
}

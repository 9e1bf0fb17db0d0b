/*
 * Looks up a construction's position in the repository to use as the base point for point
 * fixation. An invalid construction id returns Position3D.Zero without a repository call. A
 * command result with no output also falls back to Position3D.Zero.
 */
using Eldeza.CadPlatform.Tasks;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands
{
    internal static class RepositoryCommandsClientPointFixationExtensions
    {
        /// <summary>
        /// Gets a base point for <see cref="PointFixationMethodBase.CalculateLocationRuleInvocationStructs"/> method.
        /// </summary>
        /// <param name="commandsClient">The repository commands client.</param>
        /// <param name="constructionId">Identifier of construction instance</param>
        public static async CadTask<Position3D> GetPointFixationBasePoint(this IConcurrentRepositoryCommandsClient commandsClient, ProductInstanceId constructionId)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            if (!constructionId.IsValid)
            {
                return Position3D.Zero;
            }

            // The await resumes through ContinueOnCadThread before the result is read.
            ICommandResult<Position3D> result = await commandsClient.ExecuteCommandAsync(
                new GetConstructionPositionCommand(constructionId)).ContinueOnCadThread();

            return result.TryGetOutput(out Position3D position) ? position : Position3D.Zero;
        }
    }
}

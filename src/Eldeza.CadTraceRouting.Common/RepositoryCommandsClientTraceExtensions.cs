/*
 * Adds fetch helpers to IConcurrentRepositoryCommandsClient, each of which runs one repository
 * command and awaits it with ContinueOnCadThread. When a command yields no output, the helper
 * returns an empty constant collection or data object instead of throwing. Because of this,
 * callers cannot tell a failed command apart from an empty result. Every helper first guards the
 * client against null.
 */
using Eldeza.CadPlatform.Tasks;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.JointElementsSelectionProfile.Data;

namespace Eldeza.CadTraceRouting.Common
{
    public static class RepositoryCommandsClientTraceExtensions
    {
        public static async CadTask<ConstantList<TraceProductDescription>>
            GetTraceProductDescriptions(this IConcurrentRepositoryCommandsClient commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            var descriptions = await commandsClient.ExecuteCommandAsync(new GetTraceProductsCommand()).ContinueOnCadThread();
            // If GetTraceProductsCommand produces no output, the method returns ConstantList.Empty
            // rather than null, so callers can enumerate the result without a check.
            return descriptions.TryGetOutput(out var result) ? result : ConstantList<TraceProductDescription>.Empty;
        }

        public static async CadTask<ConstantDictionary<JointElementProduct, IReadOnlyList<JointElement>>>
            GetJointElements(this IConcurrentRepositoryCommandsClient commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

            var joints = await commandsClient.ExecuteCommandAsync(new GetJointElementsCommand()).ContinueOnCadThread();

            // A missing output becomes an empty dictionary, so lookups by JointElementProduct
            // simply find nothing.
            return joints.TryGetOutput(out var result) ? result : ConstantDictionary<JointElementProduct, IReadOnlyList<JointElement>>.Empty;
        }

        public static async CadTask<JointElementsSelectionProfilesData>
            GetJointElementsSelectionProfiles(
            this IConcurrentRepositoryCommandsClient commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

            var output = (await commandsClient.ExecuteCommandAsync(new GetJointElementsSelectionProfilesCommand()).ContinueOnCadThread());
            // The first fallback: when the command produced no output at all, the method returns
            // the empty profile data.
            if (!output.TryGetOutput(out var result))
            {
                return JointElementsSelectionProfilesData.Empty;
            }

            // The second fallback: the output may exist but still hold no data. TryGetData
            // returning false also yields Empty, and its second out value is discarded.
            return result.TryGetData(out var view, out _)
                ? view : JointElementsSelectionProfilesData.Empty;
        }
    }
}

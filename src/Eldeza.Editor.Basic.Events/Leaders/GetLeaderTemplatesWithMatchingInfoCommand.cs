/*
 * Immutable fallible query for leader templates, together with how they match the product
 * instances a leader would be attached to within one view. Its result type is
 * LeaderTemplatesMatchingInfo.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.Leaders
{
    public sealed class GetLeaderTemplatesWithMatchingInfoCommand : IFallibleRepositoryCommand<LeaderTemplatesMatchingInfo>
    {
        public GetLeaderTemplatesWithMatchingInfoCommand(ConstantList<ProductInstanceId> productInstancesToAttachLeader,
            ViewId viewId,
            ModelId? selectedLeaderTemplate = null)
        {
            // Throws when the list's IsValid flag is false, as for a default-initialized
            // ConstantList struct; the view id and the template id are not checked.
            Guard.ThrowIf.Argument.IsStructNotInitialized(productInstancesToAttachLeader.IsValid);

            this.SelectedLeaderTemplateId = selectedLeaderTemplate;
            this.ProductInstancesToAttachLeader = productInstancesToAttachLeader;
            this.ViewId = viewId;
        }

        public string Name => Strings.GetLeaderTemplatesWithMatchingProductInstances;
        public ModelId? SelectedLeaderTemplateId { get; }
        public ConstantList<ProductInstanceId> ProductInstancesToAttachLeader { get; }
        public ViewId ViewId { get; }
    }
}

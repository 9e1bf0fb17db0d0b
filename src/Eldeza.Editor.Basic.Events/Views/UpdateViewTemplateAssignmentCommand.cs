/*
 * Immutable request to update, for one view, the template assignment of a list of product
 * instances using a ViewTemplateAssignment value, with an empty result.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class UpdateViewTemplateAssignmentCommand : IRepositoryCommand<EmptyOutput>
    {
        public UpdateViewTemplateAssignmentCommand(ViewId viewId, ConstantList<ProductInstanceId> productInstanceIds, ViewTemplateAssignment assignment)
        {
            // A default ConstantList throws; an empty but initialized list is accepted.
            Guard.ThrowIf.Argument.IsStructNotInitialized(productInstanceIds.IsValid, nameof(productInstanceIds));

            ViewId = viewId;
            ProductInstanceIds = productInstanceIds;
            // Neither the view id nor the assignment is checked.
            Assignment = assignment;
        }

        public string Name => Strings.UpdateAssignmentByViewTemplateSettings;

        public ViewId ViewId
        {
            get;
        }

        public ConstantList<ProductInstanceId> ProductInstanceIds
        {
            get;
        }

        public ViewTemplateAssignment Assignment
        {
            get;
        }
    }
}

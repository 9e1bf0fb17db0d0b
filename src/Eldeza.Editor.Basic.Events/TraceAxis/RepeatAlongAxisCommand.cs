/*
 * Immutable request naming a product, a set of its selected instances and a view, answered with a
 * RepeatAlongAxisCommandResult.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Editor.Basic.Events.TraceAxis
{
    public sealed class RepeatAlongAxisCommand : IRepositoryCommand<RepeatAlongAxisCommandResult>
    {
        public RepeatAlongAxisCommand(ModelId selectedProductId, ConstantSet<ProductInstanceId> selectedObjectsId, ViewId viewId)
        {
            // Only initialization of the set is checked: a default ConstantSet throws, while an
            // empty but initialized one is accepted.
            Guard.ThrowIf.Argument.IsStructNotInitialized(selectedObjectsId.IsValid, nameof(selectedObjectsId));

            SelectedProductId = selectedProductId;
            SelectedObjectsId = selectedObjectsId;
            ViewId = viewId;
        }

        /// <summary>
        /// The name is a fixed literal rather than an entry from the Strings resource class.
        /// </summary>
        public string Name => "RepeatAlongAxis";

        public ModelId SelectedProductId
        {
            get;
        }

        public ConstantSet<ProductInstanceId> SelectedObjectsId
        {
            get;
        }

        public ViewId ViewId
        {
            get;
        }
    }
}

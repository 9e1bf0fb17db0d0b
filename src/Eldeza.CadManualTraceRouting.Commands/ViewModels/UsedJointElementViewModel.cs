/*
 * Shows a joint element product as a tree list item that cannot be expanded, labelled with the
 * product name and exposing the product's model id.
 */
using Eldeza.TraceRouting.Controls;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels
{
    public sealed class UsedJointElementViewModel : FilteringSortedTreeListBoxItem<FilteringTreeViewItemNode>
    {
        public UsedJointElementViewModel(TraceRoutingNamedProduct jointElementProduct)
            : base(jointElementProduct.ProductName)
        {
            // Rejects a default struct through IsValid; the base constructor has already read
            // ProductName before this check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(jointElementProduct.IsValid, nameof(jointElementProduct));
            JointElementProduct = jointElementProduct;
        }

        protected override bool IsExpandable => false;

        public TraceRoutingNamedProduct JointElementProduct { get; }

        public ModelId JointElementModelId => JointElementProduct.ProductId.ModelId;
    }
}

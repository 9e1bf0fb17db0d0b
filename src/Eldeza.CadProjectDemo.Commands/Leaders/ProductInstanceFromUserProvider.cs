/*
 * Chooses which product instance a leader should belong to. If there is exactly one candidate and
 * it is free, that candidate is returned without asking. Otherwise the user picks from a modal
 * list dialog. Candidates are turned into dialog items and sorted so that free instances come
 * before those that already carry the leader. The choice is read back from the view model after
 * the dialog closes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog;
using Eldeza.Core.Wpf;
using Eldeza.Functional;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.StructLinq;
using System.Linq;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands.Leaders
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ProductInstanceFromUserProvider : IProductInstanceFromUserProvider
    {
        private readonly IModalWindowService _modalWindowService;

        public ProductInstanceFromUserProvider(IModalWindowService modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            _modalWindowService = modalWindowService;          
        }
        public bool TryGetProductInstanceFromUser(LeaderWithPossibleOwners leaderWithPossibleOwners, out ProductInstanceId productInstanceId)
        {
            Guard.ThrowIf.Argument.IsNull(leaderWithPossibleOwners, nameof(leaderWithPossibleOwners));
            
            // The shortcut applies only to a single free candidate. A single instance that already
            // has the leader attached still opens the dialog, where nothing is preselected because
            // the first item is in use.
            if(leaderWithPossibleOwners.Instances.Count == 1 && leaderWithPossibleOwners.Instances[0].LeaderAlreadyAttached == false)
            {
                productInstanceId = leaderWithPossibleOwners.Instances[0].Id;
                return true;
            }

            var productInstanceSelectionDialogViewModel = new ProductInstanceSelectionQueryDialogViewModel(leaderWithPossibleOwners.Instances.Select(
                        (InstanceMatchingLeaderTemplate productInstance) =>
                        {
                            return new ProductInstanceDialogItem(productInstance.ProductName, productInstance.Id, productInstance.LeaderAlreadyAttached);
                        }).ToList().OrderBy(static (ProductInstanceDialogItem item) => { return item.InUse; }).ToList());
            var parameterViaTemplateQueryDialog = new AddingLeaderByTemplateQueryDialog(productInstanceSelectionDialogViewModel);

            // This stays Empty when the dialog returns false or null, or when nothing is selected,
            // so IsValid on the id decides whether the call reports success.
            var resultId = ProductInstanceId.Empty;

            var result = _modalWindowService.ShowDialogOnOwner(parameterViaTemplateQueryDialog, null);
            if (result.HasValue && result.Value && productInstanceSelectionDialogViewModel.TypedSelectedItem!= null)
            {
                resultId = productInstanceSelectionDialogViewModel.TypedSelectedItem.Id ;
            }

            productInstanceId = resultId;
            return resultId.IsValid;
        }
    }
}

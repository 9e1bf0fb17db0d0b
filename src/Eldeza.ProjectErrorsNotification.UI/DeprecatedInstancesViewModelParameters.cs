/*
 * Carries the flattened instance ids and the product ids from the notifier to the view model
 * factory.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ProjectErrorsNotification.UI;

internal readonly record struct DeprecatedInstancesViewModelParameters(
    ConstantList<ProductInstanceId> DeprecatedInstances,
    ConstantList<ProductId> DeprecatedProducts);

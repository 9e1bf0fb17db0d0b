using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Resources;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators;

/// <summary>
/// A group reflection error provider; a new instance is made for each request.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FirstGroupHasNotStartOverCounterPolicyErrorProvider : ITableViewGroupReflectionErrorProvider
{
}

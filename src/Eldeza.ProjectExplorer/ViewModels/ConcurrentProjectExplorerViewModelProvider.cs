/*
 * Exposes the single project explorer view model for the application lifetime scope; the container
 * injects it and the constructor rejects null.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ProjectExplorer.ViewModels
{
	[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public sealed class ConcurrentProjectExplorerViewModelProvider : IConcurrentProjectExplorerViewModelProvider
	{
		public ConcurrentProjectExplorerViewModelProvider(IConcurrentProjectExplorerViewModel viewModel)
		{
			ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

			ProjectExplorerViewModel = viewModel;
		}

		public IConcurrentProjectExplorerViewModel ProjectExplorerViewModel { get; }
	}
}

/*
 * View model for the add-root-construction window. All of its behaviour lives in the shared
 * concurrent insert-construction base, to which it forwards the construction products provider and
 * the host product's model id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Constructions.ClientCommands.InsertConstruction;
using Eldeza.Constructions.ClientLogic;
using Guard;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInsertRootConstructionViewModel :
	ConcurrentInsertConstructionViewModelBase,
	IConcurrentInsertRootConstructionViewModel
{
	public ConcurrentInsertRootConstructionViewModel(
		IConcurrentConstructionProductsProvider constructionProductsProvider,
		ModelId hostProductId) :
		base(constructionProductsProvider, hostProductId)
	{
		ThrowIf.Argument.IsNull(constructionProductsProvider);
	}
}

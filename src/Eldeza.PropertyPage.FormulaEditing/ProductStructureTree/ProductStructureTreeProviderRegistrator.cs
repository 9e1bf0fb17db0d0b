/*
 * Registers every type carrying the tree provider attribute in the project lifetime scope, with a
 * per-request registration. It fails if any such type does not implement
 * IProductStructureTreeProvider.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Container;
using Eldeza.Container.Registration;

namespace Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;

[CustomRegistrator]
internal sealed class ProductStructureTreeProviderRegistrator : ICustomRegistrator<IProjectLifetimeTag>
{
	public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
	{
		Guard.ThrowIf.Argument.IsNull(typesProvider);

		return
			typesProvider
				.TypesWithAttribute<ProductStructureTreeProviderAttribute>()
				.ThrowIfNotAssignableTo<IProductStructureTreeProvider>()
				.Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
				.ToList();
	}
}

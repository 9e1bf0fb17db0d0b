/*
 * The generic create-product base creates the product in an adding-product transaction and then
 * calls SetupProduct, which only adds the register template family.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Product;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
	/// <summary>
	/// Creates a product without categorization that carries only the register template family, with no
	/// properties set.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentCreateDocumentationRegisterTemplateCommandHandler
		: ConcurrentCreateProductCommandHandlerBase<CreateDocumentationRegisterTemplateCommand>
	{
		public ConcurrentCreateDocumentationRegisterTemplateCommandHandler(IConcurrentRepository repository)
			: base(repository, TransactionDescription.AddingProduct, null)
		{
			// Only the repository is checked here, after the base constructor has already received
			// it.
			Guard.ThrowIf.Argument.IsNull(repository);
		}

		protected override void SetupProduct(
			RepositoryWriteAccess access, IProduct product, CreateDocumentationRegisterTemplateCommand input)
		{
			// The command is not read, so only the product is checked.
			Guard.ThrowIf.Argument.IsNull(product);
			product.AddFamilyOrThrow<IDocumentationRegisterTemplate>();
		}
	}
}

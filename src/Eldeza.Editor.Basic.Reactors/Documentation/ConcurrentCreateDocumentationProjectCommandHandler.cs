/*
 * Sets up a new documentation-project product once the generic create-product base has made it
 * inside the adding-documentation-project transaction. SetupProduct adds the documentation project
 * family, fills its code and two participant work types, and links the stage-in-words and product
 * name fields to the family by formulas.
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
using System.ComponentModel;
using Eldeza.Editor.Basic.Reactors.Resources;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentCreateDocumentationProjectCommandHandler
		: ConcurrentCreateProductCommandHandlerBase<CreateDocumentationProjectCommand>
	{
		public ConcurrentCreateDocumentationProjectCommandHandler(IConcurrentRepository repository)
			: base(repository, TransactionDescription.AddingDocumentationProject,
				  productKind: null)
		{
			Guard.ThrowIf.Argument.IsNull(repository);
		}

		[Localizable(false)]
		protected override void SetupProduct(
			RepositoryWriteAccess access, IProduct product, CreateDocumentationProjectCommand input)
		{
			Guard.ThrowIf.Argument.IsNull(input);
			Guard.ThrowIf.Argument.IsNull(product);

			var documentationProject = product.AddFamilyOrThrow<IDocumentationProject>();
			// Both formulas below refer to the documentation project through this one presence
			// value.
			var documentationRegisterTemplateId = documentationProject.AsPresence();

			// Code comes from the command; StageInWords is computed from Stage by formula;
			// participants 5 and 6 get fixed work types from the localized resources.
			documentationProject.EditableFacade()
				.SetProperty(p => p.Code, input.Code)
				.SetFormulaValue(p => p.StageInWords, documentationRegisterTemplateId, p => $"StageInWords({p.Stage})")
				.SetProperty(p => p.Participant5WorkType, Strings.StandardsControlWorkType)
				.SetProperty(p => p.Participant6WorkType, Strings.ChiefProjectEngineerWorkType);

			// The product name becomes a formula over the project code, so renaming the code
			// renames the product.
			product.GetPredefinedFamilyOrThrow<IProductName>().EditableFacade()
				.SetFormulaValue(n => n.Name, documentationRegisterTemplateId, p => $"{p.Code}");
		}
	}
}

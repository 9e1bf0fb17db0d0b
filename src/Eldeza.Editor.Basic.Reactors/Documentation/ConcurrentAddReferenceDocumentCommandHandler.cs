/*
 * Builds the view that an add-reference-document command places in a documentation set; CreateView
 * is the step this class fills in for its generic base, which also receives the repository and the
 * adding-reference-document transaction description. The view gets a reference document holding
 * the command's designation and title, and a view path whose name is a formula over those two
 * values.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using System.ComponentModel;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentAddReferenceDocumentCommandHandler
		: ConcurrentAddDocumentationSetViewCommandHandlerBase<AddReferenceDocumentCommand>
	{
		public ConcurrentAddReferenceDocumentCommandHandler(IConcurrentRepository repository)
			: base(repository, TransactionDescription.AddingReferenceDocument)
		{
			// The base constructor has already received the repository by the time this check
			// runs.
			Guard.ThrowIf.Argument.IsNull(repository);
		}

		[Localizable(false)]
		protected override IProductView CreateView(IProduct documentationSet, AddReferenceDocumentCommand command)
		{
			Guard.ThrowIf.Argument.IsNull(documentationSet);
			Guard.ThrowIf.Argument.IsNull(command);

			var view = documentationSet.NewView<IReferenceDocumentView>();
			// Designation and title are set on this family before the view-path formula below
			// refers to it.
			var referenceDocument = view.AddPredefinedFamilyOrThrow<IReferenceDocument>();

			referenceDocument.EditableFacade()
					.SetProperty(r => r.Designation, command.Designation)
					.SetProperty(r => r.Title, command.Title);

			// The name is a formula bound to the reference document's presence rather than fixed
			// text, so it follows later edits of designation or title, joined by two spaces.
			view.AddPredefinedFamilyOrThrow<IViewPath>().EditableFacade()
				.SetFormulaValue(v => v.ViewName, referenceDocument.AsPresence(),
					r => $"{r.Designation} + \"  \" + {r.Title}");

			return view;
		}
	}
}

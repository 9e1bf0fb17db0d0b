/*
 * Copies an existing reference document view into the documentation set that owns it, inside one
 * repository transaction. The handler finds the set and the source view, clones the view into that
 * model, adds the clone to the set, then marks the clone's view-path name as a copy. If the set or
 * the view cannot be found, the transaction body ends without changes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ViewDocuments;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentCopyReferenceDocumentCommandHandler
		: IConcurrentRepositoryCommandHandler<EmptyOutput, CopyReferenceDocumentCommand>
	{
		private readonly IConcurrentRepository _repository;
		private readonly ICloner _cloner;
		/// <summary>
		/// Passed to the view-path copy step so it can address the field that holds the name.
		/// </summary>
		private readonly IConcurrentFamilyFacadeFieldIdProvider _fieldIdProvider;

		public ConcurrentCopyReferenceDocumentCommandHandler(
			IConcurrentRepository repository, ICloner cloner, IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
		{
			Guard.ThrowIf.Argument.IsNull(repository);
			Guard.ThrowIf.Argument.IsNull(cloner);
			Guard.ThrowIf.Argument.IsNull(fieldIdProvider);

			_repository = repository;
			_cloner = cloner;
			_fieldIdProvider = fieldIdProvider;
		}

		public bool TryHandle(CopyReferenceDocumentCommand input, out EmptyOutput output)
		{
			Guard.ThrowIf.Argument.IsNull(input);

			// EmptyOutput carries no data, so the default value is the whole result, whatever the
			// transaction returns.
			output = default;

			return _repository.TryExecuteTransaction(writeAccess =>
			{
				// The product id comes from the view id's own model id, so the copy lands in the
				// same documentation set as its source.
				if (!writeAccess.TryGetProduct(input.ViewId.DataObjectId.ModelId,
					out var documentationSet))
				{
					return;
				}

				if (!writeAccess.ReadAccess.TryGetProductView(
					input.ViewId, out IReadOnlyReferenceDocumentView referenceDocument))
				{
					return;
				}

				// The source view is cloned as a one-item list, and GetClone then maps that source
				// view to its copy in the result.
				var clone = _cloner.CloneToModel(writeAccess.GetCloningRepositoryAccess(),
													documentationSet,
													Prisarix.Collections.WriteProtected.Constant.List.ConstantList.Create(referenceDocument))
									.GetClone<IProductView>(referenceDocument);

				// The clone is attached to the set before its view path is read and renamed.
				documentationSet.AddView(clone);

				// A clone without a view path is treated as a failed copy and stops the
				// transaction body with an exception.
				if (!clone.TryGetPredefinedFamily<IViewPath>(out var viewPath))
					throw new ValueCannotBeSetException(Resources.Strings.FailedToCloneView);

				// Changes only the copy's name, so the copy can be told apart from the source.
				viewPath.AddCopyPostfixToConstantName(_fieldIdProvider);
			}, TransactionDescription.AddingReferenceDocumentCopy);
		}
	}
}

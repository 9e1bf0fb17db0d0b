/*
 * Entry point that publishes a whole exchange model into the repository. The model is validated
 * first, and only a valid model is turned into an ExchangeModelStructure. Matching and all
 * publishing stages then run inside one repository transaction, and write access is rolled back
 * when any stage fails. The stages are matcher, products publisher, instances publisher and
 * graphic cutting, and each consumes the output of the ones before it. All diagnostics go into one
 * OperationDiagnosticLog, which becomes the OperationResult. A thrown exception is logged by its
 * message and attached to that result.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.Validation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Prisarix.Common.Guard;
using System;
using System.Linq;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
	[ReferredType(typeof(IExchangeModelToEldezaPublisher))]
	internal sealed class ExchangeModelToEldezaPublisher : IExchangeModelToEldezaPublisher
	{
		private readonly IConcurrentRepository _repository;
		private readonly IExchangeModelMatcher _modelMatcher;
		private readonly IExchangeModelProductsPublisher _modelProductsPublisher;
		private readonly IExchangeModelProductInstancesPublisher _modelProductInstancesPublisher;
		private readonly IGraphicCuttingPublisher _graphicCuttingPublisher;

		/// <summary>
		/// Internal constructor; ExchangeModelToEldezaPublisherFactory.Create wires the concrete
		/// collaborators.
		/// </summary>
		internal ExchangeModelToEldezaPublisher(
			IConcurrentRepository repository,
			IExchangeModelMatcher modelMatcher,
			IExchangeModelProductsPublisher modelProductsPublisher,
			IExchangeModelProductInstancesPublisher modelProductInstancesPublisher,
			IGraphicCuttingPublisher graphicCuttingPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(repository);
			Guard.ThrowIf.Argument.IsNull(modelMatcher);
			Guard.ThrowIf.Argument.IsNull(modelProductsPublisher);
			Guard.ThrowIf.Argument.IsNull(modelProductInstancesPublisher);
			Guard.ThrowIf.Argument.IsNull(graphicCuttingPublisher);
			_repository = repository;
			_modelMatcher = modelMatcher;
			_modelProductsPublisher = modelProductsPublisher;
			_modelProductInstancesPublisher = modelProductInstancesPublisher;
			_graphicCuttingPublisher = graphicCuttingPublisher;
		}


		public OperationResult<Unit> Publish(IReadOnlyExchangeModel model)
		{
			Guard.ThrowIf.Argument.IsNull(model);

			var operationDiagnosticLog = new OperationDiagnosticLog();
			// Stays null unless an exception is caught, and is then passed into the final result.
			Exception exception = null;

			try
			{
				// A model that fails validation returns before the repository is touched, so no
				// transaction is opened.
				if (!ValidateModel(model, operationDiagnosticLog))
				{
					operationDiagnosticLog.Report(Resources.Diagnostics.PublishingFailed);
					return operationDiagnosticLog.ToOperationResult();
				}

				var modelStructure = ExchangeModelStructure.Create(model);
				// Stage failures inside the callback are reported in the log by the callback
				// itself. This branch only covers the repository declining to run the transaction.
				if (!_repository.TryExecuteTransaction(
					writeAccess => ApplyModelToRepository(writeAccess, modelStructure, operationDiagnosticLog),
					new TransactionInfo(TransactionDescription.ImportObjectsFromExternalRepository, TransactionMode.Default)))
				{
					operationDiagnosticLog.Report(Refusals.TransactionNotExecuted);
				}

			}
			catch (Exception e)
			{
				// Turns an exception into a log entry, so the caller still gets an OperationResult
				// instead of the throw.
				operationDiagnosticLog.Report(e.Message);
				exception = e;
			}

			// Unit.Value stands for "no payload"; whether the result counts as success depends on
			// what the log holds.
			return operationDiagnosticLog.ToOperationResult(Unit.Value, exception);
		}

		/// <summary>
		/// The log is new when this runs, so the returned flag reflects only validator entries and
		/// the project id check.
		/// </summary>
		private static bool ValidateModel(IReadOnlyExchangeModel model, OperationDiagnosticLog operationDiagnosticLog)
		{
			var validationEntries = new ExchangeModelValidator().Validate(model);
			operationDiagnosticLog.AddRange(validationEntries);
			// An empty project id is reported here on top of whatever the validator returned.
			if (model.ProjectId == Guid.Empty)
			{
				operationDiagnosticLog.Report(Resources.Diagnostics.ProjectIdNotSet);
			}
			return operationDiagnosticLog.Errors.Any() is false;
		}

		/// <summary>
		/// Callback run inside the transaction. On failure it adds a PublishingFailed entry and
		/// calls Rollback on the same write access that the stages wrote through.
		/// </summary>
		private void ApplyModelToRepository(RepositoryWriteAccess writeAccess, ExchangeModelStructure modelStructure, OperationDiagnosticLog operationDiagnosticLog)
		{
			if (TryApplyModelToRepository(writeAccess, modelStructure, operationDiagnosticLog))
				return;

			operationDiagnosticLog.Report(Resources.Diagnostics.PublishingFailed);
			writeAccess.Rollback();
		}

		/// <summary>
		/// Each stage signals failure by null or false and ends the chain at once, so later stages
		/// never see partial input.
		/// </summary>
		private bool TryApplyModelToRepository(RepositoryWriteAccess writeAccess, ExchangeModelStructure modelStructure, OperationDiagnosticLog operationDiagnosticLog)
		{
			// Matching reads through the transaction's own read access, so it sees repository
			// state inside this transaction.
			var match = _modelMatcher.Match(writeAccess.ReadAccess, modelStructure, operationDiagnosticLog);
			if (match is null)
				return false;

			var productsPublication = _modelProductsPublisher.Publish(writeAccess, modelStructure, match, operationDiagnosticLog);
			if (productsPublication is null)
				return false;

			if (!_modelProductInstancesPublisher.TryPublish(writeAccess, modelStructure, match, productsPublication, operationDiagnosticLog))
				return false;

			// Graphic cutting returns nothing; its failures reach the result only through the log
			// check below.
			_graphicCuttingPublisher.Publish(writeAccess, modelStructure, productsPublication.Products, operationDiagnosticLog);

			return operationDiagnosticLog.Errors.Any() is false;
		}

	}
}

/*
 * Unbinds a list of objects from their constructions inside a write transaction described as
 * UnbindObjectFromConstruction. Each object is looked up together with the product of its top
 * object's model, then handed to ConstructionBindings. Misses and refusals are collected in
 * SkippedObjects, so one bad object does not stop the loop.
 */
namespace Eldeza.Constructions.CommandHandlers
{
	using Eldeza.Constructions.Commands;
	using Eldeza.Core.Container.Attributes;
	using Eldeza.Core.Container.LifetimeScopes;
	using Eldeza.ModelsRepository;
	using Eldeza.ModelsRepository.Connection;
	using Eldeza.ModelsRepository.DataProvider;
	using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
	using Eldeza.ModelsRepository.Products;
	using Eldeza.RepositoryCommands.Base;
	using Eldeza.RepositoryCommands.Handlers.Base;
	using Prisarix.Common.Guard;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentUnbindObjectsFromConstructionCommandHandler :
		ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, UnbindObjectsFromConstructionCommand>
	{
		public ConcurrentUnbindObjectsFromConstructionCommandHandler(IConcurrentRepository concurrentRepository)
			: base(concurrentRepository, new TransactionInfo(TransactionDescription.UnbindObjectFromConstruction, TransactionMode.Default))
		{
			Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
		}

		protected override bool TryExecute(UnbindObjectsFromConstructionCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
		{
			Guard.ThrowIf.Argument.IsNull(command, nameof(command));
			output = default;
			SkippedObjects skippedObjects = new SkippedObjects();
			bool anyUnbound = false;
			// Set by each attempt, so the reason the last attempt gave
			// is what gets recorded for a skipped object.
			string? previousBindingInfo = default;
			foreach(ProductInstanceId objectId in command.ObjectToUnbindIds)
			{
				// A missing instance and a missing product are both counted as not found. No name
				// is recorded, since the instance may not exist.
				if(!writeAccess.TryGetProductInstance(objectId, out IProductInstance? objectInstance) ||
					!writeAccess.TryGetProduct(objectId.TopObjectId.ModelId, out IProduct? objectProduct))
				{
					skippedObjects.AddNotFound();
					continue;
				}
				if(!ConstructionBindings.TryUnbindFromConstruction(objectProduct.AsReadOnly(), objectInstance, out previousBindingInfo))
				{
					// Records the reason returned by this failed attempt together with the
					// object's name.
					skippedObjects.Add(previousBindingInfo, objectInstance.GetProductInstanceName());
					continue;
				}
				anyUnbound = true;
			}
			// With no skips the method returns true and no messages. With skips it returns the
			// messages, and true only if at least one object was unbound. For example, 3 ids with
			// 1 unbound and 2 skipped give messages and true; 0 unbound gives false.
			if(skippedObjects.IsEmpty)
			{
				errorMessages = null;
				return true;
			}
			errorMessages = skippedObjects.Describe();
			return anyUnbound;
		}
	}
}

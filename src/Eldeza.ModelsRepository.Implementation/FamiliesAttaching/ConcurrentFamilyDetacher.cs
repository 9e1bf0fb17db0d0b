/*
 * Removes transient families from product instances when predefined families are added to a
 * product's families collection. Subscribe registers a handler for those add events, which are
 * published in timer-driven batches and handled on any thread. The handler processes a whole batch
 * in one repository transaction. It groups events by the product that received the families and
 * finds the top-level objects referencing that product, along with their instances in all
 * contexts. From each instance it drops the transient family whose type matches each newly added
 * predefined family.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

[InstancePerMatchingLifetimeScope( typeof(IProjectLifetimeTag) )]
internal sealed class ConcurrentFamilyDetacher : IConcurrentEventRouterSubscriber
{
	private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;
	private readonly IConcurrentRepository           _repository;

	public ConcurrentFamilyDetacher(IConcurrentBackwardReferenceProvider backwardReferenceProvider, IConcurrentRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull( repository );
		Guard.ThrowIf.Argument.IsNull( backwardReferenceProvider );
		_backwardReferenceProvider     = backwardReferenceProvider;
		_repository                     = repository;
	}

	public void Subscribe(IConcurrentEventRouter eventRouter)
	{
		Guard.ThrowIf.Argument.IsNull( eventRouter );

		eventRouter
			.With<IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>()
			.ForProducts().SubscribeOnAddFamilies( OnFamiliesCollectionInsertChanged );
	}

	private void OnFamiliesCollectionInsertChanged(EventPack<ReferenceCollectionFieldItemAddedEventArgs> pack)
	{
		_repository.TryExecuteTransaction( access =>
			{
				foreach ( var items in pack.GroupBy( p => p.EventArgs.ToObjectId ) )
				{
					// Skips a group whose target id does not resolve to a product in this
					// transaction.
					if ( !access.TryGetProduct( new ProductId( items.Key ), out var product ) )
						continue;

					var backwardReferences = _backwardReferenceProvider.GetTopLevelBackwardReferences( product.AsReadOnly(),
						access.ReadAccess
					);

					// Instance ids are resolved once per product and reused for every family added
					// to it in this batch.
					var backwardReferenceInstanceIds = _backwardReferenceProvider.GetInstanceIdsInAllContexts(
						backwardReferences.Select( i => i.Id ), access.ReadAccess, ObjectAccessStrategy.Any
					);

					// Repeated add events for the same family in one batch collapse to a single
					// pass; for example, three adds of one family give one removal pass.
					foreach ( var item in items.DistinctBy( arg => arg.EventArgs.ReferencedObjectId ) )
					{
						foreach ( var referenceInstanceId in backwardReferenceInstanceIds )
						{
							if ( !access.TryGetProductInstance( referenceInstanceId, out var productInstance ) )
								continue;

							// An id that does not resolve to a predefined family is skipped for
							// each instance.
							if ( !access.TryGetPredefinedFamily( new FamilyId( item.EventArgs.ReferencedObjectId ), out var family ) )
								continue;

							productInstance.RemoveTransientFamily( family.FamilyDescription.FamilyType );
						}
					}
				}
			},
			TransactionDescription.RemovingFamily
		);
	}
}

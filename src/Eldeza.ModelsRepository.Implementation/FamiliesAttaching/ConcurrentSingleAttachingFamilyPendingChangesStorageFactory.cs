/*
 * Builds the processing contexts used to attach or detach a single predefined family on one
 * product instance. Each attach call gets a fresh pending-changes storage. The properties setter
 * provider, however, is cached per family type and shared by all calls made through this factory
 * instance. Both are packed into an AttachingContext and passed, together with the same storage,
 * to the attach context. Detach contexts carry only the product instance id.
 */
using Eldeza.ModelsRepository.Implementation.ObjectsProperties;
using NonBlocking;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

[InstancePerMatchingLifetimeScope( typeof(IProjectLifetimeTag) )]
internal sealed class ConcurrentSingleAttachingFamilyPendingChangesStorageFactory
	: IConcurrentSingleAttachingFamilyPendingChangesStorageFactory
{
	private readonly IConcurrentFamilyFacadeFieldIdProvider                                            _familyFacadeFieldIdProvider;
	/// <summary>
	/// Keyed by typeof(TFamily); the provider stored under a key is built for that same family
	/// type, so later calls for that type reuse it.
	/// </summary>
	private readonly ConcurrentDictionary<System.Type, ITransientFamilyFacadePropertiesSetterProvider> _propertiesSetterProvidersByFamilyType = new();

	private readonly IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider                        _serializedAsDifferentTypeProvider;

	public ConcurrentSingleAttachingFamilyPendingChangesStorageFactory(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
		IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider serializedAsDifferentTypeProvider)
	{
		Guard.ThrowIf.Argument.IsNull( familyFacadeFieldIdProvider );
		Guard.ThrowIf.Argument.IsNull( serializedAsDifferentTypeProvider );
		_familyFacadeFieldIdProvider = familyFacadeFieldIdProvider;
		_serializedAsDifferentTypeProvider = serializedAsDifferentTypeProvider;
	}

	public IAttachFamilyProcessingContext<TFamily> CreateAttachFamilyProcessing<TFamily>(
		ProductInstanceId productInstanceId
	) where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade
	{
		// A new storage per call keeps the pending changes of separate attach operations apart.
		var transientFamilyPendingChangesStorage = new TransientFamilyPendingChangesStorage<TFamily>();

		// The static lambda takes the providers as state instead of capturing it. Under a
		// race it may build extra providers, but every caller gets the stored one.
		var propertiesSetterProvider = _propertiesSetterProvidersByFamilyType.GetOrAdd( typeof(TFamily), static (_, providers) =>
			new TransientFamilyFacadePropertiesSetterProvider<TFamily>( providers.Item1, providers.Item2 ), (_familyFacadeFieldIdProvider, _serializedAsDifferentTypeProvider)
		);
		// The same storage instance is passed both inside the attaching context and directly, so
		// both paths see one set of pending changes.
		var attachingContext = new AttachingContext( propertiesSetterProvider, transientFamilyPendingChangesStorage );

		return new AttachFamilyProcessingContext<TFamily>(
			productInstanceId, transientFamilyPendingChangesStorage, attachingContext
		);
	}

	public IDetachFamilyProcessingContext<TFamily> CreateDetachFamilyProcessing<TFamily>(
		ProductInstanceId productInstanceId
	) where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade
	{
		// Detaching needs no storage or setter provider, so none is built here.
		return new DetachFamilyProcessingContext<TFamily>( productInstanceId );
	}
}

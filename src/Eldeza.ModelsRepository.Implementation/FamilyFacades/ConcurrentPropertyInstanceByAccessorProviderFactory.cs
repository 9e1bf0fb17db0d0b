/*
 * Builds PropertyInstanceByAccessorProvider instances for predefined families. Each instance is
 * wired with the same two injected services: the facade field id provider and the provider for
 * property instances serialized as a different type.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Implementation.ObjectsProperties;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;


namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(
    typeof (Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentPropertyInstanceByAccessorProviderFactory :
    IConcurrentPropertyInstanceByAccessorProviderFactory
{
    public ConcurrentPropertyInstanceByAccessorProviderFactory(
        IConcurrentFamilyFacadeFieldIdProvider facadeFieldIdProvider,
        IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider propertyInstanceSerializedAsDifferentTypeProvider)
    {
        Guard.ThrowIf.Argument.IsNull(facadeFieldIdProvider, nameof(facadeFieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(propertyInstanceSerializedAsDifferentTypeProvider,
            nameof(propertyInstanceSerializedAsDifferentTypeProvider));

        _facadeFieldIdProvider = facadeFieldIdProvider;
        _propertyInstanceSerializedAsDifferentTypeProvider = propertyInstanceSerializedAsDifferentTypeProvider;
    }

    /// <summary>
    /// Each call returns a new provider bound to the given family and editable field set. Only
    /// family is null-checked; editableFields is passed on exactly as received.
    /// </summary>
    public IPropertyInstanceByAccessorProvider<TFacade> Create<TFacade>(IPredefinedFamily family,
        ISet<DataFieldId> editableFields) where TFacade : IPredefinedFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        return new PropertyInstanceByAccessorProvider<TFacade>(_facadeFieldIdProvider,
            _propertyInstanceSerializedAsDifferentTypeProvider, family, editableFields);
    }

    private readonly IConcurrentFamilyFacadeFieldIdProvider _facadeFieldIdProvider;
    private readonly IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider _propertyInstanceSerializedAsDifferentTypeProvider;
}

/*
 * Creates the property instance for one property of a family. It looks up, in a table of creators
 * keyed by value type, the entry for the description's ValueType and delegates to that creator. It
 * also supplies the value provider and dependency remover it holds. The creator table is read once
 * from the provider in the constructor and reused for every call. The class is marked
 * InstancePerRequest for the application lifetime tag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ExpressionEvaluator;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
[UsedImplicitly]
sealed class PropertyInstanceFactory : IPropertyInstanceFactory
{
    readonly IConcurrentPropertyInstanceValueProvider _propertyInstanceValueProvider;

    readonly ConstantDictionary<Type, IPropertyInstanceCreator> _propertyInstanceCreators;

    readonly IConcurrentDependencyRemover _dependencyRemover;

    public PropertyInstanceFactory(
        IConcurrentPropertyInstanceCreatorsProvider propertyInstanceCreatorsProvider,
        IConcurrentPropertyInstanceValueProvider propertyInstanceValueProvider,
        IConcurrentDependencyRemover dependencyRemover)
    {
        Guard.ThrowIf.Argument.IsNull(propertyInstanceCreatorsProvider, nameof(propertyInstanceCreatorsProvider));
        Guard.ThrowIf.Argument.IsNull(propertyInstanceValueProvider, nameof(propertyInstanceValueProvider));
        Guard.ThrowIf.Argument.IsNull(dependencyRemover, nameof(dependencyRemover));

        // The provider's property is read only here; this object keeps the dictionary returned at
        // construction for all later calls.
        _propertyInstanceCreators = propertyInstanceCreatorsProvider.PropertyInstanceCreators;
        _propertyInstanceValueProvider = propertyInstanceValueProvider;
        _dependencyRemover = dependencyRemover;
    }

    /// <summary>
    /// Builds the instance of the family's property with the creator of the property's value type.
    /// </summary>
    public IPropertyInstance CreatePropertyInstance(IRepositoryConnectionDataAccess connectionDataAccess, FamilyId familyId, IPropertyDescription propertyDescription)
    {
        // familyId is not guarded; only the reference arguments are checked.
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

        // The lookup is by exact Type, so a property whose ValueType is int needs a creator
        // registered under int. The field id pairs the given family with the description's
        // PropertyId.
        return _propertyInstanceCreators[propertyDescription.ValueType].CreatePropertyInstance(
            new InstanceFieldId(familyId, propertyDescription.PropertyId),
            connectionDataAccess,
            propertyDescription,
            _propertyInstanceValueProvider,
            _dependencyRemover);
    }
}

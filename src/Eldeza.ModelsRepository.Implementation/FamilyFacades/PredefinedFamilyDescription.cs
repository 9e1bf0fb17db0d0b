/*
 * Describes one predefined family by reflecting over its interface type. The constructor reads the
 * PredefinedFamilyAttribute for the facade id and the resource key of the localized name. It
 * builds a description for each public property through the injected provider, indexes those
 * descriptions by field id, and reads hierarchy attributes for necessity, accessibility and the
 * component-level cycle rule. CreateFamily asks the connection for a new family object, binds it
 * to this description, and then runs the initializer adapter found for the interface type, if
 * there is one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation.DataSchema;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ResourceHelpers;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal sealed class PredefinedFamilyDescription
    : IPredefinedFamilyDescription
{
    private readonly ConstantDictionary<DataValueFieldId, IPredefinedFamilyPropertyDescription> _propertiesById;
    private readonly IPredefinedFamilyPropertyDescriptionProvider _propertyDescriptionProvider;
    private readonly IPredefinedFamilyInitializerAdapter? _initializerAdapter;

    public PredefinedFamilyDescription(
        Type ifaceType,
        IConcurrentResourceManagerProvider resourceManagerProvider,
        IConcurrentPredefinedFamilyInitializerAdapterProvider familyInitializerProvider,
        IPredefinedFamilyPropertyDescriptionProvider propertyDescriptionProvider)
    {
        ThrowIf.Argument.IsNull(ifaceType, nameof(ifaceType));
        ThrowIf.Argument.IsNull(resourceManagerProvider, nameof(resourceManagerProvider));
        ThrowIf.Argument.IsNull(familyInitializerProvider, nameof(familyInitializerProvider));
        ThrowIf.Argument.IsNull(propertyDescriptionProvider, nameof(propertyDescriptionProvider));

        _propertyDescriptionProvider = propertyDescriptionProvider;

        IfaceType = ifaceType;

        var familyAttribute = ifaceType.GetCustomAttribute<PredefinedFamilyAttribute>();
        ThrowIf.Variable.IsNull(familyAttribute, "familyAttribute");
        FacadeId = familyAttribute.FacadeId;
        // The resource manager is chosen per interface type, and a missing name resource is
        // rejected on the next line.
        var name = resourceManagerProvider.Provide(ifaceType).GetString(familyAttribute.Name);
        ThrowIf.Variable.IsNull(name, "name");
        Name = name;
        // GetProperties passes this instance and uses IfaceType and _propertyDescriptionProvider,
        // so both must be assigned before this call; ToList makes each description get created
        // only once.
        PredefinedProperties = GetProperties().ToList();
        // The same descriptions are exposed again under the facade interface; ToList runs the Cast
        // at once, so a description that does not implement that interface makes construction
        // throw.
        FacadePropertiesInfo = PredefinedProperties.Cast<IFacadePropertyInformationProvider>().ToList();
        // This index, keyed by each description's PropertyId, backs both GetPropertyDescription
        // and TryGetPropertyDescription.
        _propertiesById = PredefinedProperties.ToConstantDictionary(x => x.PropertyId);
        IsNecessary = ifaceType.ContainsAttributeInHierarchy<NecessarilyFamilyAttribute>();
        // With no limited-access attribute anywhere in the hierarchy, accessibility defaults to
        // Appendable.
        Accessibility = ifaceType.TryGetFirstAttributeInHierarchy(out FamilyWithLimitedAccessAttribute? attribute)
            ? attribute.Accessibility
            : FamilyAccessibility.Appendable;
        DisallowCyclicDependenciesAtComponentLevel =
            ifaceType.ContainsAttributeInHierarchy<DisallowedCyclicDependenciesAtComponentLevelFamilyAttribute>();

        // The result is ignored; the adapter field is nullable, and CreateFamily runs it only when
        // it was set.
        familyInitializerProvider.TryProvide(ifaceType, out _initializerAdapter);
    }

    public FamilyFacadeId FacadeId { get; }

    public Type FamilyType => IfaceType;

    public Type IfaceType { get; }

    public string Name { get; }

    public bool IsNecessary { get; }

    public FamilyAccessibility Accessibility { get; }

    public bool DisallowCyclicDependenciesAtComponentLevel { get; }

    /// <summary>
    /// Computed on every read by testing whether the interface type derives from
    /// ISingleFamilyFacade.
    /// </summary>
    public bool IsSingleFamily => typeof(ISingleFamilyFacade).IsAssignableFrom(IfaceType);

    public IReadOnlyList<IPredefinedFamilyPropertyDescription> PredefinedProperties { get; }

    /// <summary>
    /// Returns the same list as PredefinedProperties, typed as the broader property description
    /// interface.
    /// </summary>
    public IEnumerable<Eldeza.ModelsRepository.ObjectsProperties.IPropertyDescription> Properties => PredefinedProperties;

    public IReadOnlyList<IFacadePropertyInformationProvider> FacadePropertiesInfo { get; }

    /// <summary>
    /// Throws for a field id no property of the family has.
    /// </summary>
    public Eldeza.ModelsRepository.ObjectsProperties.IPropertyDescription GetPropertyDescription(DataValueFieldId fieldId)
    {
        return _propertiesById[fieldId];
    }

    public bool TryGetPropertyDescription(
        DataValueFieldId fieldId,
        out Eldeza.ModelsRepository.ObjectsProperties.IPropertyDescription? propertyDescription)
    {
        // A local is needed because the dictionary yields the predefined description type, while
        // the out parameter has the wider interface type.
        var found = _propertiesById.TryGetValue(fieldId, out var predefinedPropertyDescription);
        propertyDescription = predefinedPropertyDescription;
        return found;
    }

    private IEnumerable<IPredefinedFamilyPropertyDescription> GetProperties()
        => FamilyFacadeHelper.GetPublicProperties(IfaceType)
            .Select(x => _propertyDescriptionProvider.GetDescription(this, x));

    public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, ModelId modelId)
    {
        ThrowIf.Argument.IsNull(connection, nameof(connection));

        var family = connection.NewObject<IPredefinedFamily>(modelId);
        // The family is bound to this description first; the optional adapter then fills initial
        // values through a facade of that family.
        family.Initialize(this);
        _initializerAdapter?.Initialize(family);
        return family;
    }

    public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
    {
        ThrowIf.Argument.IsNull(targetId, nameof(targetId));
        ThrowIf.Argument.IsNull(connection, nameof(connection));

        // This overload asks the connection for an object with the caller's target id instead of a
        // fresh one inside a model, then follows the same two initialization steps.
        var family = connection.NewObjectWithTargetId<IPredefinedFamily>(targetId);
        family.Initialize(this);
        _initializerAdapter?.Initialize(family);
        return family;
    }
}

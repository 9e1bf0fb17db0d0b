/*
 * Describes a family by its facade id alone, with no interface to read attributes from. Apart from
 * the id given to the constructor, every member returns a fixed value: a localized unknown name,
 * no properties, not necessary and no cyclic-dependency restriction. Families are still created
 * through the connection, as for other descriptions, and receive the base initialization with this
 * description.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation.Resources;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal sealed class UnknownFamilyDescription
    : IPredefinedFamilyDescription
{
    public UnknownFamilyDescription(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        // The facade id is the only state; it is kept unchanged for the life of the instance.
        FacadeId = facadeId;
    }

    public FamilyFacadeId FacadeId { get; }

    /// <summary>
    /// FamilyType and IfaceType both report UnknownPredefinedFamilyFacade, so the two always agree.
    /// </summary>
    public Type FamilyType => typeof(UnknownPredefinedFamilyFacade);

    public string Name => Strings.UnknownOption;

    public bool IsNecessary => false;

    /// <summary>
    /// Accessibility is NotAppendable, unlike the Appendable default used for known families without a
    /// limited-access attribute.
    /// </summary>
    public FamilyAccessibility Accessibility => FamilyAccessibility.NotAppendable;

    public bool DisallowCyclicDependenciesAtComponentLevel => false;

    public bool IsSingleFamily => false;

    public IEnumerable<IPropertyDescription> Properties => PredefinedProperties;

    public Type IfaceType => typeof(UnknownPredefinedFamilyFacade);

    /// <summary>
    /// Properties and FacadePropertiesInfo each enumerate nothing, because both are backed by empty
    /// arrays.
    /// </summary>
    public IReadOnlyList<IPredefinedFamilyPropertyDescription> PredefinedProperties
        => Array.Empty<IPredefinedFamilyPropertyDescription>();

    public IReadOnlyList<IFacadePropertyInformationProvider> FacadePropertiesInfo
        => Array.Empty<IFacadePropertyInformationProvider>();

    /// <summary>
    /// Lookups by field id always throw, since there are no properties to find.
    /// </summary>
    public IPropertyDescription GetPropertyDescription(DataValueFieldId fieldId)
    {
        throw new NotSupportedException();
    }

    public bool TryGetPropertyDescription(
        DataValueFieldId fieldId,
        out IPropertyDescription? propertyDescription)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Creates a family with base initialization only; no custom initializer is applied.
    /// </summary>
    public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, ModelId modelId)
    {
        ThrowIf.Argument.IsNull(connection, nameof(connection));

        var family = connection.NewObject<IPredefinedFamily>(modelId);
        family.Initialize(this);
        return family;
    }

    public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
    {
        // The target id is checked before the connection, so it is reported first when both are
        // null.
        ThrowIf.Argument.IsNull(targetId, nameof(targetId));
        ThrowIf.Argument.IsNull(connection, nameof(connection));

        var family = connection.NewObjectWithTargetId<IPredefinedFamily>(targetId);
        // Nothing runs after the base initialization, so the created family keeps exactly the
        // state Initialize gives it.
        family.Initialize(this);
        return family;
    }
}

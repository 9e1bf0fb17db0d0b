/*
 * Boxes any drawable family entry by handing it to the registered provider whose family data type
 * is the key for the entry's DataIfaceId. A companion validator checks, when it is constructed,
 * that every predefined facade type that is a graphic has some provider. The dispatcher builds its
 * lookup table once from the injected providers and only reads it afterwards. An entry with no
 * matching provider gets BoundingBox3D.None and false.
 */
using System;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.Collections.Generic;
using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGraphicFamilyBoundingBoxProvider : IConcurrentGraphicFamilyBoundingBoxProvider
{
    /// <summary>
    /// Keyed by each provider's DrawableFamilyDataType and filled only in the constructor.
    /// </summary>
    private readonly ConstantDictionary<Type, ISpecificGraphicFamilyBoundingBoxProvider> _specificBoundingBoxProviders;

    public ConcurrentGraphicFamilyBoundingBoxProvider(IReadOnlyList<ISpecificGraphicFamilyBoundingBoxProvider> specificGraphicFamilyBoundingBoxProviders)
    {
        Guard.ThrowIf.Argument.IsNull(specificGraphicFamilyBoundingBoxProviders , nameof(specificGraphicFamilyBoundingBoxProviders));
        _specificBoundingBoxProviders = specificGraphicFamilyBoundingBoxProviders.ToConstantDictionary(p => p.DrawableFamilyDataType);
    }

    /// <summary>
    /// Hands the entry to the provider of its data type; an entry of a type no provider handles
    /// has no box.
    /// </summary>
    public bool TryGetBoundingBox(IDataCacheEntry<IDrawableFamilyData<IGraphic>> drawableFamilyEntry,
        GraphicController graphicController,
        IDataCacheEntry<ISpaceDwgViewData> viewDataEntry,
        out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(drawableFamilyEntry, nameof(drawableFamilyEntry));

        // The entry's DataIfaceId picks the provider, and the entry itself is passed on unchanged.
        if (_specificBoundingBoxProviders.TryGetValue(drawableFamilyEntry.DataIfaceId, out var provider))
            return provider.TryGetBoundingBox(drawableFamilyEntry, graphicController, viewDataEntry, out boundingBox);

        boundingBox = Prisarix.Common.ValueObjects.Common.BoundingBox3D.None;
        return false;
    }
}

/// <summary>
/// Does all its work in the constructor: building it throws an ArgumentException listing each
/// graphic facade type that no provider covers.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGraphicFamilyBoundingBoxProviderValidator
{
    public ConcurrentGraphicFamilyBoundingBoxProviderValidator(IConcurrentFamilyFacadeTypesProvider facadeTypesProvider ,
                                                  IReadOnlyList<ISpecificGraphicFamilyBoundingBoxProvider> boundingBoxProviders)
    {
        Guard.ThrowIf.Argument.IsNull(facadeTypesProvider , nameof(facadeTypesProvider));
        Guard.ThrowIf.Argument.IsNull(boundingBoxProviders , nameof(boundingBoxProviders));
        var missedFacadeTypes = new List<Type>();
        foreach (var facadeType in facadeTypesProvider.PredefinedFacadeTypes)
        {
            // Facade types that are not graphics are skipped.
            if (!facadeType.IsAssignableTo(typeof (IGraphic)))
                continue;
            // True when no provider's type can be assigned to IDrawableFamilyData of this facade
            // type, and always true for an empty provider list. For example, graphic facades A and
            // B with a provider only for A's family data leave B here, and construction ends in an
            // ArgumentException naming B.
            bool hasProvider = boundingBoxProviders.All(p => !p.DrawableFamilyDataType.IsAssignableTo(typeof (IDrawableFamilyData<>).MakeGenericType(facadeType)));
            if (hasProvider)
                missedFacadeTypes.Add(facadeType);
        }

        if (missedFacadeTypes.Any())
        {
            string strTypes = string.Join(",", missedFacadeTypes);
            throw new ArgumentException($"Bounding box provider for {strTypes} not found");
        }
    }
}

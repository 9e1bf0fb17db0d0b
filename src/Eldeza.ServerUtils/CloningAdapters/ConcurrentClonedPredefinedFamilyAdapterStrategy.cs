/*
 * Adapts cloned predefined families during cloning. It places each clone into either the
 * destination view or the destination product, applies a transformation, and then applies a final
 * modification. Transformation and modification each go to the first injected setter or modifier
 * that supports the clone, searched in lists ordered from most to least specific; when none
 * supports it, that step does nothing. One instance lives per project lifetime scope, and the
 * sorted lists are built once in the constructor and then only read by every call.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.ClonedFamilyModifiers;
using Eldeza.ServerUtils.FamilyTransformationAccessors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.ServerUtils.CloningAdapters;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentClonedPredefinedFamilyAdapterStrategy : IConcurrentClonedSpaceObjectAdapterStrategy
{
    /// <summary>
    /// Sorted once so that GetFirstSupportingOrNull reaches the most specific setter first; the
    /// modifier list below follows the same ordering rule.
    /// </summary>
    private readonly ConstantList<IClonedFamilyTransformationSetter> _transformationSettersFromMostToLeastSpecific;
    private readonly ConstantList<IClonedFamilyModifier> _familyModifiersFromMostToLeastSpecific;

    public ConcurrentClonedPredefinedFamilyAdapterStrategy(
        IConcurrentRepositoryDataSchema dataSchema,
        IReadOnlyList<IClonedFamilyTransformationSetter> transformationSetters,
        IReadOnlyList<IClonedFamilyModifier> familyModifiers)
    {
        Guard.ThrowIf.Argument.IsNull(transformationSetters);
        Guard.ThrowIf.Argument.IsNull(familyModifiers);
        Guard.ThrowIf.Argument.IsNull(dataSchema);

        _transformationSettersFromMostToLeastSpecific = transformationSetters
            .ToReadOnly()
            .SortFromMostToLeastSpecific();

        _familyModifiersFromMostToLeastSpecific = familyModifiers
            .ToReadOnly()
            .SortFromMostToLeastSpecific();

        // Read once from the schema's predefined family data and fixed for the life of this
        // instance.
        DataTypeId = dataSchema.GetPredefinedFamilyData().DataTypeId;
    }

    public DataTypeId DataTypeId { get; }

    public void AddClonedObjectToModel(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct, IProductView destinationView)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(clonedObject);

        // The cast throws InvalidCastException for any object that is not a predefined family, so
        // only such objects may be routed to this strategy.
        var clonedFamily = (IPredefinedFamily)clonedObject;

        // Families whose description interface type is or derives from IViewDocumentFamily go into
        // the destination view. destinationView is null-checked only in this branch, so it may be
        // null for every other family.
        if (typeof(IViewDocumentFamily).IsAssignableFrom(clonedFamily.PredefinedFamilyDescription.IfaceType))
        {
            Guard.ThrowIf.Variable.IsNull(destinationView);

            destinationView.TryAddClonedFamily(clonedFamily);
            return;
        }

        destinationProduct.TryAddClonedFamily(clonedFamily);
    }

    public void TransformClonedObject(
        IRepositoryReadAccess readAccess,
        ICloneMap cloneMap,
        ClonePair clonePair,
        TransformationMatrix transformBy)
    {
        Guard.ThrowIf.Argument.IsNull(transformBy);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(clonePair);
        Guard.ThrowIf.Argument.IsNull(cloneMap);

        var sourceFamily = (IReadOnlyPredefinedFamily)clonePair.SourceObject;
        var clonedFamily = (IPredefinedFamily)clonePair.ClonedObject;

        // The read-only view of the clone selects the setter, which then receives the source, the
        // clone and the clone map. If no setter supports the clone, the null-conditional call
        // makes this step a no-op.
        _transformationSettersFromMostToLeastSpecific
            .GetFirstSupportingOrNull(clonedFamily.AsReadOnly())
            ?.TransformClonedFamily(readAccess, sourceFamily, clonedFamily, transformBy, cloneMap);
    }

    public void ModifyClonedObject(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(clonedObject);

        var clonedFamily = (IPredefinedFamily)clonedObject;

        // Same first-match rule as the transformation: only the most specific supporting modifier
        // runs, and if none supports the clone nothing happens.
        _familyModifiersFromMostToLeastSpecific
            .GetFirstSupportingOrNull(clonedFamily.AsReadOnly())
            ?.ModifyClonedFamily(clonedFamily, destinationProduct);
    }
}

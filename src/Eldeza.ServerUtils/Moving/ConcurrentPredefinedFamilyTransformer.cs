/*
 * Routes reading and writing of a predefined family's transformation to pluggable accessors. The
 * getter and setter lists are injected and ordered from most to least specific once, at
 * construction. Each call then asks its list for the first entry that supports the given family.
 * Reads fall back to the identity matrix when no getter matches, and writes are skipped without
 * error when no setter matches. A new instance is made per request within the application scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.FamilyTransformationAccessors;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Moving;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilyTransformer : IConcurrentPredefinedFamilyTransformer
{
    private readonly ConstantList<IMovedFamilyTransformationSetter> _transformationSetters;
    private readonly ConstantList<IFamilyTransformationGetter> _transformationGetters;

    public ConcurrentPredefinedFamilyTransformer(
        IReadOnlyList<IMovedFamilyTransformationSetter> transformationSetters,
        IReadOnlyList<IFamilyTransformationGetter> transformationGetters)
    {
        Guard.ThrowIf.Argument.IsNull(transformationGetters, nameof(transformationGetters));
        Guard.ThrowIf.Argument.IsNull(transformationSetters, nameof(transformationSetters));

        // Ordering happens once here, so every later lookup meets the more specific accessors
        // before the general ones.
        _transformationSetters = transformationSetters
            .ToReadOnly()
            .SortFromMostToLeastSpecific();

        _transformationGetters = transformationGetters
            .ToReadOnly()
            .SortFromMostToLeastSpecific();
    }

    public TransformationMatrix GetTransformationMatrix(IReadOnlyPredefinedFamily family)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        var matchingAccessor = _transformationGetters.GetFirstSupportingOrNull(family);
        // Example: a family that no getter supports yields TransformationMatrix.Identity, so a
        // caller that multiplies it with its own matrix gets that matrix back unchanged.
        return matchingAccessor?.GetTransformationMatrix(family) ?? TransformationMatrix.Identity;
    }

    public void TransformBy(
        IPredefinedFamily family, MovedObjectAdditionalParameters additionalParameters, IRepositoryReadAccess readAccess,
        TransformationMatrix transformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(additionalParameters, nameof(additionalParameters));
        Guard.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        // Support is tested against the read-only view of the family, while the chosen setter
        // receives the writable family.
        var matchingTransformationSetter = _transformationSetters.GetFirstSupportingOrNull(family.AsReadOnly());
        matchingTransformationSetter?.TransformBy(family, additionalParameters, readAccess, transformationMatrix);
    }
}

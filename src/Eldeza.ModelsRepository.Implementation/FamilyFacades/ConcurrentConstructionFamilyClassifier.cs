/*
 * Decides whether a family facade id denotes a construction family. The schema maps the id to a
 * type, and the id qualifies when that type is assignable to IConstruction. The check holds no
 * state of its own beyond the schema reference.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentConstructionFamilyClassifier : IConcurrentConstructionFamilyClassifier
{
    private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;

    // ReSharper disable once SuggestBaseTypeForConstructorParam
    public ConcurrentConstructionFamilyClassifier(
        IConcurrentFamilyFacadeSchema familyFacadeSchema)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
        _familyFacadeSchema = familyFacadeSchema;
    }

    #region IConcurrentConstructionFamilyClassifier Members

    public bool IsConstructionFamily(FamilyFacadeId facadeId)
    {
        // A null id is rejected here, before the schema is queried.
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        // A type that implements IConstruction, directly or through a base type, gives true. Any
        // other type gives false.
        return _familyFacadeSchema.GetTypeByFamilyId(facadeId).IsAssignableTo(typeof(IConstruction));
    }

    #endregion
}

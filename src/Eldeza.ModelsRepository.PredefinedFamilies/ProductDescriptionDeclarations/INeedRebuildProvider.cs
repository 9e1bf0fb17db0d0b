/*
 * Decides whether a description member needs rebuilding, given a read-only set of family
 * identifiers paired with their types.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

public interface INeedRebuildProvider
{
    bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies);
}

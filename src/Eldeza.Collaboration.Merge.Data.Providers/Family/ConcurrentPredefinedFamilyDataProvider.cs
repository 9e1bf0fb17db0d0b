/*
 * Builds IPredefinedFamilyData from a predefined family's description, its owner data, its id and
 * its data type id. When the family has a template, the template's own data is added as well. The
 * RepositoryObjectId overload wraps the id in a FamilyId. The FamilyId overload loads the family
 * through GetPredefinedFamily and then calls the family overload, so every request reaches the
 * same assembly step.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilyDataProvider : IConcurrentPredefinedFamilyDataProvider
{
    private readonly IConcurrentPredefinedFamilyDescriptionDataProvider _predefinedFamilyDescriptionDataProvider;

    private readonly IConcurrentFamilyOwnerDataProvider _ownerDataProvider;

    public ConcurrentPredefinedFamilyDataProvider(
        IConcurrentPredefinedFamilyDescriptionDataProvider predefinedFamilyDescriptionDataProvider,
        IConcurrentFamilyOwnerDataProvider ownerDataProvider)
    {
        ThrowIf.Argument.IsNull(ownerDataProvider);
        ThrowIf.Argument.IsNull(predefinedFamilyDescriptionDataProvider);

        _predefinedFamilyDescriptionDataProvider = predefinedFamilyDescriptionDataProvider;
        _ownerDataProvider = ownerDataProvider;
    }

    public IPredefinedFamilyData GetData(IReadOnlyPredefinedFamily family, IRepositoryReadAccess readAccess)
    {
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(family);

        // Description and owner data are fetched before the template lookup; the owner data can be
        // null, as its nullable type allows.
        var descriptionData = _predefinedFamilyDescriptionDataProvider.GetData(family.PredefinedFamilyDescription);
        var ownerData = _ownerDataProvider.GetOwnerData(family, readAccess);
        

        // FamilyByTemplateIdProvider is used as a static lookup from family id to template id; a
        // family without an entry gets a null template.
        if (!FamilyByTemplateIdProvider.TryGetTemplateByFamilyId(family.Id, out var templateId))
        {
            return new PredefinedFamilyData(descriptionData, family.Id, family.GetDataTypeId(), ownerData, null);
        }

        // The template is built through this same class, so a template that itself has a template
        // is resolved in turn. This recursion continues until it reaches a family with no entry in
        // the lookup.
        var template = GetData(templateId, readAccess);
        
        return new PredefinedFamilyData(descriptionData, family.Id, family.GetDataTypeId(), ownerData, template);
    }

    public IPredefinedFamilyData GetData(RepositoryObjectId familyId, IRepositoryReadAccess readAccess)
    {
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(familyId);

        return GetData(new FamilyId(familyId), readAccess);
    }

    public IPredefinedFamilyData GetData(FamilyId familyId, IRepositoryReadAccess readAccess)
    {
        ThrowIf.Argument.IsNull(readAccess);

        var readOnlyFamily = readAccess.GetPredefinedFamily(familyId);

        return GetData(readOnlyFamily, readAccess);
    }
}

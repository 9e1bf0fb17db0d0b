/*
 * Seeds repository common data with two root IConfiguration objects whose target ids are fixed by
 * FamiliesByTemplateIdsProvider, one under the view template id and one under the leader template
 * id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed partial class FamiliesByTemplateLabelObjectsInitializer: IRepositoryCommonDataInitializer
{
    public void Initialize(IRepositoryConnectionDataAccess access)
    {
        Guard.ThrowIf.Argument.IsNull(access);
        
        access.NewRootObjectWithTargetId<IConfiguration>(FamiliesByTemplateIdsProvider.FamilyByViewTemplateId);
        access.NewRootObjectWithTargetId<IConfiguration>(FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId);
    }
}

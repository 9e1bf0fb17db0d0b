/*
 * Defines the 2D view layout template family, which declares no property descriptions of its own;
 * its constructor calls Initialize and it supplies its family name.
 */
#nullable disable
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("b6f7a5bb-145f-4ccd-87ae-f6552ec5ab6d")]
public sealed class DwgViewTemplateDefinition : FamilyDefinitionBase
{
    public DwgViewTemplateDefinition()
    {
        this.Initialize();
    }

    protected override string FamilyName { get; } = "2D view layout template";
}

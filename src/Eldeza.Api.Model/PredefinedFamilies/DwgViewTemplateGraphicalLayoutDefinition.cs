/*
 * Defines the graphical layout family of a 2D view layout template, holding only the layout kind;
 * the constructor calls Initialize once that description exists.
 */
#nullable disable
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("7bbae2c5-b48f-4978-b738-d83c2fcd40db")]
public sealed class DwgViewTemplateGraphicalLayoutDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The value type is the GraphicalLayoutKind nested in DwgViewTemplate, written fully
    /// qualified, and the property shares its simple name.
    /// </summary>
    public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind> GraphicalLayoutKind { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind>("GraphicalLayoutKind", "Graphical layout kind", "Graphical layout of 2D view layout template", "");

    public DwgViewTemplateGraphicalLayoutDefinition()
    {
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Graphical layout of 2D view layout template";
}

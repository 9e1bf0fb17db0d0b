/*
 * Defines the filter family of a 2D view layout template with three descriptions: an InstanceId
 * keyed GraphicalLayoutId, an int serial number keyed SerialNumberInViewTemplate, and a name.
 * Initialize runs in the constructor after these descriptions are created.
 */
#nullable disable
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("78f1b4d1-1b8a-4c6e-b613-60f23e97c495")]
public sealed class DwgViewTemplateGraphicalLayoutMatcherDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> GraphicalLayoutId { get; } = new ExchangePropertyDescription<InstanceId>("GraphicalLayoutId", "Graphical layout Id", "Filter of 2D view layout template", "");

    /// <summary>
    /// Pairs with the layout reference above, and both share the third argument Filter of 2D view
    /// layout template.
    /// </summary>
    public IExchangePropertyDescription<int> SerialNumberInViewTemplate { get; } = new ExchangePropertyDescription<int>("SerialNumberInViewTemplate", "Serial number", "Filter of 2D view layout template", "");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name", "");

    public DwgViewTemplateGraphicalLayoutMatcherDefinition()
    {
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Filter of 2D view layout template";
}

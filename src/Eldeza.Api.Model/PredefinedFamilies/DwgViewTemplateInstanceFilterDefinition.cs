/*
 * Defines the filter-by-instance family of a 2D view layout template with three descriptions: an
 * InstanceId keyed GraphicalLayoutMatcherId, an int serial number, and a name. Initialize runs
 * once these descriptions are built.
 */
#nullable disable
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("a4451444-9485-4848-9e37-8df4d4314a69")]
public sealed class DwgViewTemplateInstanceFilterDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> GraphicalLayoutMatcherId { get; } = new ExchangePropertyDescription<InstanceId>("GraphicalLayoutMatcherId", "Graphical layout matcher Id", "Filter by instance of 2D view layout template", "");

    /// <summary>
    /// The key SerialNumberInGraphicalLayoutMatcher ties the number to the matcher named by the
    /// reference key above; the label alone is just Serial number, the same as in sibling families.
    /// </summary>
    public IExchangePropertyDescription<int> SerialNumberInGraphicalLayoutMatcher { get; } = new ExchangePropertyDescription<int>("SerialNumberInGraphicalLayoutMatcher", "Serial number", "Filter by instance of 2D view layout template", "");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name", "");

    public DwgViewTemplateInstanceFilterDefinition()
    {
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Filter by instance of 2D view layout template";
}

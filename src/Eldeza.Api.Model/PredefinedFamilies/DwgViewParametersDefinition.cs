/*
 * Defines the DWG view parameters family with three descriptions that share the same third
 * argument: a scale stored as a double, a file name, and a document scale typed PositiveScalar.
 */
#nullable disable
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("352cfc87-edb9-4fa5-8f0f-fe60f02f5ce4")]
public sealed class DwgViewParametersDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<double> ViewScale { get; } = new ExchangePropertyDescription<double>("ViewScale", "Scale", "View parameters", "");

    public IExchangePropertyDescription<string> DwgFileName { get; } = new ExchangePropertyDescription<string>("DwgFileName", "Dwg file name", "View parameters", "");

    /// <summary>
    /// The key string is DocumentScale_V2, which differs from the C# property name DocumentScaleV2,
    /// unlike the other descriptions in this file.
    /// </summary>
    public IExchangePropertyDescription<PositiveScalar> DocumentScaleV2 { get; } = new ExchangePropertyDescription<PositiveScalar>("DocumentScale_V2", "Document scale", "View parameters", "");

    public DwgViewParametersDefinition()
    {
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Dwg view parameters";
}

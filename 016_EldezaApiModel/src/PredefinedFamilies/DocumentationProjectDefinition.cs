using Prisarix.Common.CodeConventions.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Model.PredefinedFamilies;

/// <summary>
/// Family definition for the documentation project header. All six values are free text, and every
/// one sits under the single category "Documentation project".
/// </summary>
[FamilyDefinitionId("1ed616c8-1d7b-4a3c-aa14-32857e7d2337")]
public sealed class DocumentationProjectDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<string> Code { get; } =
        new ExchangePropertyDescription<string>(name: "Code", caption: "Code", categoryCaption: "Documentation project", unit: "");

    /// <summary>
    /// "(complex)" and "(structure)" in the captions qualify the kind of name expected. These
    /// captions are display text only; the property names are what identify the values.
    /// </summary>
    public IExchangePropertyDescription<string> EnterpriseName { get; } =
        new ExchangePropertyDescription<string>(name: "EnterpriseName", caption: "Enterprise (complex) name", categoryCaption: "Documentation project", unit: "");

    public IExchangePropertyDescription<string> BuildingName { get; } =
        new ExchangePropertyDescription<string>(name: "BuildingName", caption: "Building (structure) name", categoryCaption: "Documentation project", unit: "");

    public IExchangePropertyDescription<string> Stage { get; } =
        new ExchangePropertyDescription<string>(name: "Stage", caption: "Stage", categoryCaption: "Documentation project", unit: "");

    public IExchangePropertyDescription<string> DeveloperOrganization { get; } =
        new ExchangePropertyDescription<string>(name: "DeveloperOrganization", caption: "Developer organization", categoryCaption: "Documentation project", unit: "");

    public IExchangePropertyDescription<string> Customer { get; } =
        new ExchangePropertyDescription<string>(name: "Customer", caption: "Customer", categoryCaption: "Documentation project", unit: "");

    public DocumentationProjectDefinition() => Initialize();

    protected override string FamilyName => "Documentation project";
}

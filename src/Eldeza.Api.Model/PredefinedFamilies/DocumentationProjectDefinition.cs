/*
 * Defines the documentation project family as six text descriptions: code, enterprise name,
 * building name, stage, developer organization and customer. All share the group Documentation
 * project and are assigned before the constructor calls Initialize.
 */
using Prisarix.Common.CodeConventions.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("1ed616c8-1d7b-4a3c-aa14-32857e7d2337")]
public sealed class DocumentationProjectDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Every key in this class is a string literal equal to its property name, so renaming a
    /// property leaves the key unchanged.
    /// </summary>
    public IExchangePropertyDescription<string> Code { get; } =
        new ExchangePropertyDescription<string>("Code", "Code", "Documentation project", "");

    /// <summary>
    /// The label reads Enterprise (complex) name, while the key stays EnterpriseName.
    /// </summary>
    public IExchangePropertyDescription<string> EnterpriseName { get; } =
        new ExchangePropertyDescription<string>("EnterpriseName", "Enterprise (complex) name", "Documentation project", "");

    public IExchangePropertyDescription<string> BuildingName { get; } =
        new ExchangePropertyDescription<string>("BuildingName", "Building (structure) name", "Documentation project", "");

    /// <summary>
    /// Stage is typed as string, so any stage text is accepted without an enumeration.
    /// </summary>
    public IExchangePropertyDescription<string> Stage { get; } =
        new ExchangePropertyDescription<string>("Stage", "Stage", "Documentation project", "");

    public IExchangePropertyDescription<string> DeveloperOrganization { get; } =
        new ExchangePropertyDescription<string>("DeveloperOrganization", "Developer organization", "Documentation project", "");

    public IExchangePropertyDescription<string> Customer { get; } =
        new ExchangePropertyDescription<string>("Customer", "Customer", "Documentation project", "");

    public DocumentationProjectDefinition() => Initialize();

    protected override string FamilyName => "Documentation project";
}

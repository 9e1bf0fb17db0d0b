/*
 * Defines the documentation set family with mark, designation and sheet count descriptions, all
 * grouped as Main set.
 */
using Prisarix.Common.CodeConventions.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("b638b65f-183d-480f-a7ce-13a107cce2cd")]
public sealed class DocumentationSetDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<string> Mark { get; } =
        new ExchangePropertyDescription<string>("Mark", "Mark", "Main set", "");

    public IExchangePropertyDescription<string> Designation { get; } =
        new ExchangePropertyDescription<string>("Designation", "Designation", "Main set", "");

    /// <summary>
    /// The key SheetCount also appears in the counters family, where its group is Main set counters
    /// instead of Main set.
    /// </summary>
    public IExchangePropertyDescription<int> SheetCount { get; } =
        new ExchangePropertyDescription<int>("SheetCount", "Number of main set sheets (documents)", "Main set", "");

    public DocumentationSetDefinition() => Initialize();

    /// <summary>
    /// The family caption Documentation set differs from the group text Main set used by its
    /// descriptions.
    /// </summary>
    protected override string FamilyName => "Documentation set";
}

/*
 * Defines the main set counters family with two descriptions: an int sheet count and a read-only
 * map of auto numbers. Both are grouped as Main set counters and assigned before Initialize runs.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("04ef2f3a-ed10-4366-854b-9a45b01e6115")]
public sealed class DocumentationSetCountersDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<int> SheetCount { get; } =
        new ExchangePropertyDescription<int>("SheetCount", "Number of main set sheets (documents)", "Main set counters", "");

    /// <summary>
    /// Auto numbers map each InstanceId to its string number. The read-only dictionary interface
    /// exposes no add or remove methods to holders of the description.
    /// </summary>
    public IExchangePropertyDescription<IReadOnlyDictionary<InstanceId, string>> AutoNumbers { get; } =
        new ExchangePropertyDescription<IReadOnlyDictionary<InstanceId, string>>("AutoNumbers", "Main set sheet auto numbers", "Main set counters", "");

    public DocumentationSetCountersDefinition() => Initialize();

    protected override string FamilyName => "Main set counters";
}

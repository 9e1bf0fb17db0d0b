/*
 * Defines a one-description family holding an int position in the documentation set.
 */
using Prisarix.Common.CodeConventions.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("5335a506-81da-4baa-bb7d-8735a9fe11f2")]
public sealed class DocumentationSetViewPositionDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The label, group and family caption all use the same text, Position in documentation set.
    /// </summary>
    public IExchangePropertyDescription<int> Position { get; } =
        new ExchangePropertyDescription<int>("Position", "Position in documentation set", "Position in documentation set", "");

    public DocumentationSetViewPositionDefinition() => Initialize();

    protected override string FamilyName => "Position in documentation set";
}

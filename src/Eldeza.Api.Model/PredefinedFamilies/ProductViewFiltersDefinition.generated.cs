/*
 * Describes classification filters as two list-valued descriptions under "View parameters": a
 * read-only list of Classification and a read-only list of Discipline, both from
 * ObjectsClassification.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("aae4389e-5eb4-491c-8566-f4924bdb33a0")]
    public sealed class ProductViewFiltersDefinition: FamilyDefinitionBase {
        /// <summary>
        /// The value type is IReadOnlyList&lt;T&gt;, so each description holds a whole list rather
        /// than a single item.
        /// </summary>
        public IExchangePropertyDescription<System.Collections.Generic.IReadOnlyList<Eldeza.ObjectsClassification.Classification>> ExcludedClassifications { get; } = new ExchangePropertyDescription<System.Collections.Generic.IReadOnlyList<Eldeza.ObjectsClassification.Classification>>("ExcludedClassifications", "Included classifications", @"View parameters", @"");
        public IExchangePropertyDescription<System.Collections.Generic.IReadOnlyList<Eldeza.ObjectsClassification.Discipline>> ExcludedDisciplines { get; } = new ExchangePropertyDescription<System.Collections.Generic.IReadOnlyList<Eldeza.ObjectsClassification.Discipline>>("ExcludedDisciplines", "Included disciplines", @"View parameters", @"");
        public ProductViewFiltersDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Classification filters"; } }
    }
}

/*
 * Describes a table family that refers to a source view by RepositoryObjectId and carries a
 * TransformationMatrix placement and a name.
 */
using Prisarix.Common.ValueObjects.Common;

using RepositoryObjectId = Eldeza.ModelsRepository.DataProvider.RepositoryObjectId;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("b09c5b55-e4be-46c4-aa06-158c8ddd2535")
    ]
    public sealed class TableReferenceDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Table";

        /// <summary>
        /// RepositoryObjectId resolves to the DataProvider type through the alias at the top of the
        /// file, and nothing here checks that the referenced view exists.
        /// </summary>
        public IExchangePropertyDescription<RepositoryObjectId> SourceViewObjectId { get; } =
            new ExchangePropertyDescription<RepositoryObjectId>(
                "SourceViewObjectId",
                "Source view ID",
                "Table",
                ""
            );

        /// <summary>
        /// Placement of the table, grouped under "Graphic element".
        /// </summary>
        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
            new ExchangePropertyDescription<TransformationMatrix>(
                "Transformation",
                "Coordinates and orientation",
                "Graphic element",
                ""
            );

        public IExchangePropertyDescription<string> Name { get; } =
            new ExchangePropertyDescription<string>(
                "Name",
                "Name",
                "Name",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public TableReferenceDefinition()
        {
            // Runs after all three initializers have assigned their descriptions.
            Initialize();
        }
    }
}

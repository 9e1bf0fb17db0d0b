/*
 * Describes the specification entry order family with one description whose value maps InstanceId
 * keys to int positions.
 */
using System.Collections.Generic;


using InstanceId = Eldeza.ModelsRepository.DataProvider.InstanceId;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("8d153ba6-da77-453e-9c3b-ad8d1dc2a3ec")
    ]
    public sealed class SpecificationOrderDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Specification entry order";

        /// <summary>
        /// As a dictionary, each InstanceId appears at most once, but nothing here stops two
        /// instances from sharing the same int.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyDictionary<InstanceId, int>> Order { get; } =
            new ExchangePropertyDescription<IReadOnlyDictionary<InstanceId, int>>(
                "Order",
                "Specification entry order",
                "View parameters",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SpecificationOrderDefinition()
        {
            // Runs after the single initializer has run.
            Initialize();
        }
    }
}

using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Факт удаления привязок к конструкциям у вложенных экземплярных моделей.
    /// </summary>
    public sealed class NestedConstructionBindingRemovals
    {
        /// <summary>
        /// Инициализирует факт удаления привязок к конструкциям у вложенных экземплярных моделей.
        /// </summary>
        /// <param name="sourceNestedInstanceIds"> Исходные вложенные экземплярные модели. </param>
        public NestedConstructionBindingRemovals(ConstantList<ProductInstanceId> sourceNestedInstanceIds)
        {
            // Only the list struct itself is checked: an empty list is accepted, and individual
            // identifiers inside it are not validated.
            Guard.ThrowIf.Argument.IsStructNotInitialized(sourceNestedInstanceIds.IsValid, nameof(sourceNestedInstanceIds));
            SourceNestedInstanceIds = sourceNestedInstanceIds;
        }

        /// <summary>
        /// Исходные вложенные экземплярные модели.
        /// </summary>
        public ConstantList<ProductInstanceId> SourceNestedInstanceIds { get; }
    }
}

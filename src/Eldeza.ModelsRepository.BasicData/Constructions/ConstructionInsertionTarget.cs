using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Факт назначения конструкции для вставляемой экземплярной модели.
    /// </summary>
    public sealed class ConstructionInsertionTarget
    {
        /// <summary>
        /// Инициализирует факт назначения конструкции для вставляемой экземплярной модели.
        /// </summary>
        /// <param name="constructionId"> Целевая конструкция. </param>
        public ConstructionInsertionTarget(ProductInstanceId constructionId)
        {
            // A default-initialized identifier is rejected here, so every instance of this fact
            // names a real target construction.
            Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid, nameof(constructionId));
            ConstructionId = constructionId;
        }

        /// <summary>
        /// Целевая конструкция.
        /// </summary>
        public ProductInstanceId ConstructionId { get; }
    }
}

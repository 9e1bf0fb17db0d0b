using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Назначение конструкции для вложенной экземплярной модели.
    /// </summary>
    public sealed class NestedConstructionBindingTarget
    {
        /// <summary>
        /// Инициализирует назначение конструкции для вложенной экземплярной модели.
        /// </summary>
        /// <param name="sourceNestedInstanceId"> Исходная вложенная экземплярная модель. </param>
        /// <param name="constructionId"> Целевая конструкция. </param>
        public NestedConstructionBindingTarget(ProductInstanceId sourceNestedInstanceId, ProductInstanceId constructionId)
        {
            // Both identifiers must be initialized; the source nested model and the target
            // construction are checked separately so the exception names the offending argument.
            Guard.ThrowIf.Argument.IsStructNotInitialized(sourceNestedInstanceId.IsValid, nameof(sourceNestedInstanceId));
            Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid, nameof(constructionId));
            SourceNestedInstanceId = sourceNestedInstanceId;
            ConstructionId = constructionId;
        }

        /// <summary>
        /// Исходная вложенная экземплярная модель.
        /// </summary>
        public ProductInstanceId SourceNestedInstanceId { get; }

        /// <summary>
        /// Целевая конструкция.
        /// </summary>
        public ProductInstanceId ConstructionId { get; }
    }
}

using Eldeza.ExpressionEditor.Visualization.Substring;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Text;

namespace Eldeza.ExpressionEditor.Visualization
{
    /// <summary>
    /// Ссылка на выражение с условиями выбора по свойствам
    /// </summary>
    public sealed class PropertyFilterExpressionReferenceBuilder<TId> : IExpressionBuilder
    {
        private readonly StringBuilder _stringBuilder = new();
        private ConstantList<TId>.Builder _conditionIdsBuilder = ConstantList.CreateBuilder<TId>(0);

        /// <summary>
        /// Конструктор
        /// </summary>
        public PropertyFilterExpressionReferenceBuilder(bool isBuildingForEvaluation = false)
        {
            IsBuildingForEvaluation = isBuildingForEvaluation;
        }

        /// <summary>
        /// Добавить или получить индекс элемента в коллекции по его идентификатору
        /// </summary>
        public int AddOrFindConditionId(TId id)
        {
            // Each id is stored only once, and the index returned for it stays stable. For
            // example, adding A, B, then A again gives 0, 1, 0.
            var index = _conditionIdsBuilder.IndexOf(id);
            if (index >= 0)
            {
                return index;
            }

            _conditionIdsBuilder.Add(id);
            // The new id was appended at the end, so its index is Count - 1.
            return _conditionIdsBuilder.Count - 1;
        }

        /// <summary>
        /// Строится ли выражение для вычисления
        /// </summary>
        public bool IsBuildingForEvaluation { get; }

        /// <summary>
        /// Добавить подстроку
        /// </summary>
        public void Append(string substring)
        {
            Guard.ThrowIf.Argument.IsNull(substring);

            _stringBuilder.Append(substring);
        }

        /// <summary>
        /// Построить выражение
        /// </summary>
        public PropertyFilterExpressionWithDependencies<TId> Build()
        {
            // The builder is moved into the resulting list here, so Build is meant to be called
            // only once per instance.
            return new PropertyFilterExpressionWithDependencies<TId>(_stringBuilder.ToString(), _conditionIdsBuilder.MoveToConstant());
        }
    }
}

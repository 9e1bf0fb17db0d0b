using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования пути к файлу в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForFilePath : ICustomFunction<FilePath, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringDescription;

        /// <summary>
        /// Возвращает строковое представление пути к файлу.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="path">Путь к файлу.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, FilePath path)
        {
            // A null path is rejected up front, so FullPath is never read from null.
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            // FullPath is returned unchanged, with no check that the file exists.
            return path.FullPath;
        }
    }
}

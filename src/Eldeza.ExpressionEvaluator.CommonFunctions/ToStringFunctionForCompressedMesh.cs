using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.MeshCompression;

using Prisarix.Common.Guards;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования сжатой сетки в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForCompressedMesh : ICustomFunction<CompressedMesh, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringDescription;

        /// <summary>
        /// Возвращает строковое представление сжатой сетки.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="mesh">Сжатая сетка.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            CompressedMesh mesh)
        {
            // This guards only the outer object. A null inner Mesh would still fail when its Faces
            // are read.
            Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));

            // Faces holds three entries per triangle, so dividing by 3 gives the number of
            // triangles. For example, 36 face entries and 8 vertices report 12 triangles and 8
            // vertices.
            return Mesh.Resources.Strings.MeshValue(mesh.Mesh.Faces.Count / 3, mesh.Mesh.Vertices.Count);
        }
    }
}

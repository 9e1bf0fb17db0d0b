using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Trace.Merge
{
    /// <summary>
    /// Условие слияния двух трасс: слияние возможно, только если его выполняют все условия.
    /// </summary>
    public interface IConcurrentTraceMergePrecondition
    {
        /// <summary>
        /// Проверить, можно ли слить трассы.
        /// </summary>
        /// <param name="traceToStretch">Трасса, которая удлиняется.</param>
        /// <param name="traceToRemove">Трасса, которая удаляется.</param>
        bool Check(IReadOnlyProductInstance traceToStretch, IReadOnlyProductInstance traceToRemove);
    }
}

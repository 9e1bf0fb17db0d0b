using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Разрешает источники клонирования.
    /// </summary>
    public interface ICloneSourcesResolver
    {
        /// <summary>
        /// Разрешает источники клонирования для целевой экземплярной модели и вида.
        /// </summary>
        /// <param name="destinationProductId"> Идентификатор экземплярной модели, в которую выполняется клонирование. </param>
        /// <param name="destinationViewId"> Идентификатор вида, который будет считаться активным в процессе операции клонирования. </param>
        /// <param name="sources"> Список источников клонирования. </param>
        Fallible<ConstantList<CloneSourceInfo>> Resolve(ModelId destinationProductId, ViewId destinationViewId, ConstantList<CloneSourceInfo> sources);
    }
}

using System.Diagnostics.CodeAnalysis;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.MeshDetailLevelsStoring
{
    /// <summary>
    /// Stores simplified meshes per instance.
    /// </summary>
    public interface IConcurrentInstanceDetailLevelsStorage
    {
        /// <summary>
        /// Пытается получить ранее созданные или создать новые
        /// упрощенные меши текущего объекта.
        /// </summary>
        /// <param name="entityId">Идентификатор объекта, к которому относится
        /// <paramref name="mesh"/>.
        /// </param>
        /// <param name="mesh">Геометрия объекта в простом представлении.</param>
        /// <param name="meshCuttingParameters">Параметры, определяющие цель, для которой
        /// будет использовано упрощенное представление.</param>
        /// <param name="setOfCutDetailLevels">Содержит выходной объект. Будет содержать <see langword="null"/>
        /// если не удалось создать упрощенные представления.</param>
        /// <returns><see langword="true"/>, если операция завершилась успешно, иначе - <see langword="false"/>.</returns>
        bool TryGetDetailLevelsWithNewParameters(
            InstanceId entityId,
            Eldeza.Mesh.Mesh mesh,
            MeshCuttingParameters meshCuttingParameters,
            [MaybeNullWhen(false)] out SetOfCutDetailLevels setOfCutDetailLevels);
    }
}

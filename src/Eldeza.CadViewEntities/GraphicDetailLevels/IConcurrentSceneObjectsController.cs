using System;
using System.Threading;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
    /// <summary>
    /// Контроллер ограничивающих параметров графических объектов в различных сценах. Позволяет получить объекты
    /// попадающие во фруструм видимости.
    /// Работа с указанным типом также требует для заполнения списка объектов и их параметров в ограничивающих объектах.
    /// </summary>
    public interface IConcurrentSceneObjectsController
    {
        /// <summary>
        /// Событие выклинивающееся при изменении списка объектов. Сигнализирует о том, что объект был добавлен
        /// и может быть спроецирован в сцену или сцена больше не содержит объект.
        /// </summary>
        public event EventHandler ObjectsChanged;

        /// <summary>
        /// Ревизия 
        /// </summary>
        public long ObjectsRevision { get; }

        /// <summary>
        /// Позволяет добавить или обновить информацию об объекте с данным идентификатором
        /// </summary>
        public void AddOrUpdateObject(InstanceId id, BoundingBox3D boundingBox);

        /// <summary>
        /// позволяет удалить информацию об объекте с данным идентификатором
        /// </summary>
        public void RemoveObject(InstanceId id);

        /// <summary>
        /// Проверяет, находятся ли объекты в нужном регионе видимости сцены
        /// </summary>
        /// <param name="worldToEyeTransformation">Матрица преобразования видимости сцены</param>
        /// <param name="lowerLeftDcCorner">Позиция нижнего левого угла видимости</param>
        /// <param name="upperRightDcCorner">Позиция верхнего правого угла видимости</param>
        public IFrustumCullingResult FindObjectsInView(
            in TransformationMatrixStruct worldToEyeTransformation,
            Position2D lowerLeftDcCorner,
            Position2D upperRightDcCorner,
            CancellationToken cancellationToken);
    }
}

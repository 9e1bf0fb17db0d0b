using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.SceneUpdating
{
    /// <summary>
    /// Концепция заключается в том, что в три шага обновление происходит:
    ///  1-полное обновление объекта с загрузкой данных и обновлением
    ///  2-перерисовка
    ///  3-удаление в конце
    /// Если по информации будет принято решение о необходимости обновления, то выполняется обновление, удаление
    /// или другой процесс. В противном случае построение сцены не обновляется до того момента, пока не станет видимым
    /// объект сцены
    ///
    /// Важное замечание, что идентификаторы исключаются из общего списка, а вставки идентификаторов
    /// из того же списка не учитывается, если в других списках он уже присутствует (пример: обновление
    /// данных в свойствах, создание и регенерация). В противном случае приоритет задач будет выставлен неверно
    /// </summary>
    public interface
        IConcurrentSceneUpdateController
    {
        /// <summary>
        /// Full update: reload data, then redraw.
        /// </summary>
        void ScheduleUpdateDataAndRedrawInstances(
            IEnumerable<InstanceId> instanceIds);

        /// <summary>
        /// ReadOnlyList overload of the same operation.
        /// </summary>
        void ScheduleUpdateDataAndRedrawInstances(
            ReadOnlyList<InstanceId> instanceIds);

        void ScheduleUpdateDataAndRedrawInstance(InstanceId instanceId);

        /// <summary>
        /// Redraw only, without reloading data, for changes that affect only drawing.
        /// </summary>
        void ScheduleRedrawInstances(IEnumerable<InstanceId> instanceIds);

        /// <summary>
        /// Removal runs last, after the update and redraw steps.
        /// </summary>
        void ScheduleRemoveInstances(ConstantList<InstanceId> instanceIds);
    }
}

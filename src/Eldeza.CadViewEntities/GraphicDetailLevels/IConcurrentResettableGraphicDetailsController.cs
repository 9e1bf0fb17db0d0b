using Eldeza.CadViewEntities.MeshDetailLevelsStoring;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
    /// <summary>
    /// Контроллер детализации примитивов графики. Детализация позволяет отображать элементы, имущие сложную графику,
    /// более простыми примитивами. Например все объекты с <see cref="Eldeza.ParametricModeling.DataDefinition.Geometry.Mesh"/> геометрией
    /// могут быть представлены в визуальных видах укороченными версиями меша, без ухудшения визуального качества.
    /// </summary>
    /// <remarks>
    /// <see cref="IConcurrentResettableGraphicDetailsController"/> обобщает доступ к детализациям во всех представлениях
    /// в которых может быть отображен продукт. Изменения состояния детализации невидны в представлениях до тех пор,
    /// пока не произойдет перегенерация геометрии видов (<see cref="IConcurrentResettableGraphicDetailsController.Reset"/>).
    /// Данный интерфейс может использоваться для ассоциативных объектов,
    /// моделирование которых выполняется вне контекста CadPlatform.
    /// </remarks>
    public interface IConcurrentResettableGraphicDetailsController :
        IConcurrentGraphicDetailsController
    {
        /// <summary>
        /// Инициирует перегенерацию детализации передставлений, подчиненных данному контроллеру.
        /// </summary>
        void Reset();

        /// <summary>
        /// Stops this controller from driving the detail levels of its representations; the shown
        /// contract does not say whether a later Reset revives it.
        /// </summary>
        void Deactivate();
    }
}

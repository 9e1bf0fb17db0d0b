using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Обертка над GraphicController.
/// </summary>
public readonly ref struct EntityController
{
    /// <summary>
    /// Only the references are copied; being a ref struct, this wrapper can live only on the stack
    /// and cannot be stored in a field or captured.
    /// </summary>
    public EntityController(Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController)
    {
        OpenCadObjectService = graphicController.OpenCadObjectService;
        PartsManipulator = graphicController.PartsManipulator;
        DatabaseProvider = graphicController.DatabaseProvider;
        DatabaseOpener = graphicController.DatabaseOpener;
        FlattenService = graphicController.FlattenService;
    }

    /// <summary>
    /// Конвертер ссылок в значения
    /// </summary>
    public OpenCadObjectService OpenCadObjectService { get; }

    /// <summary>
    /// Параметрические Объекты для бима
    /// </summary>
    public Mc3DPartsManipulator PartsManipulator { get; }

    /// <summary>
    /// Работа с текущей Базой Autocad, может вернуть ее клон
    /// </summary>
    public CadDatabaseProvider DatabaseProvider { get; }

    /// <summary>
    /// Управление базами
    /// </summary>
    public DocManager DatabaseOpener { get; }

    /// <summary>
    /// Расчленитель в Mc
    /// </summary>
    public McFlattenService FlattenService { get; }
}

using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Core.Wpf;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

/// <summary>
/// Представляет базовый класс загрузчика графики.
/// </summary>
public abstract class GraphicImporterBase : IGraphicImporter
{
    /// <summary>
    /// Used only to ask whether to merge meshes.
    /// </summary>
    private readonly IModalWindowService _modalWindowService;

    /// <summary>
    /// Создает объект типа <see cref="GraphicImporterBase"/>.
    /// </summary>
    /// <param name="modalWindowService">Сервис для отображения модальных окон.</param>
    protected GraphicImporterBase(IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        _modalWindowService = modalWindowService;
    }

    /// <inheritdoc />
    public abstract IReadOnlyList<string> SupportedExtensions { get; }

    /// <inheritdoc />
    public abstract string FilterMessage { get; }

    /// <summary>
    /// Нужно ли выполнять преобразование трансляции полигонов загруженной графики соответственно настройкам Product.
    /// </summary>
    protected abstract bool IsTranslationNeeded { get; }

    /// <inheritdoc />
    public async CadTask<GraphicImportResult> ImportTransformedGraphic(CadCommandEnvironmentProvider provider, string fileName)
    {
        Guard.ThrowIf.Argument.IsNull(fileName);
        Guard.ThrowIf.Argument.IsNull(provider);

        var result = await ImportGraphic(provider, fileName);

        bool mergeMeshes = false;
        // The merge question is asked only when there is more than one entity; a single mesh or an
        // empty view is never merged.
        if (result.GraphicView.Entities.Count > 1)
        {
            mergeMeshes =
                _modalWindowService.ShowMessageBox(
                    Strings.MergeMeshes,
                    Strings.ImportGraphic,
                    System.Windows.MessageBoxButton.YesNo,
                    // Если Синие панели с Обьектом включены
                    // логи показываются в первом окне (даже за синей плашкой), после закрытия которого
                    // показывается вопрос с сонькой(текущая стадия)
                    // Но если ShowObjectStatus выключен, то это окно находится в самом верху
                    // и никаких проблем не возникает.
                    owner: null) == System.Windows.MessageBoxResult.Yes;
        }

        // Runs for every import; vertices are always shared, and translation depends on the
        // subclass.
        var transformedGraphicView = ImportedGraphicViewTransformer
            .TransformAndShareVertices(result.GraphicView, mergeMeshes, IsTranslationNeeded);
        // Only GraphicView is replaced; the other import results, including parametric models, are
        // copied unchanged.
        return result with { GraphicView = transformedGraphicView};
    }

    /// <summary>
    /// Загружает графику.
    /// </summary>
    /// <param name="provider">Провайдер среды выполнения команд AutoCAD.</param>
    /// <param name="fileName">Файл от куда загружается графика.</param>
    /// <returns>Результат импорта графики.</returns>
    protected abstract CadTask<GraphicImportResult> ImportGraphic(CadCommandEnvironmentProvider provider, string fileName);
}

using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

/// <summary>
/// Контекст построения семейств экземпляра объекта.
/// </summary>
internal sealed class InstanceFamilyBuildingContext
{
    /// <summary>
    /// Инициализирует экземпляр класса.
    /// </summary>
    /// <param name="readAccess">Доступ к данным репозитория.</param>
    /// <param name="composition">Состав экземпляра,
    /// для которого выполняется построение семейств.</param>
    /// <param name="instanceBuilder">Построитель объекта передачи данных
    /// экземпляра объекта.</param>
    /// <param name="projectBuilder">Построитель объекта передачи данных проекта IFC.</param>
    public InstanceFamilyBuildingContext(
        IRepositoryReadAccess readAccess,
        IReadOnlyProductInstanceComposition composition,
        ObjectInstanceDataTransferObjectBuilder instanceBuilder,
        IfcProjectDataTransferObjectBuilder projectBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(composition);
        Guard.ThrowIf.Argument.IsNull(instanceBuilder);
        Guard.ThrowIf.Argument.IsNull(projectBuilder);

        ReadAccess = readAccess;
        Composition = composition;
        InstanceBuilder = instanceBuilder;
        ProjectBuilder = projectBuilder;
    }

    /// <summary>
    /// Возвращает доступ к данным репозитория.
    /// </summary>
    public IRepositoryReadAccess ReadAccess { get; }

    /// <summary>
    /// Возвращает состав экземпляра, для которого выполняется построение семейств.
    /// </summary>
    public IReadOnlyProductInstanceComposition Composition { get; }

    /// <summary>
    /// Возвращает построитель объекта передачи данных экземпляра объекта.
    /// </summary>
    public ObjectInstanceDataTransferObjectBuilder InstanceBuilder { get; }

    /// <summary>
    /// Возвращает построитель объекта передачи данных проекта IFC.
    /// </summary>
    public IfcProjectDataTransferObjectBuilder ProjectBuilder { get; }
}

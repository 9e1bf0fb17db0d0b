namespace Eldeza.Import.Commands;

using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;



public sealed class UpdateProductsFromIfcModelCommand : 
    IFallibleRepositoryCommand<EmptyOutput>
{
    /// <summary>
    /// Only the model info is checked for null; the project identifier is a value and the root
    /// source may be None, in which case no construction root is created.
    /// </summary>
    public UpdateProductsFromIfcModelCommand (
        ImportedIfcProjectId importedIfcProjectId,
        ImportIfcModelInfo importIfcModelInfo,
        Optional<IfcModelConstructionRootSource> ifcModelConstructionRootSource)
    {
        #region Предусловия

        Guard.ThrowIf.Argument.IsNull(importIfcModelInfo, nameof(importIfcModelInfo));

        #endregion
        // The command is fallible, so a failure is reported through the repository command result
        // rather than thrown from here.
        ImportedIfcProjectId = importedIfcProjectId;
        ImportIfcModelInfo = importIfcModelInfo;
        IfcModelConstructionRootSource = ifcModelConstructionRootSource;
    }


    public string Name => Strings.UpdateProductInstancesFromIfcCommand;


    /// <summary>
    /// Идентификатор обновляемого проекта.
    /// </summary>
    public ImportedIfcProjectId ImportedIfcProjectId { get; }
    
    
    /// <summary>
    /// Информация об импортируемой модели.
    /// </summary>
    public ImportIfcModelInfo ImportIfcModelInfo { get; }


    /// <summary>
    /// Создание корня конструктивной структуры.
    /// </summary>
    /// <remarks>
    /// Если поле равно <see cref="Optional{IfcModelConstructionRootSource}.None"/>, то создание корня не производится.
    /// </remarks>
    public Optional<IfcModelConstructionRootSource> IfcModelConstructionRootSource { get; }
}

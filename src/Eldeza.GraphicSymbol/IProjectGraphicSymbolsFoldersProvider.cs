using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Интерфейс провайдера папок графических символов в проекте   
/// </summary>   
/// <remarks>   
/// SRS: GraphicSymbols: DataModel: GlobalFileCache: 01   
/// </remarks>   
public interface IProjectGraphicSymbolsFoldersProvider
{
    /// <summary>   
    /// Предоставить путь к папке   
    /// </summary>   
    /// <param name="projectLocation">Расположение проекта</param>   
    /// <returns>Путь к папке</returns>   
    string Provide(IProjectLocation projectLocation);
}

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Описание содержимого семейства
/// </summary>
public interface IFamilyGuiDescriptor
{
    /// <summary>
    ///     Имя описываемого семейства
    /// </summary>
    string Name { get; }
}

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные семейства, участвующие в расчете отрисовки.
/// </summary>
public interface IDrawableFamilyData : IDrawableObjectData
{
}

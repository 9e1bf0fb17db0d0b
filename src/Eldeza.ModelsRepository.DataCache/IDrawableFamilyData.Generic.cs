namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные семейства, участвующие в расчете отрисовки, по типу семейства.
/// </summary>
/// <typeparam name="TFamily">Тип семейства</typeparam>
public interface IDrawableFamilyData<out TFamily> : IDrawableFamilyData
    where TFamily : class
{
}

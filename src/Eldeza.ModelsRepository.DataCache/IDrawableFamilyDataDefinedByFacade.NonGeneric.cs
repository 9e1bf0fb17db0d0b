namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные семейства, графического объекта, описанного интерфейсом фасада, без типа фасада.
/// </summary>
public interface IDrawableFamilyDataDefinedByFacade : IDrawableFamilyData
{
}

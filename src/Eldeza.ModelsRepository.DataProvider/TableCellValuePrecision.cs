namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Число знаков после запятой в значении ячейки таблицы.
/// </summary>
public enum TableCellValuePrecision
{
    Default,
    ZeroPlaces,
    OnePlace,
    TwoPlaces,
    ThreePlaces,
    FourPlaces,
    FivePlaces,
    SixPlaces,
    SevenPlaces,
    EightPlaces,
    NinePlaces
}

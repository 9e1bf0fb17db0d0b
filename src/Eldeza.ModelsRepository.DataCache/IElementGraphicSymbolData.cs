using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary> Данные условного графического изображения элемента. </summary>
public interface IElementGraphicSymbolData
    : IGraphicSymbolData, IDrawableFamilyData<IElementGraphicSymbol>
{
    /// <summary> Путь к условному графическому изображению. </summary>
    string GraphicSymbolPath { get; }

    /// <summary> Подгонять ли размер изображения. </summary>
    bool ResizeToFit { get; }

    /// <summary> Режим изменения размера изображения. </summary>
    GraphicSymbolResizeMode ResizeMode { get; }
}

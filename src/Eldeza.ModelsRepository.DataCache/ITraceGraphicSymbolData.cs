using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Common.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary> Класс, предоставляющий данные для установки условного графического изображения трассировки. </summary>
public interface ITraceGraphicSymbolData
    : IGraphicSymbolData, IDrawableFamilyData<ITraceGraphicSymbol>
{
    /// <summary> Линейный объект трассировки. </summary>
    LineType LineType { get; }

    /// <summary> Точки смещения, необходимые для правильного отображения, заменены самой осью трассировки </summary>
    IReadOnlyList<Position3D> OffsetPoints { get; }
}

using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Интерфейс конкурентного релокатора концевой точки подключения трубы ретранслятора.
/// </summary>
public interface IConcurrentRepeaterEndpointRelocator
{
    /// <summary>
    /// Перебазировать концевую точку подключения вдоль осевой линии ретранслятора к его ближайшей границе.
    /// </summary>
    /// <param name="repeaterEndpoint"> Концевая точка подключения трубы, которая для себя подключена к ретранслятору. </param>
    /// <param name="repeaterInstance"> Ретранслятор. </param>
    /// <param name="repeaterGeometry"> Геометрия ретранслятора. </param>
    /// <param name="preservedDistanceToBoundary"> Сохраняемое расстояние до ретранслятора. Если указать <see cref="Distance.Zero"/>, то концевая точка подключения трубы будет находиться прямо на поверхности ретранслятора. </param>
    ConnectionPointParameters RelocateAlongAxisToNearestBoundary(in ConnectionPointParameters repeaterEndpoint, IReadOnlyProductInstance repeaterInstance, TraceGeometry repeaterGeometry, Distance preservedDistanceToBoundary);
}

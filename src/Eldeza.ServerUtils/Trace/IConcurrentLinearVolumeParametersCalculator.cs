using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Конкурентный вычислитель параметров линейного объёмного представления.
/// </summary>
public interface IConcurrentLinearVolumeParametersCalculator
{
	/// <summary>
	/// Попробовать вычислить параметры сегмента трассы.
	/// </summary>
	/// <param name="beginConnectionPoint"> Начальная точка присоединения сегмента. </param>
	/// <param name="endConnectionPoint"> Конечная точка присоединения сегмента. </param>
	/// <param name="parameters"> Вычисленные параметры. </param>
	/// <returns> <see langword="true"/>, если параметры были вычислены успешно; иначе, <see langword="false"/>. </returns>
	bool TryCalculateSegmentParameters(in ConnectionPointParameters beginConnectionPoint, in ConnectionPointParameters endConnectionPoint, [MaybeNullWhen(false)] out LinearVolumeSegmentParameters parameters);
}

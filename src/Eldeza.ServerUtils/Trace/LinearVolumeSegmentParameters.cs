namespace Eldeza.ServerUtils.Trace;

using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Задает значения параметров линейного объема.
/// </summary>
/// <param name="Transformation">
/// Пространственная трансформация оси объема.
/// </param>
/// <param name="Length">
/// Длина объема.
/// </param>
/// <param name="InProfile">
/// Профиль поперечного сечения объема у начала.
/// </param>
/// <param name="InDimensions">
/// Размеры профиля поперечного сечения у начала.
/// </param>
/// <param name="OutProfile">
/// Профиль поперечного сечения объема у конца.
/// </param>
/// <param name="OutDimensions">
/// Размеры профиля поперечного сечения у конца.
/// </param>
/// <param name="EndSidesExchanged">
/// Если равно <see langword="true"/>, то у подключаемого объема
/// прямой и обратный концы поменяны местами местами.<br/>
/// Если равно <see langword="false"/>, то у подключаемого объема
/// прямой и обратный концы не менялись местами местами.
/// </param>
public sealed record LinearVolumeSegmentParameters(
    TransformationMatrix Transformation,
    Length Length,
    PipeProfileType InProfile,
    ConnectionPointDimensions InDimensions,
    PipeProfileType OutProfile,
    ConnectionPointDimensions OutDimensions,
    bool EndSidesExchanged);

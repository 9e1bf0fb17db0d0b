namespace Eldeza.ServerUtils.Trace;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Предоставляет методы расширения для типа
/// <see cref="ProductPredefinedFamily{TFamily}"/> for <see cref="ILinearVolume"/>.
/// </summary>
public static class LinearVolumeExtensions
{
    /// <summary>
    /// Задает значения свойств объекта <see cref="ILinearVolume"/>,
    /// описывающего объем создаваемого сегмента.
    /// </summary>
    /// <param name="volume">
    /// Коллекция, содержащая описывающие объем объекты.<br/>
    /// Не может иметь значение <see langword="null"/>.
    /// </param>
    /// <param name="parameters">
    /// Структура, задающая значения свойств  объекта.<br/>
    /// Не может иметь значение <see langword="null"/>.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="parameters"/>  имеет значение <see langword="null"/>.</exception>
    public static void SetSegmentParameters(
        this ProductPredefinedFamily<ILinearVolume> volume,
        LinearVolumeSegmentParameters parameters)
    {
        // Only parameters is checked here; the dimension structures inside it are read without
        // checks.
        Guard.ThrowIf.Argument.IsNull(parameters);

        // TargetLength starts equal to Length, so before any later change the minimum used by the
        // end-point formulas is the full length. EndSidesExchanged is not written to the volume by
        // this method.
        _ = volume.EditableFacade()
                .SetProperty(x => x.Transformation, parameters.Transformation)
                .SetProperty(x => x.Length, parameters.Length)
                .SetProperty(x => x.TargetLength, (Distance)parameters.Length)
                .SetProperty(x => x.InProfile, parameters.InProfile)
                .SetProperty(x => x.InHeight, parameters.InDimensions.Height)
                .SetProperty(x => x.InWidth, parameters.InDimensions.Width)
                .SetProperty(x => x.OutProfile, parameters.OutProfile)
                .SetProperty(x => x.OutHeight, parameters.OutDimensions.Height)
                .SetProperty(x => x.OutWidth, parameters.OutDimensions.Width);
    }
}

/*
 * Supplies the two faceting tolerances. The surface deviation is asked from the user once per
 * instance and then cached, falling back to 0.5 when the prompt gives no number. The normal
 * deviation is a fixed constant.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadProjectDemo.Commands.Resources;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

/// <summary>
/// Настройки фасенизации.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FaceterSettings : IFaceterSettings
{
    /// <summary>
    /// Null until the first GetFaceterDevSurface call; after that it holds either the prompted
    /// value or the default.
    /// </summary>
    private double? _faceterDevSurface;

    /// <inheritdoc />
    public double GetFaceterDevSurface(CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

        if (_faceterDevSurface is null)
        {
            const double DefaultDevSurface = 0.5;
            var inputManager = cadEnvironment.InputManager;
            // When TryGetReal returns false, the default 0.5 is stored as well, so later calls on
            // this instance return it without prompting again.
            _faceterDevSurface = inputManager.TryGetReal(
                Strings.SetAValueToControlTheDeviationOfTheMeshFromTheFace,
                out var realDouble)
                ? realDouble
                : DefaultDevSurface;
        }

        return _faceterDevSurface.Value;
    }

    // ReSharper disable once MemberCanBeMadeStatic.Global
#pragma warning disable CA1822

    /// <inheritdoc />
    public double GetFaceterDevNormal(CadEnvironment cadEnvironment)
    {
        // Always 15, whatever environment is passed.
        const double DevNormal = 15;
        return DevNormal;
    }
#pragma warning restore CA1822
}

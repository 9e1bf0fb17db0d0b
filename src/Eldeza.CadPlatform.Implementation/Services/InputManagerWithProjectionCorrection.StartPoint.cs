using Eldeza.CadPlatform.Services;
using Prisarix.Common.ValueObjects.Common;
using InputManager = Prisarix.CadInterop.Services.InputManager;

namespace Eldeza.CadPlatform.Implementation.Services;

internal sealed partial class InputManagerWithProjectionCorrection : IInputManagerDelegate
{
    /// <summary>
    /// An angle needs no point correction, and the prompt names no document whose projection the
    /// start point could be corrected by, so the prompt goes straight to the wrapped delegate.
    /// </summary>
    public bool TryGetAngle(InputManager inputManager, double scale, Position3D startPoint, string prompt, out Angle angle)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        return _inputManager.TryGetAngle(inputManager, scale, startPoint, prompt, out angle);
    }

    /// <summary>
    /// As the angle: no document is named, so the prompt goes straight to the wrapped delegate.
    /// </summary>
    public bool TryGetDistance(InputManager inputManager, double scale, Position3D startPoint, string prompt, out Distance distance)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        return _inputManager.TryGetDistance(inputManager, scale, startPoint, prompt, out distance);
    }
}

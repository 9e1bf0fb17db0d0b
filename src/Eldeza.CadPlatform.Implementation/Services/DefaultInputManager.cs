/*
 * Runs user prompts against the CAD interop InputManager as the base of the platform's input
 * delegate chain. Each prompting method first brings the window from the root window handle
 * provider to the foreground and then forwards to the interop call. Print forwards without doing
 * this. Point and distance methods convert between platform units and CAD units: start points are
 * converted with the scale factor and results with its reciprocal. On failure, the point and angle
 * methods set their out values to zero or default.
 */
using System.ComponentModel;
using Eldeza.CadGeometryConverters;
using Eldeza.Core;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform.Services;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Services;
using InputManager = Prisarix.CadInterop.Services.InputManager;

namespace Eldeza.CadPlatform.Implementation.Services;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DefaultInputManager : IInputManagerDelegate
{
    /// <summary>
    /// Supplies the handle that is passed to SetForegroundWindow before each prompt.
    /// </summary>
    private readonly IConcurrentRootWindowHandleProvider _rootWindowHandleProvider;

    public DefaultInputManager(IConcurrentRootWindowHandleProvider rootWindowHandleProvider)
    {
        Guard.ThrowIf.Argument.IsNull(rootWindowHandleProvider);
        _rootWindowHandleProvider = rootWindowHandleProvider;
    }


    public bool TryGetPoint(InputManager inputManager, CadDocumentCookie documentCookie, double scale, Position3D startPoint,
        string prompt, out Position3D point, out MonitorData resultMonitorData)
    {
        Guard.ThrowIf.Argument.IsNull(documentCookie);
        Guard.ThrowIf.Argument.IsNull(prompt);

        // The window is raised before the interop call is made, so it is in front while the prompt
        // waits for input.
        WindowHelper.SetForegroundWindow(_rootWindowHandleProvider.Ptr);
        // Format wraps the prompt in line breaks. Only the two point prompts do this; the angle,
        // keyword, distance, int and real prompts are passed as given.
        if (inputManager.TryGetPoint(documentCookie, startPoint.ToCadPoint(scale), Format(prompt),
            out CadPoint3D cadPoint, out MonitorData monitorData))
        {
            // The result is converted back with the reciprocal of scale: with a scale of 1000, the
            // CAD point is converted with 0.001. A scale of zero is not rejected; it gives an
            // unscale of positive infinity.
            double unscale = 1.0 / scale;
            point = cadPoint.ToPoint(unscale);
            resultMonitorData = monitorData;
            return true;
        }
        // On failure the point is Zero and the monitor data is default, so callers must check the
        // return value before using either.
        point = Position3D.Zero;
        resultMonitorData = default;
        return false;
    }


    public bool TryGetPoint(InputManager inputManager, CadDocumentCookie documentCookie, double scale,
        string prompt, out Position3D point, out MonitorData resultMonitorData)
    {
        Guard.ThrowIf.Argument.IsNull(documentCookie);
        Guard.ThrowIf.Argument.IsNull(prompt);

        WindowHelper.SetForegroundWindow(_rootWindowHandleProvider.Ptr);
        // Works the same way as the overload above, except that no start point is handed to the
        // interop call.
        if (inputManager.TryGetPoint(documentCookie, Format(prompt), out CadPoint3D cadPoint, out MonitorData monitorData))
        {
            double unscale = 1.0 / scale;
            point = cadPoint.ToPoint(unscale);
            resultMonitorData = monitorData;
            return true;
        }
        point = Position3D.Zero;
        resultMonitorData = default;
        return false;
    }

    public bool TryGetAngle(InputManager inputManager, double scale, Position3D startPoint,
        string prompt, out Angle angle)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        WindowHelper.SetForegroundWindow(_rootWindowHandleProvider.Ptr);
        bool result = inputManager.TryGetAngle(startPoint.ToCadPoint(scale), prompt, out double angleInRadian);
        // The interop call reports the angle in radians, which is wrapped as an Angle. On failure,
        // Angle.Zero is returned together with false.
        angle = result ? new Angle(Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Radian.FromRadian(angleInRadian)) : Angle.Zero;
        return result;
    }

    public bool TryGetAngle(InputManager inputManager, string prompt, out Angle angle)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        WindowHelper.SetForegroundWindow(_rootWindowHandleProvider.Ptr);
        bool result = inputManager.TryGetAngle(prompt, out double angleInRadian);
        angle = result ? new Angle(Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Radian.FromRadian(angleInRadian)) : Angle.Zero;
        return result;
    }


    public KeyWordStatus TryGetKeyWord(InputManager inputManager, string prompt, string keyWords,
        TextInputOptions flags, out string keyWord)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);
        Guard.ThrowIf.Argument.IsNull(keyWords);

        WindowHelper.SetForegroundWindow(_rootWindowHandleProvider.Ptr);
        // The keyword status comes back exactly as the interop call returns it, and keyWord holds
        // whatever that call writes.
        return inputManager.TryGetKeyWord(prompt, keyWords, flags, out keyWord);
    }

    public bool TryGetText(InputManager inputManager, out string text)
    {
        WindowHelper.SetForegroundWindow(_rootWindowHandleProvider.Ptr);
        return inputManager.TryGetText(out text);
    }

    public bool TryGetDistance(InputManager inputManager, double scale, Position3D startPoint,
        string prompt, out Distance distance)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        WindowHelper.SetForegroundWindow(_rootWindowHandleProvider.Ptr);
        // Example: a measured 2500 with a scale of 1000 becomes a Distance of 2.5 meters. On
        // failure, Distance.Zero is returned.
        bool result = inputManager.TryGetDistance(startPoint.ToCadPoint(scale), prompt, out double distInMeter);
        // The measured distance is divided by scale here, like the point methods.
        distance = result ? Distance.CreateOrThrow(Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(distInMeter / scale)) : Distance.Zero;
        return result;
    }

    public bool TryGetInt(InputManager inputManager, string prompt, out int result)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        WindowHelper.SetForegroundWindow(_rootWindowHandleProvider.Ptr);
        return inputManager.TryGetInt(prompt, out result);
    }

    public bool TryGetReal(InputManager inputManager, string prompt, out double result)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        WindowHelper.SetForegroundWindow(_rootWindowHandleProvider.Ptr);
        return inputManager.TryGetReal(prompt, out result);
    }

    public void Print(InputManager inputManager, string @string)
    {
        Guard.ThrowIf.Argument.IsNull(@string);

        // Unlike every prompting method, Print does not raise the window.
        inputManager.Print(@string);
    }

    [Localizable(false)]
    private string Format(string commandName)
    {
        // A prompt P becomes a line break, then P, then another line break; no trimming or
        // escaping is done.
        return "\n" + commandName + "\n";
    }
}

/*
 * Decorates an input delegate so that point prompts are corrected between WCS and DCS. A point
 * prompt converts its start point from WCS to DCS when possible. It then asks the inner delegate
 * for a point while an InputPointFilterCookie is held, and resolves the result through the osnap
 * result or the DCS to WCS transform. Angle, keyword, text, int, real and print calls go straight
 * to the inner delegate after their null checks.
 */
using Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Services;
using InputManager = Prisarix.CadInterop.Services.InputManager;

namespace Eldeza.CadPlatform.Implementation.Services;

internal sealed partial class InputManagerWithProjectionCorrection : IInputManagerDelegate
{
    private readonly IProjectedPositionProvider _projectedPositionProvider;
    /// <summary>
    /// The next delegate in the chain; the interop InputManager parameter of each method is handed
    /// to it unchanged.
    /// </summary>
    private readonly IInputManagerDelegate _inputManager;
    private readonly IConcurrentSpaceRigidViewEntity2DViewOsnapProvider _entity2DViewOsnapProvider;
    /// <summary>
    /// Passed to InputPointFilterCookie.Create around each point prompt.
    /// </summary>
    private readonly IConcurrentInputPointFilterConfigurator _configurator;

    public InputManagerWithProjectionCorrection(IInputManagerDelegate inputManager,
        IProjectedPositionProvider projectedPositionProvider,
        IConcurrentSpaceRigidViewEntity2DViewOsnapProvider entity2DViewOsnapProvider,
        IConcurrentInputPointFilterConfigurator configurator)
    {
        Guard.ThrowIf.Argument.IsNull(configurator);
        Guard.ThrowIf.Argument.IsNull(entity2DViewOsnapProvider);
        Guard.ThrowIf.Argument.IsNull(inputManager);
        Guard.ThrowIf.Argument.IsNull(projectedPositionProvider);

        _inputManager = inputManager;
        _projectedPositionProvider = projectedPositionProvider;
        _entity2DViewOsnapProvider = entity2DViewOsnapProvider;
        _configurator = configurator;
    }
    
    public bool TryGetPoint(InputManager inputManager, CadDocumentCookie documentCookie, double scale,
        Position3D startPoint, string prompt,
        out Position3D point, out MonitorData resultMonitorData)
    {
        Guard.ThrowIf.Argument.IsNull(documentCookie);
        Guard.ThrowIf.Argument.IsNull(prompt);

        // The cookie is disposed when the block ends, including when the inner call throws, so its
        // scope covers this prompt and the transform that follows it.
        using (InputPointFilterCookie.Create(_configurator))
        {
            // If the WCS to DCS conversion of startPoint fails, the start point is passed on as
            // given.
            if (!_inputManager.TryGetPoint(inputManager, documentCookie, scale,
                _projectedPositionProvider.TryTransformPositionWcsToDcs(startPoint, documentCookie, out var transformedStartPoint) ? transformedStartPoint : startPoint,
                prompt, out Position3D transformedResultPoint, out resultMonitorData))
            {
                // On failure both out values are reset to default, which discards any monitor data
                // the inner delegate wrote.
                point = default;
                resultMonitorData = default;
                return false;
            }

            // The monitor data from the inner prompt decides whether the result comes from an
            // osnap point or from the DCS to WCS transform.
            point = TransformPoint(documentCookie, scale, resultMonitorData, transformedResultPoint);
            return true;
        }
    }
    
    public bool TryGetPoint(InputManager inputManager, CadDocumentCookie documentCookie, double scale, string prompt,
        out Position3D point, out MonitorData resultMonitorData)
    {
        Guard.ThrowIf.Argument.IsNull(documentCookie);
        Guard.ThrowIf.Argument.IsNull(prompt);

        using (InputPointFilterCookie.Create(_configurator))
        {
            // This overload has no start point, so only the result is transformed.
            if (!_inputManager.TryGetPoint(inputManager, documentCookie, scale, prompt, out Position3D transformedResultPoint, out resultMonitorData))
            {
                point = default;
                resultMonitorData = default;
                return false;
            }

            point = TransformPoint(documentCookie, scale, resultMonitorData, transformedResultPoint);
            return true;
        }
    }

    public bool TryGetAngle(InputManager inputManager, string prompt, out Angle angle)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        // Angles are forwarded with no coordinate correction.
        return _inputManager.TryGetAngle(inputManager, prompt, out angle);
    }

    public KeyWordStatus TryGetKeyWord(InputManager inputManager, string prompt, string keyWords,
        TextInputOptions flags, out string keyWord)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);
        Guard.ThrowIf.Argument.IsNull(keyWords);

        return _inputManager.TryGetKeyWord(inputManager, prompt, keyWords, flags, out keyWord);
    }

    public bool TryGetText(InputManager inputManager, out string text)
    {
        return _inputManager.TryGetText(inputManager, out text);
    }

    public bool TryGetInt(InputManager inputManager, string prompt, out int result)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);
        
        return _inputManager.TryGetInt(inputManager, prompt, out result);
    }

    public bool TryGetReal(InputManager inputManager, string prompt, out double result)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        return _inputManager.TryGetReal(inputManager, prompt, out result);
    }

    public void Print(InputManager inputManager, string @string)
    {
        Guard.ThrowIf.Argument.IsNull(@string);

        _inputManager.Print(inputManager, @string);
    }
    
    /// <summary>
    /// dwgScale is the scale given to the prompt, so osnap points are converted with its reciprocal
    /// before the osnap provider is asked.
    /// </summary>
    private Position3D TransformPoint(in CadDocumentCookie documentCookie, double dwgScale, MonitorData monitorData, in Position3D position)
    {
        return _entity2DViewOsnapProvider.UnwrapOsnapOrTransformPositionDcsToWcs(
            dwgScale, _projectedPositionProvider, position, monitorData, documentCookie);
    }
}

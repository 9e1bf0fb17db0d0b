/*
 * Forwards object-snap point queries from the CAD interop layer to a platform snap-info
 * implementation. Only the environment is translated, through the shared factory. The picked
 * entity, graphics marker, pick and last points and view transform pass through untouched, and the
 * platform implementation's point array is returned as is. Instances are built by
 * CadCustomOsnapMode around the mode's snap info.
 */
using Prisarix.CadInterop;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.Osnap;

internal sealed class CadCustomOsnapInfo : ICustomOsnapInfo
{
    private readonly Eldeza.CadPlatform.Osnap.ICustomOsnapInfo _customOsnapInfo;
    private readonly IConcurrentCadEnvironmentFactory _environmentFactory;

    internal CadCustomOsnapInfo(Eldeza.CadPlatform.Osnap.ICustomOsnapInfo customOsnapInfo,
        IConcurrentCadEnvironmentFactory environmentFactory)
    {

        Guard.ThrowIf.Argument.IsNull(environmentFactory, "environmentFactory");

        Guard.ThrowIf.Argument.IsNull(customOsnapInfo, "customOsnapInfo");

        _customOsnapInfo = customOsnapInfo;
        _environmentFactory = environmentFactory;
    }

    public CadPoint3D[] GetOsnapPoints(Prisarix.CadInterop.CadEnvironment cadEnvironment,
        CadDbEntityBase pickedObject,
        GsMarker gsSelectionMark,
        CadPoint3D pickPoint,
        CadPoint3D lastPoint,
        CadMatrix3D viewXform)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, "cadEnvironment");
        Guard.ThrowIf.Argument.IsNull(pickedObject, "pickedObject");

        // Converted on each call, since each query brings its own interop environment.
        var environment = _environmentFactory.Create(cadEnvironment);

        return _customOsnapInfo.GetOsnapPoints(environment, pickedObject, gsSelectionMark, pickPoint, lastPoint, viewXform);
    }
}

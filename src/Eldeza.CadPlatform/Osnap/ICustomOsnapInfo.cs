/*
 * Given the picked entity, its GS marker, the pick and last points and the view transform, returns
 * the snap points as a CadPoint3D array.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Osnap
{
    [PublicAPI]
    public interface ICustomOsnapInfo
    {
        CadPoint3D[] GetOsnapPoints(
            CadEnvironment cadEnvironment,
            CadDbEntityBase pickedObject,
            GsMarker gsSelectionMark,
            CadPoint3D pickPoint,
            CadPoint3D lastPoint,
            CadMatrix3D viewXform);
    }
}

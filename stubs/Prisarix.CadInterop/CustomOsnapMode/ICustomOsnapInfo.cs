// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the point source of a custom object snap mode.
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.CustomOsnapMode
{
    /// <summary>
    /// Gives the host the snap points of a picked entity.
    /// </summary>
    public interface ICustomOsnapInfo
    {
        CadPoint3D[] GetOsnapPoints(CadEnvironment cadEnvironment, CadDbEntityBase pickedObject, GsMarker gsSelectionMark,
            CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform);
    }
}

using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal readonly partial struct JointElementGeometryVariations
{
    /// <summary>
    /// One placement per angle the attaching connection may be turned by about the placement axis.
    /// </summary>
    private static ConstantList<UnitQuaternion> GetPlacementVariations(in UnitQuaternion placement,
        ConstantList<Angle> connectionAngles)
    {
        var variations = ConstantList.CreateBuilder<UnitQuaternion>(connectionAngles.Count);
        foreach (var angle in connectionAngles)
        {
            variations.Add(UnitQuaternion.Create(in PlacementRotationAxis, angle) * placement);
        }

        return variations.MoveToConstant();
    }

    /// <summary>
    /// With coaxial ends a turn about the axis turns the resulting connection about itself too: turns
    /// that bring the resulting connection onto itself give the same placement and are kept once.
    /// </summary>
    private static ConstantList<UnitQuaternion> GetPlacementVariationsIfResultingConnectionRotatesAroundPlacementAxis(
        in UnitQuaternion placement, ConstantList<Angle> connectionAngles, in ConnectionPointParameters resultingConnection)
    {
        var resettedConnection = ResetTransformation(in resultingConnection);
        var keptConnections = new List<ConnectionPointParameters>(connectionAngles.Count);
        var variations = ConstantList.CreateBuilder<UnitQuaternion>(connectionAngles.Count);
        foreach (var angle in connectionAngles)
        {
            var rotatedConnection = Rotate(in resettedConnection, in PlacementRotationAxis, angle);
            if (!IsAnyOnto(keptConnections, in rotatedConnection))
            {
                keptConnections.Add(rotatedConnection);
                variations.Add(UnitQuaternion.Create(in PlacementRotationAxis, angle) * placement);
            }
        }

        return variations.MoveToConstant();
    }

    private static bool IsAnyOnto(List<ConnectionPointParameters> connections, in ConnectionPointParameters connection)
    {
        foreach (var keptConnection in connections)
        {
            if (Geometry.ConnectionPointsHelper.HaveAlignedGeometry(keptConnection, connection))
            {
                return true;
            }
        }

        return false;
    }
}

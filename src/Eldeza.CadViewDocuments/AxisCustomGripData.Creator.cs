/*
 * Declares a delegate that builds custom grip data from an instance grip, an arrow direction and a
 * tip flag.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

internal delegate T AxisGripDataCreator<out T>(
    InstanceGrip grip,
    Vector3 arrowDirection,
    bool isArrowTip) where T : ICustomGripData;

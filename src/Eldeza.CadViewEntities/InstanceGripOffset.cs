using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Represents offset of specific instance grip
/// </summary>
/// <param name="Grip">Grip of the instance</param>
/// <param name="Offset">Offset of the grip</param>
public readonly record struct InstanceGripOffset(InstanceGrip Grip, SpaceVector Offset);

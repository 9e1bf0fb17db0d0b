using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

/// <summary>
/// id Object load from cache, and is object's data  
/// </summary>
/// <param name="ObjectId">Id</param>
/// <param name="DataUpdated">True if  object is updated</param>
public record struct ObjectIdForUpdate(ObjectId ObjectId, bool DataUpdated);

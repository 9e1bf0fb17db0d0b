/*
 * Serializes an InstanceId as its data object id plus the repository object ids of its context
 * path, and restores it. The converter class adds a null check on the DTO side only.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.StructLinq;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoInstanceId
{
    public DtoRepositoryObjectId? DataId     { get; init; }
    public List<DtoRepositoryObjectId> ContextIds { get; init; } = new ();
}

public sealed class DtoInstanceIdConverter : DtoConverter<InstanceId, DtoInstanceId>
{
    public override DtoInstanceId ToDto(InstanceId id)
        => id.ToDto();

    public override InstanceId FromDto(DtoInstanceId dtoObject)
    {
        ThrowIf.Argument.IsNull(dtoObject);

        return dtoObject.FromDto();
    }
}

internal static class DtoInstanceIdExtensions
{
    public static DtoInstanceId ToDto(this InstanceId id)
    {
        // The list is sized to the path length, filled in Backward order and then reversed; if
        // Backward yields C,B,A, ContextIds is stored as A,B,C.
        var idList = new List<DtoRepositoryObjectId>(id.ContextId.RootPathId.Length);
        foreach (var repositoryObjectId in id.ContextId.RootPathId.Backward())
        {
            idList.Add(repositoryObjectId.ToDto());
        }

        idList.Reverse();

        return new ()
        {
            DataId     = id.DataObjectId.ToDto(),
            ContextIds = idList,
        };
    }

    public static InstanceId FromDto(this DtoInstanceId dto)
    {
        ThrowIf.Argument.IsNull(dto);

        var nestedIds = dto.ContextIds;
        var id        = dto.DataId;

        if (id == null)
        {
            throw new DtoWasNotInitException($"{nameof(DtoInstanceId)}.{nameof(DtoInstanceId.DataId)}");
        }

        // A null list, such as a deserializer may leave, gives the empty context; an empty list
        // instead goes through FromPath with a zero-length path.
        if (nestedIds == null)
        {
            return new (id.FromDto(), InstanceContextId.EmptyContextId);
        }

        var dataId = id.FromDto();
        // Ids are converted in their stored order and handed to ContextPath as an array.
        var context = new ContextPath(nestedIds.Select(x => x.FromDto()).ToArray());
        return new (dataId, InstanceContextId.FromPath(context));
    }
}

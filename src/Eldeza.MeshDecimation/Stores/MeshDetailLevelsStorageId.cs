/*
 * Identifies a stored entry by a mesh hash plus a sequence number that starts at 0 in Create and
 * rises by one per NextWithSameMeshHash call.
 */
using System;

namespace Eldeza.MeshDecimation.Stores;

public readonly record struct MeshDetailLevelsStorageId : IEquatable<MeshDetailLevelsStorageId>
{
    public int Id { get; }

    public int Hash { get; }

    private MeshDetailLevelsStorageId(int id, int hash)
    {
        Id = id;
        Hash = hash;
    }

    public static MeshDetailLevelsStorageId Create(int hash)
    {
        return new MeshDetailLevelsStorageId(0, hash);
    }

    public MeshDetailLevelsStorageId NextWithSameMeshHash()
    {
        return new MeshDetailLevelsStorageId(Id + 1, Hash);
    }
}

/*
 * Names the file holding one stored entry: a file in the storage directory named from the id's
 * hash and sequence number, such as 1234_0.value for hash 1234 and id 0.
 */
using System;
using System.IO;
using System.Text;

namespace Eldeza.MeshDecimation.Stores;

public readonly record struct MeshDetailLevelsFileStorageEntry : IEquatable<MeshDetailLevelsFileStorageEntry>
{
    private readonly DirectoryInfo _storageDirectory;
    private readonly MeshDetailLevelsStorageId _storageId;

    public MeshDetailLevelsFileStorageEntry(
        DirectoryInfo storageDirectory,
        MeshDetailLevelsStorageId storageStorageId)
    {
        Guard.ThrowIf.Argument.IsNull(storageDirectory);

        _storageDirectory = storageDirectory;
        _storageId = storageStorageId;
    }

    public FileInfo File => CreateFileInfo(_storageDirectory, _storageId);

    /// <summary>
    /// Keeps the directory and hash and raises the id by one, so 1234_0.value becomes 1234_1.value.
    /// </summary>
    public MeshDetailLevelsFileStorageEntry NextWithSameMeshHash =>
        new(_storageDirectory, _storageId.NextWithSameMeshHash());

    private static FileInfo CreateFileInfo(
        DirectoryInfo storageDirectory,
        in MeshDetailLevelsStorageId storageId)
    {
        return new FileInfo(Path.Combine(
            storageDirectory.FullName, $"{storageId.Hash}_{storageId.Id}.value"));
    }

    /// <summary>
    /// Record printing shows only the file path instead of the private fields.
    /// </summary>
    private bool PrintMembers(StringBuilder builder)
    {
        builder.Append("File = ");
        builder.Append(File);
        return true;
    }
}

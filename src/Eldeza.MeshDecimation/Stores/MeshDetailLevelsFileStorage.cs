/*
 * Caches detail levels per mesh as files in a versioned folder under local application data. Files
 * are located by the mesh hash from the comparer. Meshes sharing a hash form a chain of entries
 * linked through NextWithSameMeshHash, and GetEntriesForHash walks that chain until an entry's
 * file is missing. Each file holds the mesh followed by its detail levels, so a lookup checks the
 * stored mesh for full equality before reading the levels, and any unreadable entry causes every
 * file for that hash to be deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Eldeza.Application;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Mesh;
using Eldeza.MeshDecimation.Comparers;
using Eldeza.MeshDecimation.Serializers;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;

namespace Eldeza.MeshDecimation.Stores;

/// <summary>
/// Provides an implementation of <see cref="IMeshDetailLevelsStorage"/>.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class MeshDetailLevelsFileStorage
	: IMeshDetailLevelsStorage
{
	private const string VersionStore = "1";
	private const string StorageDirectoryName = "DetailLevelDataCache";
	private static readonly Encoding Encoding = new UTF8Encoding();

	private readonly DirectoryInfo _storageDirectory;
	private readonly IDeterministicMeshEqualityComparer _meshComparer;

	/// <summary>
	/// Initializes a new instance of the <see cref="MeshDetailLevelsFileStorage"/> class.
	/// </summary>
	/// <param name="applicationInformation">An application information service.</param>
	/// <param name="meshComparer">A mesh comparer service.</param>
	/// <exception cref="ArgumentNullException">At least one argument is null.</exception>
	/// <exception cref="UnauthorizedAccessException">The caller does not have the required permission.</exception>
	public MeshDetailLevelsFileStorage(
		IApplicationInformation applicationInformation,
		IDeterministicMeshEqualityComparer meshComparer)
	{
		ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
		ThrowIf.Argument.IsNull(meshComparer, nameof(meshComparer));
		// Changing VersionStore points the storage at a separate folder, and files under the old
		// folder are no longer read.
		string storageDirectoryPath = Path.Combine(applicationInformation.LocalAppDataFolder, StorageDirectoryName, VersionStore);

		_storageDirectory = new DirectoryInfo(storageDirectoryPath);
		_meshComparer = meshComparer;

		EnsureStorageDirectoryExists();
	}

	/// <inheritdoc/>
	public void SetDetailLevels(Mesh.Mesh mesh, ReadOnlyList<DetailLevel> detailLevels)
	{
		ThrowIf.Argument.IsNull(mesh, nameof(mesh));
		ThrowIf.Argument.IsStructNotInitialized(detailLevels.IsValid, nameof(detailLevels));

		// This is called again here, not only in the constructor, because the folder may have been
		// removed in the meantime; Refresh inside it keeps the existence check current.
		EnsureStorageDirectoryExists();

		int hash = _meshComparer.GetHashCode(mesh);
		bool invalidEntryAdded = false;
		MeshDetailLevelsFileStorageEntry? lastValidEntry = null;

		foreach (MeshDetailLevelsFileStorageEntry entry in GetEntriesForHash(hash))
		{
			// The using disposes the session at the end of each iteration or on break, so no file
			// is left open when the chain is deleted or rewritten.
			using var session = new MeshDetailLevelsFileReadSession(entry.File, Encoding);

			if (!session.TryGetMesh(out Mesh.Mesh? sessionMesh))
			{
				invalidEntryAdded = true;
				break;
			}
			if (_meshComparer.Equals(mesh, sessionMesh))
			{
				// On a match, lastValidEntry still points to the entry before it, so its successor
				// is the matching entry, which is then overwritten.
				break;
			}
			lastValidEntry = entry;
		}

		if (invalidEntryAdded)
		{
			DropEntriesForHash(hash);
			lastValidEntry = null;
		}

		// If no mesh matched, the new file is appended after the last chain entry. A match at the
		// start of the chain, an empty chain, or a dropped chain all write to the first entry for
		// the hash.
		MeshDetailLevelsFileStorageEntry storageEntry = lastValidEntry != null
			? lastValidEntry.Value.NextWithSameMeshHash
			: new MeshDetailLevelsFileStorageEntry(_storageDirectory, MeshDetailLevelsStorageId.Create(hash));

		WriteMeshAndDetailLevels(storageEntry, mesh, detailLevels);
	}

	/// <inheritdoc/>
	public bool TryGetDetailLevels(Mesh.Mesh mesh, out ConstantList<DetailLevel> detailLevels)
	{
		ThrowIf.Argument.IsNull(mesh, nameof(mesh));

		EnsureStorageDirectoryExists();

		int meshHash = _meshComparer.GetHashCode(mesh);
		bool invalidEntryAdded = false;

		foreach (MeshDetailLevelsFileStorageEntry entry in GetEntriesForHash(meshHash))
		{
			using var session = new MeshDetailLevelsFileReadSession(entry.File, Encoding);

			if (!session.TryGetMesh(out Mesh.Mesh? sessionMesh))
			{
				invalidEntryAdded = true;

				break;
			}
			// Different meshes can share a hash, so a non-matching entry is skipped rather than
			// treated as a miss.
			if (!_meshComparer.Equals(mesh, sessionMesh))
			{
				continue;
			}

			if (!session.TryGetDetailLevels(out detailLevels))
			{
				invalidEntryAdded = true;
				break;
			}

			return true;
		}

		if (invalidEntryAdded)
		{
			// An unreadable file breaks the chain, so every entry for this hash is deleted, and a
			// later SetDetailLevels starts a fresh chain.
			DropEntriesForHash(meshHash);
		}

		detailLevels = default!;

		return false;
	}

	private void DropEntriesForHash(int hash)
	{
		foreach (MeshDetailLevelsFileStorageEntry entry in GetEntriesForHash(hash))
		{
			entry.File.Delete();
		}
	}

	private void EnsureStorageDirectoryExists()
	{
		_storageDirectory.Refresh();

		if (!_storageDirectory.Exists)
		{
			_storageDirectory.Create();
		}
	}

	private void WriteMeshAndDetailLevels(
		MeshDetailLevelsFileStorageEntry storageEntry,
		Mesh.Mesh mesh,
		ReadOnlyList<DetailLevel> detailLevels)
	{
		using FileStream stream = storageEntry.File.Open(FileMode.Create);
		using var writer = new BinaryWriter(stream, Encoding);

		// The mesh is written first and the levels second, the order the read session expects;
		// FileMode.Create truncates any older, longer content.
		writer.WriteMesh(mesh);
		writer.WriteDetailLevelList(detailLevels);
	}

	private IEnumerable<MeshDetailLevelsFileStorageEntry> GetEntriesForHash(int hash)
	{
		var id = MeshDetailLevelsStorageId.Create(hash);
		var storageEntry = new MeshDetailLevelsFileStorageEntry(_storageDirectory, id);

		while (storageEntry.File.Exists)
		{
			yield return storageEntry;

			storageEntry = storageEntry.NextWithSameMeshHash;
		}
	}
}

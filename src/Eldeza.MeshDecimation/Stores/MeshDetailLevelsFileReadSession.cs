using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using Eldeza.Mesh;
using Eldeza.MeshDecimation.Serializers;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.MeshDecimation.Stores;

/// <summary>
/// Represents an read-operations session
/// in a <see cref="MeshDetailLevelsFileStorage"/> storage.
/// This structure is not thread-safe by itself.
/// </summary>
public ref struct MeshDetailLevelsFileReadSession
{
	/// <summary>
	/// The file holds the mesh first and the detail levels after it; reads must follow that order.
	/// </summary>
	private readonly BinaryReader _fileReader;
	private bool _validFile;
	private Mesh.Mesh? _mesh;
	private ConstantList<DetailLevel>? _detailLevels;

	/// <summary>
	/// Gets a mesh from the session.
	/// </summary>
	/// <param name="mesh">When this method returns,
	/// contains a mesh from a session.</param>
	/// <returns>true, if <paramref name="mesh"/> was set;
	/// otherwise, false.</returns>
	public bool TryGetMesh([MaybeNullWhen(false)] out Mesh.Mesh mesh)
	{
		try
		{
			if (_validFile)
			{
				// Cached so a second call does not read past the mesh again.
				_mesh ??= _fileReader.ReadMesh();
				mesh = _mesh;

				return true;
			}
		}
		catch (EndOfStreamException)
		{
			// A truncated file marks the session invalid, and later calls return false without
			// reading.
			_validFile = false;
		}

		mesh = default!;

		return false;
	}

	/// <summary>
	/// Gets a list of detail levels from the session.
	/// </summary>
	/// <param name="detailLevels">When this method returns,
	/// contains a list of detail levels from a session.</param>
	/// <returns>true, if <paramref name="detailLevels"/> was set;
	/// otherwise, false.</returns>
	public bool TryGetDetailLevels(out ConstantList<DetailLevel> detailLevels)
	{
		try
		{
			if (_validFile)
			{
				// The mesh must be read first to move the reader to the detail levels, even when
				// only the levels are wanted.
				_mesh ??= _fileReader.ReadMesh();
				_detailLevels ??= _fileReader.ReadDetailLevelList();
				detailLevels = _detailLevels.Value;

				return true;
			}
		}
		catch (EndOfStreamException)
		{
			_validFile = false;
		}

		detailLevels = default!;

		return false;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="MeshDetailLevelsFileReadSession"/> struct.
	/// </summary>
	/// <param name="file">The file.</param>
	/// <param name="encoding">The encoding.</param>
	/// <exception cref="ArgumentNullException">At least one argument is null.</exception>
	public MeshDetailLevelsFileReadSession(FileInfo file, Encoding encoding)
	{
		// Fields are set before the guards because a struct constructor must assign every field.
		_validFile = true;
		_mesh = null;
		_detailLevels = null;

		ThrowIf.Argument.IsNull(file, nameof(file));
		ThrowIf.Argument.IsNull(encoding, nameof(encoding));

		// Opening throws if the file is gone; the caller must Dispose to release the handle.
		_fileReader = new BinaryReader(file.OpenRead(), encoding);
	}

	/// <summary>
	/// Closes a session, releasing all acquired resources.
	/// </summary>
	public void Dispose() => _fileReader.Dispose();
}

/*
 * Reads a binary stream of meshes into a TransformedGraphicView whose entities all use the
 * identity transform. The stream holds an int32 mesh count. Each mesh then has a bool color-mode
 * flag, an int32 ARGB color, an int32 vertex count with three doubles per vertex in millimeters,
 * and an int32 face count with int32 entries. ReadCount checks every count before any array is
 * allocated.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Core.Container.Attributes;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Mesh;

namespace Eldeza.CadProjectDemo.Commands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
public sealed class MeshGraphicViewSerializer : IMeshGraphicViewSerializer
{
	public TransformedGraphicView Deserialize(Stream graphic)
	{
		Guard.ThrowIf.Argument.IsNull(graphic, nameof(graphic));

		// Disposing the reader also closes the passed stream, because no leaveOpen flag is given.
		using var reader = new BinaryReader(graphic);

		var count            = ReadCount(reader, sizeof(bool) + sizeof(int) * 3);
		var entityBuilder    = ConstantList.CreateBuilder<TransformedShellEntity>(count);

		for (var meshIndex = 0; meshIndex < count; meshIndex++)
		{
			var transparentColorMode = reader.ReadBoolean();
			var colorValue           = reader.ReadInt32();
			// For example, 0x80FF8000 gives alpha 128, red 255, green 128 and blue 0, because each
			// byte cast keeps only the low eight bits after the shift.
			var alpha                = (byte)(colorValue >> 24);
			var red                  = (byte)(colorValue >> 16);
			var green                = (byte)(colorValue >> 8);
			var blue                 = (byte)colorValue;
			var color                = Eldeza.CommonValueObjects.Color.FromSRgb(red, green, blue, alpha,
				transparentColorMode);

			var verticesCount = ReadCount(reader, sizeof(double) * 3);

			var vertices = new Position3D[verticesCount];

			for (var vertexIndex = 0; vertexIndex < verticesCount; vertexIndex++)
			{
				var x = reader.ReadDouble();
				var y = reader.ReadDouble();
				var z = reader.ReadDouble();

				vertices[vertexIndex] = new Position3D(ValueObjectsAccess.Meter.FromMillimeter(x),
					ValueObjectsAccess.Meter.FromMillimeter(y), ValueObjectsAccess.Meter.FromMillimeter(z));
			}

			var facesCount = ReadCount(reader, sizeof(int));

			var faces = new int[facesCount];

			for (var faceIndex = 0; faceIndex < facesCount; faceIndex++)
			{
				faces[faceIndex] = reader.ReadInt32();
			}

			// Face entries are passed on exactly as read; their meaning is left to Mesh.Mesh.
			var mesh = new Mesh.Mesh(vertices, faces);

			entityBuilder.Add(new TransformedShellEntity(new ShellEntity(mesh, color),
				TransformationMatrix.Identity));
		}

		return new TransformedGraphicView(entityBuilder.MoveToConstant().ToArray());
	}

	private static int ReadCount(BinaryReader reader, int minimumItemSize)
	{
		var count  = reader.ReadInt32();
		var stream = reader.BaseStream;

		// Rejects negative counts and, on seekable streams, counts whose items could not fit in
		// the remaining bytes. For example, 130 bytes left with the 13-byte minimum mesh record
		// (bool plus three int32) allow at most 10 meshes.
		if (count < 0 || (stream.CanSeek && count > (stream.Length - stream.Position) / minimumItemSize))
		{
			throw new InvalidDataException($"Invalid item count {count}.");
		}

		return count;
	}
}

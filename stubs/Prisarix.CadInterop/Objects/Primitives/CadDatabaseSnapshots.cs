// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the snapshot of a drawing database.
using System;
using System.IO;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Saves a picture of the database's drawing. The stand-in draws no geometry: the picture is a
    /// white 24-bit bitmap of the given size.
    /// </summary>
    public static class CadDatabaseSnapshots
    {
        public static void SaveSnapshotToBMP(this CadDatabaseCookie database, string path, int width, int height)
        {
            ArgumentNullException.ThrowIfNull(database);
            ArgumentNullException.ThrowIfNull(path);
            ArgumentOutOfRangeException.ThrowIfNegativeOrZero(width);
            ArgumentOutOfRangeException.ThrowIfNegativeOrZero(height);

            int rowSize = (width * 3 + 3) / 4 * 4;
            int imageSize = rowSize * height;
            using var writer = new BinaryWriter(File.Create(path));
            writer.Write((byte)'B');
            writer.Write((byte)'M');
            writer.Write(54 + imageSize);
            writer.Write(0);
            writer.Write(54);
            writer.Write(40);
            writer.Write(width);
            writer.Write(height);
            writer.Write((short)1);
            writer.Write((short)24);
            writer.Write(0);
            writer.Write(imageSize);
            writer.Write(2835);
            writer.Write(2835);
            writer.Write(0);
            writer.Write(0);
            var row = new byte[rowSize];
            Array.Fill(row, (byte)0xFF, 0, width * 3);
            for (int y = 0; y < height; y++)
            {
                writer.Write(row);
            }
        }
    }
}

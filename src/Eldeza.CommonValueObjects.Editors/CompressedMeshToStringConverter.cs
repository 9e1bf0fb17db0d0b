using System.Globalization;
using System.Windows.Data;
using Eldeza.Mesh.Resources;
using Eldeza.MeshCompression;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Text of a mesh: its faces (three face entries each) and vertices counted.
    /// </summary>
    public sealed class CompressedMeshToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is CompressedMesh mesh ? Strings.MeshValue(mesh.Mesh.Faces.Count / 3, mesh.Mesh.Vertices.Count) : null;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}

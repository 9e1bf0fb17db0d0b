using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.GraphEditor
{
    /// <summary>
    /// Точка графика.
    /// </summary>
    [ItemSerializable]
    public sealed class GraphPointItem : Item
    {
        /// <summary>
        /// Координата X
        /// </summary>
        [ItemPropertySerializable]
        public double X { get; set; }

        /// <summary>
        /// Координата Y
        /// </summary>
        [ItemPropertySerializable]
        public double Y { get; set; }
    }
}

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.DataDefinition;

/// <summary>
/// The ends of a straight element's axis. Written from Eldeza.Editor.Pipe.Reactors's automatic element inserter, its one caller; no file of the
/// first commit holds them.
/// </summary>
public static class StraightElementAxisExtensions
{
    extension(StraightElement straightElement)
    {
        /// <summary>
        /// Where the element begins: its begin connection's position.
        /// </summary>
        public Position3D AxisStart => straightElement.BeginConnectionPoint.Position;

        /// <summary>
        /// Where the element ends: its length along its begin connection's direction from <see cref="AxisStart"/>.
        /// </summary>
        public Position3D AxisEnd
        {
            get
            {
                var direction = straightElement.BeginConnectionPoint.Direction.Normalize();
                var length = straightElement.Length;

                return straightElement.AxisStart + new SpaceVector(length * direction.X, length * direction.Y, length * direction.Z);
            }
        }
    }
}

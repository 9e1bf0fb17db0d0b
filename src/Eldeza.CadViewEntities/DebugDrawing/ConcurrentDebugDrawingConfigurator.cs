/*
 * Holds the per-project debug drawing switches, bounding boxes and normals. Normals start off,
 * with a magnitude multiplier of 1 and counter-clockwise winding.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewEntities.DebugDrawing
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDebugDrawingConfigurator : IConcurrentDebugDrawingConfigurator
    {
        public bool ShowBoundingBoxes { get; set; }

        /// <summary>
        /// Computed on every read, so it is true as soon as either switch is turned on.
        /// </summary>
        public bool DebugDrawingRequested => ShowBoundingBoxes || NormalDrawingSettings.ShowNormals;
        public NormalDrawingSettings NormalDrawingSettings { get; set; } = new NormalDrawingSettings(
            ShowNormals: false,
            NormalMagnitudeMultiplier: 1,
            WindingOrderForNormal: WindingOrderForNormal.CounterClockwise);
    }
}

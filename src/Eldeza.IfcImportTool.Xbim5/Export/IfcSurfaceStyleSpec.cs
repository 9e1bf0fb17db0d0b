/*
 * Converts a color with 0 to 255 channels into fractions from 0 to 1, turns alpha into
 * transparency as one minus its fraction, and fixes reflection at 0.85.
 */
namespace Eldeza.IfcImportTool.Xbim5.Export
{
    internal readonly record struct IfcSurfaceStyleSpec(double Red, double Green, double Blue, double Transparency, double Reflection)
    {
        private const double MaxColorComponent = 255.0;
        private const double ReflectionFactor = 0.85;

        public static IfcSurfaceStyleSpec From(Eldeza.CommonValueObjects.Color color)
        {
            Guard.ThrowIf.Argument.IsNull(color);

            return new IfcSurfaceStyleSpec(
                color.Red / MaxColorComponent,
                color.Green / MaxColorComponent,
                color.Blue / MaxColorComponent,
                1.0 - (color.Alpha / MaxColorComponent),
                ReflectionFactor);
        }
    }
}

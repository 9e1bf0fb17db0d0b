namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions
{
	/// <summary>
	/// Parameters of the mapping from facility coordinates to plan pixels.
	/// Lengths derived from them are mapped as <c>length * Scale</c>; deviations do
	/// not depend on <c>MaxY</c> and <c>SpreadTop</c>.
	/// </summary>
	internal readonly record struct IfcModelConstructionPlanProjection(double MinX, double MaxY, double Scale, double SpreadLeft, double SpreadTop)
	{
		/// <summary>
		/// Facility x grows to the right; ToX is its inverse, so ToX(ToLeft(x)) gives back x for
		/// any nonzero Scale.
		/// </summary>
		public double ToLeft(double x) => SpreadLeft + (x - MinX) * Scale;

		/// <summary>
		/// Facility y grows upward while pixel top grows downward, hence MaxY - y.
		/// </summary>
		public double ToTop(double y) => SpreadTop + (MaxY - y) * Scale;

		public double ToX(double left) => MinX + (left - SpreadLeft) / Scale;

		public double ToY(double top) => MaxY - (top - SpreadTop) / Scale;
	}
}

using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Eldeza.WPF.Controls;
using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions
{
	using Geometry = System.Windows.Media.Geometry;

	internal sealed class IfcModelConstructionPlanViewModel : INotifyPropertyChanged
	{
		public const double MinAvailableWidth = 374;

		// Zoom factor of one wheel click.
		private const double WheelZoomStep = 1.25;

		// Below this difference the zoom is considered the whole plan.
		private const double WholePlanFactorTolerance = 0.000_001;

		private const double MinBuildingsWidth = 250;
		private const double MinBuildingsHeight = 110;

		// Minimal height of the building zone of a canvas with a capped height.
		private const double MinCappedBuildingsHeight = 20;

		// Minimal span of the facility coordinates along an axis.
		private const double MinSpan = 3;
		private const double MarkReach = 24;

		// Top and bottom margins around the building zone.
		private const double VerticalMargins = 80;

		internal readonly record struct PlanZoom(double Factor, double CenterX, double CenterY);

		private readonly record struct Layout(
			double Width,
			double Height,
			Point BuildingsCenter,
			double WholePlanScale,
			double ZoomFactor,
			double MaxZoomFactor,
			IfcModelConstructionPlanProjection Projection,
			IfcModelConstructionPlanAxes Axes);

		private readonly IReadOnlyList<IfcModelConstructionPlanBuilding> _buildings;

		private Layout _layout;

		internal IfcModelConstructionPlanViewModel(IReadOnlyList<IfcModelConstructionPlanBuilding> buildings, IfcModelConstructionPlanAvailableSize availableSize)
		{
			Guard.ThrowIf.Argument.IsNull(buildings, nameof(buildings));

			_buildings = buildings;
			_layout = Fit(buildings, availableSize, null);
			Buildings = Project(buildings, _layout.Projection);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public double Width => _layout.Width;

		public double Height => _layout.Height;

		public Geometry Axes => _layout.Axes.Lines;

		public Geometry Arrows => _layout.Axes.Arrows;

		public IReadOnlyList<IfcModelConstructionCanvasLabelViewModel> Labels => _layout.Axes.Labels;

		public IReadOnlyList<IfcModelConstructionPlanBuildingViewModel> Buildings { get; }

		public Geometry BuildingsClip => _layout.Axes.BuildingsClip;

		/// <summary>
		/// The zoom for a wheel click keeping the point under the cursor fixed. Null
		/// means the zoom-out reached the whole plan.
		/// </summary>
		internal PlanZoom? ZoomAt(Point fieldPoint, int wheelDelta)
		{
			// One wheel notch is reported as 120, so a delta of 240 gives two steps: 1.25 squared,
			// a factor of 1.5625.
			double factor = wheelDelta / 120.0;
			double ratio = System.Math.Min(_layout.ZoomFactor * System.Math.Pow(WheelZoomStep, factor), _layout.MaxZoomFactor);
			// Only zooming out can end at the whole plan; a zoom-in clamped by MaxZoomFactor still
			// returns a zoom.
			if (wheelDelta < 0 && ratio < 1 + WholePlanFactorTolerance)
				return null;

			IfcModelConstructionPlanProjection projection = _layout.Projection;
			Point center = _layout.BuildingsCenter;
			double scale = _layout.WholePlanScale * ratio;

			// Chooses the new center so the facility point under the cursor stays at the same
			// pixel at the new scale.
			double centerX = projection.ToX(fieldPoint.X) - (fieldPoint.X - center.X) / scale;
			// Plus instead of minus because pixel y runs opposite to facility y.
			double centerY = projection.ToY(fieldPoint.Y) + (fieldPoint.Y - center.Y) / scale;
			return new PlanZoom(ratio, centerX, centerY);
		}

		/// <summary>
		/// The view center shifted by <paramref name="shift"/> pixels.
		/// </summary>
		internal PlanZoom PanBy(Vector shift)
		{
			IfcModelConstructionPlanProjection projection = _layout.Projection;
			Point center = _layout.BuildingsCenter;
			// Moving the view by shift means the new center is the facility point that sat at
			// center minus shift.
			return new PlanZoom(_layout.ZoomFactor, projection.ToX(center.X - shift.X), projection.ToY(center.Y - shift.Y));
		}

		/// <summary>
		/// Recomputes the layout for <paramref name="availableSize"/> and <paramref name="zoom"/>
		/// and moves the buildings to their new positions.
		/// </summary>
		internal void Reproject(IfcModelConstructionPlanAvailableSize availableSize, PlanZoom? zoom)
		{
			// Buildings keeps its view models and only moves them, so their order must match
			// _buildings.
			_layout = Fit(_buildings, availableSize, zoom);

			IfcModelConstructionPlanProjection projection = _layout.Projection;
			for (int i = 0; i < Buildings.Count; i++)
			{
				IfcModelConstructionPlanBuilding building = _buildings[i];
				Buildings[i].MoveTo(projection.ToLeft(building.X), projection.ToTop(building.Y));
			}

			OnPropertyChanged(nameof(Width));
			OnPropertyChanged(nameof(Height));
			OnPropertyChanged(nameof(Axes));
			OnPropertyChanged(nameof(Arrows));
			OnPropertyChanged(nameof(Labels));
			OnPropertyChanged(nameof(BuildingsClip));
		}

		private static Layout Fit(IReadOnlyList<IfcModelConstructionPlanBuilding> buildings, IfcModelConstructionPlanAvailableSize availableSize, PlanZoom? zoom)
		{
			// Starting margin; Fit only ever grows it from here.
			double leftMargin = 14;

			// The left margin required by the axes depends on the layout itself: the
			// layout is recomputed with the required margin until it fits.
			while (true)
			{
				// Each pass may widen the margin, which narrows the building zone, rescales the
				// plan and changes the labels, so the margin is checked again.
				Layout layout = FitWithLeftMargin(buildings, availableSize, zoom, leftMargin);
				double required = layout.Axes.RequiredLeftMargin;
				// Stops only when the labels fit in the margin used; the margin never shrinks
				// between passes.
				if (required <= leftMargin)
					return layout;

				leftMargin = required;
			}
		}

		private static Layout FitWithLeftMargin(IReadOnlyList<IfcModelConstructionPlanBuilding> buildings, IfcModelConstructionPlanAvailableSize availableSize, PlanZoom? zoom, double leftMargin)
		{
			// Besides the left margin, 48 and 22 pixels are reserved beside the building zone.
			double axesSpace = leftMargin + 48 + 22;
			// The zone never narrows below MinBuildingsWidth, so the canvas may be wider than the
			// available width.
			double buildingsWidth = System.Math.Max(MinBuildingsWidth, availableSize.Width - axesSpace);
			double buildingsHeight = FitBuildingsHeight(availableSize);

			double width = buildingsWidth + axesSpace;
			double height = buildingsHeight + VerticalMargins;
			// The zone starts MarkReach right of the margin and 38 pixels from the top, as in
			// FitProjection.
			var center = new Point(leftMargin + MarkReach + buildingsWidth / 2, 38 + buildingsHeight / 2);

			IfcModelConstructionPlanProjection wholePlan = FitProjection(buildings, buildingsWidth, buildingsHeight, leftMargin);

			// Zooming in is limited so that the view still spans at least MinSpan.
			double maxZoomFactor = System.Math.Min(buildingsWidth, buildingsHeight) / MinSpan / wholePlan.Scale;

			// A stored zoom is clamped again because a smaller canvas lowers maxZoomFactor.
			double zoomFactor = System.Math.Min(zoom?.Factor ?? 1, maxZoomFactor);
			IfcModelConstructionPlanProjection projection = zoom is { } value ? ApplyZoom(wholePlan, center, value with { Factor = zoomFactor }) : wholePlan;

			return new Layout(width, height, center, wholePlan.Scale, zoomFactor, maxZoomFactor, projection, IfcModelConstructionPlanAxes.Build(projection, width, height, leftMargin));
		}

		/// <summary>
		/// The height of the building zone: the free height of the canvas less the
		/// margins, at least the minimal height, and capped by the maximal height if
		/// there is one.
		/// </summary>
		private static double FitBuildingsHeight(IfcModelConstructionPlanAvailableSize availableSize)
		{
			// VerticalMargins are taken off the free height before the minimum applies; a free
			// height of 150 gives 70, raised to 110.
			double freeHeight = System.Math.Max(MinBuildingsHeight, availableSize.FreeHeight - VerticalMargins);
			if (availableSize.MaxHeight is not { } maxHeight)
				return freeHeight;

			// A cap can push below MinBuildingsHeight, down to MinCappedBuildingsHeight only: a
			// cap of 90 gives max(20, 10) = 20.
			return System.Math.Max(MinCappedBuildingsHeight, System.Math.Min(freeHeight, maxHeight - VerticalMargins));
		}

		private static List<IfcModelConstructionPlanBuildingViewModel> Project(IReadOnlyList<IfcModelConstructionPlanBuilding> buildings, IfcModelConstructionPlanProjection projection)
		{
			var view = new List<IfcModelConstructionPlanBuildingViewModel>(buildings.Count);
			foreach (IfcModelConstructionPlanBuilding building in buildings)
			{
				view.Add(new IfcModelConstructionPlanBuildingViewModel(
					projection.ToLeft(building.X),
					projection.ToTop(building.Y),
					building.MarkAngle,
					building.Status,
					building.ToolTip,
					building.FileBuildingNumber));
			}

			return view;
		}

		private static IfcModelConstructionPlanProjection FitProjection(IReadOnlyList<IfcModelConstructionPlanBuilding> buildings, double buildingsWidth, double buildingsHeight, double leftMargin)
		{
			// With no buildings these stay at the extreme values and the spans below come out
			// negative or overflow.
			double minX = double.MaxValue;
			double maxX = double.MinValue;
			double minY = double.MaxValue;
			double maxY = double.MinValue;
			foreach (IfcModelConstructionPlanBuilding building in buildings)
			{
				minX = System.Math.Min(minX, building.X);
				maxX = System.Math.Max(maxX, building.X);
				minY = System.Math.Min(minY, building.Y);
				maxY = System.Math.Max(maxY, building.Y);
			}

			// Spans below MinSpan are widened, so a single building or a row of buildings gets a
			// finite scale; the tighter axis sets the scale, keeping proportions.
			double scale = System.Math.Min(buildingsWidth / System.Math.Max(maxX - minX, MinSpan), buildingsHeight / System.Math.Max(maxY - minY, MinSpan));
			// Centers the spread in the zone along x; spare space is split evenly on both sides.
			double spreadLeft = leftMargin + MarkReach + (buildingsWidth - (maxX - minX) * scale) / 2;
			double spreadTop = 38 + (buildingsHeight - (maxY - minY) * scale) / 2;
			return new IfcModelConstructionPlanProjection(minX, maxY, scale, spreadLeft, spreadTop);
		}

		/// <summary>
		/// Scales <paramref name="wholePlan"/> by <paramref name="zoom"/>.<see cref="PlanZoom.Factor"/> and conjugates around
		/// <paramref name="buildingsCenter"/> so that <paramref name="zoom"/>.<see cref="PlanZoom.CenterX"/> and
		/// <paramref name="zoom"/>.<see cref="PlanZoom.CenterY"/> fall to it.
		/// </summary>
		private static IfcModelConstructionPlanProjection ApplyZoom(IfcModelConstructionPlanProjection wholePlan, Point buildingsCenter, PlanZoom zoom)
		{
			// MinX and MaxY stay from the whole plan, so only the scale and offsets change with
			// the zoom.
			double scale = wholePlan.Scale * zoom.Factor;
			return wholePlan with
			{
				Scale = scale,
				SpreadLeft = buildingsCenter.X - (zoom.CenterX - wholePlan.MinX) * scale,
				SpreadTop = buildingsCenter.Y - (wholePlan.MaxY - zoom.CenterY) * scale,
			};
		}

		private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}

using System;
using Eldeza.CadGeometryConverters;
using Eldeza.CadExportToDwg.Commands.SubEntityTraits;
using Eldeza.CadPlatform.Cookies;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	/// <summary>
	/// The model transform's other half: geometry given in model coordinates goes to the drawing in world coordinates
	/// (WCS), through the current model transform and the drawing scale.
	/// </summary>
	internal sealed partial class ExportToDwgGiWorldGeometry
	{
		/// <summary>
		/// Pushes the matrix composed with the current transform, so geometry goes through the matrix first and then
		/// through the transforms pushed before it.
		/// </summary>
		public void PushModelTransform(in TransformationMatrixStruct matrix)
		{
			TransformationMatrix composed = (TransformationMatrix)CurrentTransform * matrix;
			_transformations.Push(composed);
		}

		/// <summary>
		/// The arc from the first point through the second to the third; points on one line give the two segments.
		/// </summary>
		public void CircularArc(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint, ArcType arcType)
		{
			if (!GeometryUtils.TryFindArcParameters(firstPoint, secondPoint, thirdPoint, out var arc))
			{
				Line(firstPoint, secondPoint, Vector3.ZAxis);
				Line(secondPoint, thirdPoint, Vector3.ZAxis);
				return;
			}

			var startVector = ToVector(firstPoint - arc.Center);
			CircularArc(arc.Center, arc.Radius, arc.Normal, startVector, arc.EndAngle - arc.StartAngle, arcType);
		}

		/// <summary>
		/// A one-line text, as a multi-line text in the drawing's current text style; the slant is not kept.
		/// </summary>
		public void Text(Position3D position, Vector3 normal, Vector3 direction, Length height, Distance width, double oblique, string text)
		{
			Guard.ThrowIf.Argument.IsNull(text, nameof(text));

			var placed = GeometryUtils.GetTransformedTextParameters(new TextParameters(position, normal, direction, (Distance)height), CurrentTransform);
			var data = new MTextData(text, _destinationModelSpace.GetDatabase().GetCurrentTextStyleId())
			{
				Location = ToCadPoint(placed.Position),
				Normal = ToCadVector(placed.Normal),
				Direction = ToCadVector(placed.Direction),
				TextHeight = ToCadDistance(placed.TextHeight),
				Width = ToCadDistance(width),
			};
			var mText = CadPrimitivesFactory.TryCreateMText(_destinationModelSpace.NewEntry<IDbMText>(), data)?.Append();
			if (mText is null)
			{
				return;
			}

			using (mText.ToCookie())
			{
				mText.SetTraits(GiSubEntityTraitsForExport);
			}
		}

		private CadPoint3D ToWcsCadPoint(Position3D point) => ToCadPoint(CurrentTransform.Transform(point));

		private CadVector3D ToWcsCadVector(Vector3 vector) => ToCadVector(GeometryUtils.TransformDirection(CurrentTransform, vector));

		/// <summary>
		/// The start vector's angle about the normal, both carried into world coordinates, as the drawing measures an arc's
		/// angles.
		/// </summary>
		private Angle GetWcsRotation(Vector3 normal, Vector3 startVector) =>
			GeometryUtils.GetRotation(GeometryUtils.TransformDirection(CurrentTransform, normal), GeometryUtils.TransformDirection(CurrentTransform, startVector));

		private static Vector3 ToVector(SpaceVector vector) =>
			new(Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.ValueInMeter(vector.X),
				Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.ValueInMeter(vector.Y),
				Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.ValueInMeter(vector.Z));

		private sealed partial class SpanWrapper<T>
		{
			public unsafe SpanWrapper(T* pointer, int count)
			{
				_pointer = (nint)pointer;
				Count = count;
			}
		}
	}
}

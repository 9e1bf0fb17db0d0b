/*
 * Sets up a repeater product instance so that it repeats a given product along an axis, by writing
 * a begin offset into the repeater's IAxis family and a base transformation into its
 * IRepeatAlongAxisParameters family. Products exposing an ILinearVolume facade get a
 * transformation placed at the nearest axis point and rotated about Z to match the axis start
 * direction, and their begin offset stays zero. Other products use the nearest-point transition
 * matrix directly, and their begin offset is the distance reported with it.
 */
using JetBrains.Annotations;
using System;
using System.Linq.Expressions;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Geometry.Axes;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Repeater;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRepeaterConfigurator : IConcurrentRepeaterConfigurator
{
	/// <summary>
	/// Checks every argument and both repeater families before writing anything, so an invalid call
	/// leaves the repeater instance unchanged.
	/// </summary>
	public void SetupRepeaterTransformation(
		[NotNull] IFamilyComposition repeatingProduct, TransformationMatrix productTransformation,
		IAxis productAxis,
		[NotNull] IProductInstance repeaterInstance)
	{
		Guard.ThrowIf.Argument.IsNull(repeatingProduct);
		Guard.ThrowIf.Argument.IsNull(productTransformation);
		Guard.ThrowIf.Argument.IsNull(productAxis);
		Guard.ThrowIf.Argument.IsNull(repeaterInstance);

		// Both families are written at the end, so a repeater missing either one is rejected with
		// InvalidOperationException.
		if ( ! repeaterInstance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<IAxis> axisPositionFamily) ||
			 ! repeaterInstance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<IRepeatAlongAxisParameters> repeatParamsFamily))
			throw new InvalidOperationException("Invalid repeater product");
		
		// Stays zero on the linear path, because GetLinearObjectTransformation discards the
		// distance it is given.
		var beginOffsetValue = Distance.Zero;
		TransformationMatrix transformation;
		if ( repeatingProduct.TryGetPredefinedFacade(out ILinearVolume linearObject) )
			transformation = GetLinearObjectTransformation(productTransformation, linearObject, productAxis);
		else
		{
			transformation = GetNonLinearObjectTransformation(productTransformation, productAxis, out beginOffsetValue);
		}
		axisPositionFamily
			.EditableFacade()
			.SetProperty((IAxis axis) => axis.BeginOffset, beginOffsetValue);
		repeatParamsFamily
			.EditableFacade()
			.SetProperty(repeatParams => repeatParams.Transformation, transformation);
	}

	private static TransformationMatrix GetLinearObjectTransformation(
		TransformationMatrix modelTransformation, 
		ILinearVolume linearVolume,  
		IAxis axis)
	{
		// Combines the product placement with the volume's own transformation to get the object's
		// frame in model space.
		TransformationMatrix linearObjTransformation = modelTransformation * linearVolume.Transformation;
		// The out distance is discarded here, which is why linear objects keep a zero begin
		// offset.
		TransformationMatrix axisTransformation = TransitionMatrixFinder.GetTransitionMatrixFromAxisNearestPoint(
			linearObjTransformation, axis.TraceSegmentInterpolation, axis.InterpolationPoints,
			out Distance _);
		// This is the axis frame at distance zero, used only for its X and Z directions.
		TransformationMatrix transformationAxisPoint = PositionOnAxisHelper.CalculateTransformation(axis.TraceSegmentInterpolation, axis.InterpolationPoints, Meter.Zero);
		Vector3 linearObjectXAxis = linearObjTransformation.XAxis;
		Vector3 beginPointXAxis = transformationAxisPoint.XAxis;
		Vector3 beginPointZAxis =  transformationAxisPoint.ZAxis;
		// Signed angle from the object's X axis to the start frame's X axis, measured about the
		// start frame's Z axis.
		Angle angle = linearObjectXAxis.AngleTo(beginPointXAxis, beginPointZAxis);
		TransformationMatrix rotatedAxisPoint =
			TransformationMatrix.Identity.RotateCoordinateSystem(Vector3.ZAxis, angle);
		// Keeps only the translation of the nearest-point frame, with unit world axes, and then
		// applies the rotation about Z, so the orientation of the nearest-point frame itself is
		// dropped.
		return new 
			TransformationMatrix(axisTransformation.Translation, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis) * 
			rotatedAxisPoint;
	}

	/// <summary>
	/// Delegates fully to the transition-matrix finder, which also supplies the begin offset
	/// through its out parameter.
	/// </summary>
	private static TransformationMatrix GetNonLinearObjectTransformation(TransformationMatrix productTransformation,
		IAxis axis, out Distance beginOffset) 
		=> TransitionMatrixFinder.GetTransitionMatrixFromAxisNearestPoint(productTransformation,
			axis.TraceSegmentInterpolation,
			axis.InterpolationPoints, out beginOffset);
}

/*
 * Builds the per-variant view model for an automatic trace route. It keeps the route and its
 * length, counts the route's joint elements, and builds product summaries for straight elements,
 * reducers, right-angle elbows, other elbows, tees and crosses. The private constructor computes
 * all of these once, and they do not change afterwards. Instances come only from two factories:
 * one stores an index into variant preview data, the other stores an error text.
 * TryGetVariantPreviewDataIndex then reports which of the two the variant has.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Geometry.Axes;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels
{
    internal sealed class AutomaticTraceVariantViewModel
    {
        /// <summary>
        /// Exactly one of these two fields is set, depending on which factory built the instance;
        /// the other stays null.
        /// </summary>
        private readonly int? _variantPreviewDataIndex;
        private readonly string? _variantPreviewError;

        /// <summary>
        /// The constructor does not check its arguments for null; the factories do that before
        /// calling it.
        /// </summary>
        private AutomaticTraceVariantViewModel(AutomaticTraceRoute traceRoute, RouteTraceInfo routeTraceInfo,
            Distance traceLength, int? variantPreviewDataIndex, string? variantPreviewError)
        {
            _variantPreviewDataIndex = variantPreviewDataIndex;
            _variantPreviewError = variantPreviewError;

            TraceRoute = traceRoute;
            TraceLength = traceLength;

            JointElementsCount = CountJointElements(traceRoute);

            StraightElementProductsSummary = new AutomaticTraceElementProductsSummary(traceRoute, routeTraceInfo,
                element => element.IsStraightElement());

            // Each joint summary uses a predicate over the typed joint element;
            // NewJointElementProductsSummary first filters out route elements that are not joints.
            ReducerProductsSummary = NewJointElementProductsSummary(traceRoute, routeTraceInfo, element =>
                element.JointElementType == JointElementType.Reducer);
            // The two elbow summaries use complementary tests, so each elbow is counted in exactly
            // one of them. A 90° elbow goes to the right-angle summary, while a 45° elbow goes to
            // the non-right-angle summary.
            RightAngleElbowProductsSummary = NewJointElementProductsSummary(traceRoute, routeTraceInfo, element =>
                element.JointElementType == JointElementType.Elbow && IsHalfPiAngle(element.JointElement.Angle));
            NonRightAngleElbowProductsSummary = NewJointElementProductsSummary(traceRoute, routeTraceInfo, element =>
                element.JointElementType == JointElementType.Elbow && !IsHalfPiAngle(element.JointElement.Angle));
            TeeProductsSummary = NewJointElementProductsSummary(traceRoute, routeTraceInfo, element =>
                element.JointElementType == JointElementType.Tee);
            CrossProductsSummary = NewJointElementProductsSummary(traceRoute, routeTraceInfo, element =>
                element.JointElementType == JointElementType.Cross);
        }

        public AutomaticTraceRoute TraceRoute { get; }

        public Distance TraceLength { get; }

        public int JointElementsCount { get; }

        public AutomaticTraceElementProductsSummary StraightElementProductsSummary { get; }

        public AutomaticTraceElementProductsSummary ReducerProductsSummary { get; }

        public AutomaticTraceElementProductsSummary RightAngleElbowProductsSummary { get; }

        public AutomaticTraceElementProductsSummary NonRightAngleElbowProductsSummary { get; }

        public AutomaticTraceElementProductsSummary TeeProductsSummary { get; }

        public AutomaticTraceElementProductsSummary CrossProductsSummary { get; }

        public static AutomaticTraceVariantViewModel CreateWithVariantPreviewData(AutomaticTraceRoute traceRoute,
            RouteTraceInfo routeTraceInfo, Distance traceLength, int variantPreviewDataIndex)
        {
            Guard.ThrowIf.Argument.IsNull(traceRoute, nameof(traceRoute));
            Guard.ThrowIf.Argument.IsNull(routeTraceInfo, nameof(routeTraceInfo));

            return new AutomaticTraceVariantViewModel(traceRoute, routeTraceInfo, traceLength, variantPreviewDataIndex,
                null);
        }

        public static AutomaticTraceVariantViewModel CreateWithoutVariantPreviewData(AutomaticTraceRoute traceRoute,
            RouteTraceInfo routeTraceInfo, Distance traceLength, string variantPreviewError)
        {
            Guard.ThrowIf.Argument.IsNull(traceRoute, nameof(traceRoute));
            Guard.ThrowIf.Argument.IsNull(routeTraceInfo, nameof(routeTraceInfo));
            // The error text must not be null, because a null error together with a null index
            // would make TryGetVariantPreviewDataIndex return false while its NotNullWhen(false)
            // out value is still null.
            Guard.ThrowIf.Argument.IsNull(variantPreviewError, nameof(variantPreviewError));

            return new AutomaticTraceVariantViewModel(traceRoute, routeTraceInfo, traceLength, null,
                variantPreviewError);
        }

        public bool TryGetVariantPreviewDataIndex(out int variantPreviewDataIndex,
            [NotNullWhen(false)] out string? variantPreviewError)
        {
            // When the variant has no preview data, the out index is -1 and the out error holds
            // the text passed to the factory.
            variantPreviewDataIndex = _variantPreviewDataIndex.GetValueOrDefault(-1);
            variantPreviewError = _variantPreviewError;
            // Returns true only when an index is stored and no error is set. The factories make
            // this true exactly for variants created with preview data.
            return _variantPreviewDataIndex.HasValue && _variantPreviewError == null;
        }

        private static int CountJointElements(AutomaticTraceRoute traceRoute)
        {
            var jointElementsCount = 0;

            // Counts the elements that report IsJointElement; an empty route gives 0.
            foreach (var _ in traceRoute.Elements.Where(element => element.IsJointElement()))
            {
                jointElementsCount++;
            }

            return jointElementsCount;
        }

        private static AutomaticTraceElementProductsSummary NewJointElementProductsSummary(
            AutomaticTraceRoute traceRoute, RouteTraceInfo routeTraceInfo,
            Predicate<TypedJointElement> jointElementSelector)
        {
            // The && short-circuits, so the selector runs only when TryGetJointElement succeeds.
            // Non-joint elements are never passed to the selector and are always excluded.
            return new AutomaticTraceElementProductsSummary(traceRoute, routeTraceInfo,
                element => element.TryGetJointElement(out var jointElement) && jointElementSelector(jointElement));
        }

        private static bool IsHalfPiAngle(Angle angle)
        {
            // Compares with tolerance Angle.Epsilon, so values that are close to half pi still
            // count as right angles.
            return angle.Equals(Angle.HalfPi, Angle.Epsilon);
        }
    }
}

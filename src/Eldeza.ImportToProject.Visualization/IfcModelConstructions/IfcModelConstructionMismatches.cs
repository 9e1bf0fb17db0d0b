/*
 * Finds, for an unaligned imported level or building, the closest compared product-tree
 * construction that could be its counterpart, and explains in a localized text how the two differ.
 * TryFind moves the imported placement into product-tree coordinates through the alignment,
 * measures the translation offset in meters to each compared construction, filters the candidates
 * with IsPair and keeps the nearest by 3D distance. DescribeReason then reports that offset or,
 * when the positions match within epsilon, the largest axis turn. Construction parts never yield a
 * mismatch.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ImportToProject.Visualization.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using ModelConstructionKind = Eldeza.ModelsRepository.BasicData.Constructions.ConstructionKind;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions
{
    internal static class IfcModelConstructionMismatches
    {
        /// <summary>
        /// Tolerance in meters for every position comparison here.
        /// </summary>
        private static readonly double EpsilonInMeters = ValueObjectsAccess.Meter.ValueInMeter(Prisarix.Common.InternationalSystemOfUnits.Meter.Epsilon);

        /// <summary>
        /// Up to four decimals; the zero section prints a tiny value such as -0.00001 as 0 rather
        /// than -0.
        /// </summary>
        private const string MetersFormat = "0.####;-0.####;0";
        /// <summary>
        /// Three significant digits, e.g. 12.3456 prints as 12.3.
        /// </summary>
        private const string DegreesFormat = "G3";
        private const string OffsetSeparator = "; ";

        [SuppressMessage("Design", "PH_P003:Redundant assignment", Justification = "Out-var false case")]
        public static bool TryFind(
            IfcModelConstructionUnalignedNode unalignedNode,
            IfcModelConstructionAlignment alignment,
            out IfcModelConstructionMismatch mismatch)
        {
            Guard.ThrowIf.Argument.IsNull(unalignedNode);
            Guard.ThrowIf.Argument.IsNull(alignment);

            // Assigned before any early return, because out parameters must be set on every path.
            mismatch = default;

            IfcModelImportedConstruction construction = unalignedNode.Node.Construction;
            ModelConstructionKind kind = construction.Kind;
            if (kind == ModelConstructionKind.ConstructionPart)
                return false;

            // The alignment placement times the construction's own placement gives the imported
            // node's placement in product-tree coordinates.
            TransformationMatrix importedPlacement = alignment.ImportedTreePlacementInProductTree * construction.Placement;

            // Stays default until a candidate qualifies; the IsValid check below decides whether
            // one was found.
            IfcModelConstructionProductTree.Node closest = default;
            double closestDistance = double.PositiveInfinity;

            foreach (IfcModelConstructionProductTree.Node compared in unalignedNode.ComparedConstructions)
            {
                Offset offset = GetOffset(importedPlacement, compared.Construction);
                if (!IsPair(kind, alignment, compared, offset))
                    continue;

                // The comparison is strict, so on equal distance the first candidate in
                // enumeration order is kept.
                if (offset.InSpace < closestDistance)
                {
                    closest = compared;
                    closestDistance = offset.InSpace;
                }
            }

            if (!closest.IsValid)
                return false;

            mismatch = new IfcModelConstructionMismatch(closest, DescribeReason(kind, importedPlacement, closest.Construction));
            return true;
        }

        private static bool IsPair(ModelConstructionKind kind, IfcModelConstructionAlignment alignment,
            IfcModelConstructionProductTree.Node compared, Offset offset)
        {
            // A level pairs only with constructions at the same height within epsilon; a building
            // pairs with any compared node the alignment does not use yet. Construction parts were
            // already filtered out by TryFind.
            return kind switch
            {
                ModelConstructionKind.Level => Math.Abs(offset.Z) <= EpsilonInMeters,
                ModelConstructionKind.Building => !alignment.IsUsed(compared),
                _ => throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(ModelConstructionKind)),
            };
        }

        private static string DescribeReason(ModelConstructionKind kind, TransformationMatrix nodePlacement,
            IfcModelConstructionInfo construction)
        {
            Offset offset = GetOffset(nodePlacement, construction);

            // A position difference takes precedence, and the turn is described only when the
            // positions match within epsilon.
            if (offset.InSpace > EpsilonInMeters)
                return Strings.IfcModelConstructionReasonOffset(FormatOffset(offset));

            string turn = FormatTurn(nodePlacement, construction.Placement);
            return kind switch
            {
                ModelConstructionKind.Level => Strings.IfcModelConstructionReasonLevelTurned(turn),
                ModelConstructionKind.Building => Strings.IfcModelConstructionReasonBuildingTurned(turn),
                _ => throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(ModelConstructionKind)),
            };
        }

        private static string FormatOffset(Offset offset)
        {
            string text = FormatMeters(offset.X) + OffsetSeparator + FormatMeters(offset.Y);
            // Z is shown when the height differs, or when the plan offset is negligible, so the
            // text still shows the difference: (1.2, 0, 0) prints "1.2; 0" and (0, 0, 3) prints
            // "0; 0; 3".
            if (Math.Abs(offset.Z) > EpsilonInMeters || offset.InPlan <= EpsilonInMeters)
                text += OffsetSeparator + FormatMeters(offset.Z);

            return text;
        }

        private static string FormatMeters(double meters) => meters.ToString(MetersFormat, System.Globalization.CultureInfo.CurrentCulture);

        private static string FormatTurn(TransformationMatrix nodePlacement, TransformationMatrix constructionPlacement)
        {
            // Largest of the three axis angles: a 90 degree turn about Z gives 90 for the X and Y
            // axes and 0 for Z, so it prints 90.
            double angle = Math.Max(GetAngleInDegrees(nodePlacement.XAxis(), constructionPlacement.XAxis()),
                Math.Max(GetAngleInDegrees(nodePlacement.YAxis(), constructionPlacement.YAxis()),
                    GetAngleInDegrees(nodePlacement.ZAxis(), constructionPlacement.ZAxis())));

            return angle.ToString(DegreesFormat, System.Globalization.CultureInfo.CurrentCulture);
        }

        private static double GetAngleInDegrees(Vector3 first, Vector3 second)
        {
            return ValueObjectsAccess.Radian.ValueInDegree(first.AngleTo(second).Radian);
        }

        private static Offset GetOffset(TransformationMatrix nodePlacement, IfcModelConstructionInfo construction)
        {
            // Only translations are compared, as target minus node, so a positive X means the
            // compared construction lies further along +X.
            Position3D node = nodePlacement.Translation;
            Position3D target = construction.Placement.Translation;

            return new Offset(
                ValueObjectsAccess.Meter.ValueInMeter(target.X - node.X),
                ValueObjectsAccess.Meter.ValueInMeter(target.Y - node.Y),
                ValueObjectsAccess.Meter.ValueInMeter(target.Z - node.Z));
        }

        private readonly record struct Offset(double X, double Y, double Z)
        {
            /// <summary>
            /// An offset of (3, 4, 12) gives InSpace 13 and InPlan 5.
            /// </summary>
            internal double InSpace => Math.Sqrt(X * X + Y * Y + Z * Z);

            internal double InPlan => Math.Sqrt(X * X + Y * Y);
        }
    }
}

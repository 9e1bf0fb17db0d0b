using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Общие методы сравнения размещений графики конструкций.
    /// </summary>
    public static class ConstructionPlacements
    {
        /// <summary>Допуск сравнения размещений графики конструкций.</summary>
        private static readonly double EpsilonForVector3 = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);

        /// <summary>
        /// Определяет совпадение размещения с эталонным размещением конструкции с точностью до допустимой погрешности.
        /// </summary>
        /// <param name="placement"> Проверяемое размещение графики конструкции. </param>
        /// <param name="targetPlacement"> Эталонное размещение графики конструкции. </param>
        public static bool AlignsWith(TransformationMatrix placement, TransformationMatrix targetPlacement)
        {
            // Translation is compared with the Meter tolerance, while axes are compared as plain
            // vectors using the same tolerance converted to a number in meters.
            Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));
            Guard.ThrowIf.Argument.IsNull(targetPlacement, nameof(targetPlacement));

            return placement.Translation.Equals(targetPlacement.Translation, Meter.Epsilon)
                && placement.XAxis.Equals(targetPlacement.XAxis, EpsilonForVector3)
                && placement.YAxis.Equals(targetPlacement.YAxis, EpsilonForVector3)
                && placement.ZAxis.Equals(targetPlacement.ZAxis, EpsilonForVector3);
        }

        /// <summary>
        /// Размещение владельца, при котором вставка с размещением <paramref name="insertionPlacement"/> во владельце
        /// оказывается в <paramref name="targetPlacement"/>.
        /// </summary>
        /// <param name="insertionPlacement"> Размещение вставки относительно владельца. </param>
        /// <param name="targetPlacement"> Размещение, которое должна занять вставка. </param>
        public static TransformationMatrix GetOwnerPlacementPuttingInsertionAt(TransformationMatrix insertionPlacement,
            TransformationMatrix targetPlacement)
        {
            Guard.ThrowIf.Argument.IsNull(insertionPlacement, nameof(insertionPlacement));
            Guard.ThrowIf.Argument.IsNull(targetPlacement, nameof(targetPlacement));

            return targetPlacement * insertionPlacement.Inverse();
        }
    }
}

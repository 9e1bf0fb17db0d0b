using System;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Eldeza.Constructions.ClientCommands.Resources;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
    /// <summary>
    /// Вид сверху на положения прежнего и нового корня: координаты и углы двух прямоугольников
    /// в пикселях области рисования <see cref="Width"/> × <see cref="Height"/> и подпись
    /// смещения в плане.
    /// </summary>
    public sealed class PlanSketch
    {
        public const double Width = 250.0;

        public const double Height = 120.0;

        private const double Padding = 36.0;

        // Сдвиг общей точки вниз, когда обе установки совпали в плане.
        private const double SinglePointDrop = 8.0;

        private PlanSketch(
            (double x, double y) wasPoint,
            double wasRotation,
            (double x, double y) becomesPoint,
            double becomesRotation,
            bool isSamePlace,
            bool isShiftedInPlan,
            string legendText)
        {
            (WasX, WasY) = wasPoint;
            // Canvas Y grows downward, so a counterclockwise angle in plan becomes a negated angle
            // on screen.
            WasAngle = -wasRotation;
            (BecomesX, BecomesY) = becomesPoint;
            BecomesAngle = -becomesRotation;
            IsSamePlace = isSamePlace;
            IsShiftedInPlan = isShiftedInPlan;
            LegendText = legendText;
        }

        /// <summary>X прежнего прямоугольника в пикселях холста.</summary>
        public double WasX { get; }

        /// <summary>Y прежнего прямоугольника в пикселях холста; растёт вниз.</summary>
        public double WasY { get; }

        /// <summary>Угол прежнего прямоугольника в градусах.</summary>
        public double WasAngle { get; }

        public double BecomesX { get; }

        public double BecomesY { get; }

        /// <summary>Угол нового прямоугольника в градусах.</summary>
        public double BecomesAngle { get; }

        /// <summary>Точка и вращение обоих совпали.</summary>
        public bool IsSamePlace { get; }

        /// <summary>Две точки разведены в плане.</summary>
        public bool IsShiftedInPlan { get; }

        /// <summary>
        /// Подпись для области рисования: смещение в миллиметрах или подпись вида сверху
        /// при совпавшей точке.
        /// </summary>
        public string LegendText { get; }

        /// <summary>
        /// Собирает проекции обеих установок так, что середина между ними стоит в центре
        /// области рисования, а масштаб вписывает смещение в поле с отступами.
        /// </summary>
        /// <param name="wasPlacement">Положение прежнего корня.</param>
        /// <param name="becomesPlacement">Положение корня, который встал на его место.</param>
        internal static PlanSketch Create(TransformationMatrix wasPlacement, TransformationMatrix becomesPlacement)
        {
            Guard.ThrowIf.Argument.IsNull(wasPlacement, nameof(wasPlacement));
            Guard.ThrowIf.Argument.IsNull(becomesPlacement, nameof(becomesPlacement));

            Position3D wasTranslation = wasPlacement.Translation;
            Position3D becomesTranslation = becomesPlacement.Translation;
            double wasRotation = PlanPlacements.GetRotationInDegrees(wasPlacement);
            double becomesRotation = PlanPlacements.GetRotationInDegrees(becomesPlacement);
            // The shift is rounded to whole millimetres before it is compared and shown, so the
            // caption and the same-point check use the same number.
            double shift = Math.Round(
                ReplacementShiftTexts.GetPlanDistanceInMillimeters(wasTranslation, becomesTranslation),
                MidpointRounding.AwayFromZero);

            // A shift under 1 mm after rounding counts as the same point. This also keeps the
            // extents below from both being zero.
            if (shift < 1.0)
            {
                // Обе установки в одной точке: рисуются в общем центре, различаясь только вращением.
                var sameCenter = (Width / 2.0, Height / 2.0 + SinglePointDrop);
                // The two rotations are compared after rounding their difference, so tiny angle
                // noise still counts as the same place.
                bool isSamePlace = ReplacementShiftTexts.RoundDegrees(becomesRotation - wasRotation) == 0.0;

                return new PlanSketch(sameCenter, wasRotation, sameCenter, becomesRotation, isSamePlace, false, Strings.ReplaceRootPlanTopView);
            }
            double wasXMillimeters = ValueObjectsAccess.Meter.ValueInMillimeter(wasTranslation.X);
            double wasYMillimeters = ValueObjectsAccess.Meter.ValueInMillimeter(wasTranslation.Y);
            double becomesXMillimeters = ValueObjectsAccess.Meter.ValueInMillimeter(becomesTranslation.X);
            double becomesYMillimeters = ValueObjectsAccess.Meter.ValueInMillimeter(becomesTranslation.Y);
            // One extent can be zero when the shift is along a single axis. Its ratio is then
            // infinite, and Min picks the other one.
            double extentWidth = Math.Abs(becomesXMillimeters - wasXMillimeters);
            double extentHeight = Math.Abs(becomesYMillimeters - wasYMillimeters);
            // The drawing area is 250 - 72 = 178 px wide and 120 - 72 = 48 px high.
            double drawRectangleWidth = Width - 2 * Padding;
            double drawRectangleHeight = Height - 2 * Padding;
            // One scale is used for both axes, so the plan is not distorted. A 1000 mm shift along
            // X gives 0.178 px per mm.
            double scale = Math.Min(drawRectangleWidth / extentWidth, drawRectangleHeight / extentHeight);
            double rectangleCenterX = (wasXMillimeters + becomesXMillimeters) / 2.0;
            double rectangleCenterY = (wasYMillimeters + becomesYMillimeters) / 2.0;
            (double x, double y) wasPoint = (125.0 + (wasXMillimeters - rectangleCenterX) * scale, 60.0 - (wasYMillimeters - rectangleCenterY) * scale);
            (double x, double y) becomesPoint = (125.0 + (becomesXMillimeters - rectangleCenterX) * scale, 60.0 - (becomesYMillimeters - rectangleCenterY) * scale);

            string measuredStep = ReplacementShiftTexts.FormatMillimeters(shift);

            return new PlanSketch(wasPoint, wasRotation, becomesPoint, becomesRotation, false, true, string.Format(Strings.ReplaceRootPlanShift, measuredStep));
        }
    }
}

/*
 * Formats unit-bearing value objects as text in a unit that the caller names. Lengths, angles and
 * speeds go through ValueObjectsToDoubleHelper.TryEvaluate. Pressure accepts only pascals, and
 * volumetric flow looks up a converter by its volume and time units. Positions, transformation
 * matrices and colors are composed from those pieces and from Strings templates. An unknown unit
 * throws ArgumentException, and the numbers formatted here use the "0.###;-0.###;0" pattern.
 */
using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    internal static class ToStringHelper
    {
        /// <summary>
        /// Keys are exact, case-sensitive pairs, so ("M3", "s") is not found. The pressure unit
        /// check, by contrast, ignores case.
        /// </summary>
        private static readonly
            IReadOnlyDictionary<(string Volume, string Time), Func<CubicMeterPerSecond, double>> VolumetricFlowFuncs =
                new Dictionary<ValueTuple<string, string>, Func<CubicMeterPerSecond, double>>
                {
                    [("m3", "s")] = ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerSecond,
                    [("m3", "h")] = ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerHour,
                    [("mm3", "h")] = ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMillimeterPerHour,
                    [("mm3", "s")] = ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMillimeterPerSecond,
                };

        public static string GetStringFromMeter(Meter meter, string dimension)
        {
            ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            if (ValueObjectsToDoubleHelper.TryEvaluate(meter, dimension, out double result))
            {
                // The format keeps at most three decimals and drops trailing zeros, using the
                // current culture's decimal separator. For example, 1.23456 gives "1.235" and -0.5
                // gives "-0.5". Both 0 and values that round to zero, such as 0.0001, give "0".
                return result.ToString("0.###;-0.###;0");
            }

            throw new ArgumentException($"Incorrect dimension for {typeof(Meter)} - {dimension}");
        }

        public static string GetStringFromAngle(Angle angle, string dimension)
        {
            ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            if (ValueObjectsToDoubleHelper.TryEvaluate(angle, dimension, out double result))
            {
                return result.ToString("0.###;-0.###;0");
            }

            throw new ArgumentException($"Incorrect dimension for {typeof(Angle)} - {dimension}");
        }

        public static string GetStringFromColor(Color value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            // IsByLayer is rendered as the Yes or No resource text. The channels reach the
            // template in the order alpha, blue, flag, green, red.
            return Strings.ColorDescription(value.Alpha, value.Blue, BoolToStringConverter.Convert(value.IsByLayer), value.Green, value.Red);
        }

        public static string GetStringFromPressure(Pressure value, string dimension)
        {
            ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // Only "pa" is accepted, in any letter case.
            if (string.Equals(dimension, "pa", StringComparison.OrdinalIgnoreCase))
            {
                return ValueObjectsAccess.Pascal.ValueInPascal(value.Pascal).ToString("0.###;-0.###;0");
            }

            throw new ArgumentException($"Incorrect dimension for {typeof(Pressure)} - {dimension}");
        }

        public static string GetStringFromSpeed(Speed value, string lengthDimension, string timeDimension)
        {
            ThrowIf.Argument.IsNull(timeDimension, nameof(timeDimension));
            ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            // The speed is evaluated from its MeterPerSecond value with separate length and time
            // units.
            if (ValueObjectsToDoubleHelper.TryEvaluate(value.MeterPerSecond, lengthDimension, timeDimension, out double result))
            {
                return result.ToString("0.###;-0.###;0");
            }

            throw new ArgumentException($"Incorrect dimension for {typeof(Speed)} - {lengthDimension}, {timeDimension}");
        }

        public static string GetStringFromPosition3D(Position3D value, string dimension)
        {
            ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // All three coordinates use the same unit, so an unknown unit throws on X before Y and
            // Z are tried. A typical result is "X: 1.5, Y: 0, Z: -2".
            string x = GetStringFromMeter(value.X, dimension);
            string y = GetStringFromMeter(value.Y, dimension);
            string z = GetStringFromMeter(value.Z, dimension);
            return $"X: {x}, Y: {y}, Z: {z}";
        }

        public static string GetStringFromTransformationMatrix(
            TransformationMatrix value,
            string lengthDimension,
            string angleDimension)
        {
            ThrowIf.Argument.IsNull(angleDimension, nameof(angleDimension));
            ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            ThrowIf.Argument.IsNull(value, nameof(value));
            // Rotation is taken as Euler angles extracted from the matrix, and translation as
            // three lengths. The lengths are formatted first, so an unknown length unit throws
            // before the angle unit is checked.
            EulerAngles.Extract(value, out Angle angleX, out Angle angleY, out Angle angleZ);
            string x = GetStringFromMeter(value.Translation.X, lengthDimension);
            string y = GetStringFromMeter(value.Translation.Y, lengthDimension);
            string z = GetStringFromMeter(value.Translation.Z, lengthDimension);
            string ax = GetStringFromAngle(angleX, angleDimension);
            string ay = GetStringFromAngle(angleY, angleDimension);
            string az = GetStringFromAngle(angleZ, angleDimension);
            // The template receives the values interleaved per axis: each translation followed by
            // its angle.
            return Strings.Transformation(x, ax, y, ay, z, az);
        }

        public static string GetStringFromVolumetricFlow(
            VolumetricFlow value,
            string volumeDimension,
            string timeDimension)
        {
            ThrowIf.Argument.IsNull(timeDimension, nameof(timeDimension));
            ThrowIf.Argument.IsNull(volumeDimension, nameof(volumeDimension));
            // Each unit pair selects exactly one conversion, for example ("m3", "h") picks
            // ValueInCubicMeterPerHour. Any pair not listed in the table throws below.
            if (VolumetricFlowFuncs.TryGetValue((volumeDimension, timeDimension), out Func<CubicMeterPerSecond, double>? func))
            {
                return func(value.CubicMeterPerSecond).ToString("0.###;-0.###;0");
            }

            throw new ArgumentException(
                $"Incorrect dimension for {typeof(CubicMeterPerSecond)} - {volumeDimension}, {timeDimension}");
        }
    }
}

/*
 * Wraps one SpeedPressurePair as an editable object with nullable Speed and Pressure properties.
 * Each setter ignores null. Otherwise it replaces the held pair with a new one that keeps the
 * other component, so GetValue returns the pair from the latest edit. ToString formats pressure
 * and speed as numbers with up to three decimals and inserts them, with pascal and
 * metre-per-second labels, into a resource string.
 */
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    /// <summary>
    /// Represents speed pressure pair collection object.
    /// </summary>
    public sealed class SpeedPressurePairCollectionObject : CollectionObjectBase<SpeedPressurePair>
    {
        /// <summary>
        /// <see cref="SpeedPressurePair"/>.
        /// </summary>
        private SpeedPressurePair _speedPressurePair;

        /// <summary>
        /// Initializes new instance of <see cref="SpeedPressurePairCollectionObject"/> class.
        /// </summary>
        /// <param name="speedPressurePair"><see cref="SpeedPressurePair"/>.</param>
        public SpeedPressurePairCollectionObject(SpeedPressurePair speedPressurePair)
        {
            // The null check keeps the field non-null, which both getters and GetValue rely on
            // because they dereference it without checking.
            Guard.ThrowIf.Argument.IsNull(speedPressurePair, nameof(speedPressurePair));

            _speedPressurePair = speedPressurePair;
        }

        /// <summary>
        /// Gets or sets speed.
        /// </summary>
        public Speed? Speed
        {
            get => _speedPressurePair.Speed;
            set
            {
                if (!value.HasValue)
                    return;

                var speed = value.Value;
                // The pair is rebuilt rather than changed in place, and the pressure is carried
                // over from the current pair, so setting speed 3 on the pair (1, 50) gives (3,
                // 50).
                _speedPressurePair = new SpeedPressurePair(speed, _speedPressurePair.Pressure);
            }
        }

        /// <summary>
        /// Gets or sets pressure.
        /// </summary>
        public Pressure? Pressure
        {
            get => _speedPressurePair.Pressure;
            set
            {
                if (!value.HasValue)
                    return;

                var pressure = value.Value;
                _speedPressurePair = new SpeedPressurePair(_speedPressurePair.Speed, pressure);
            }
        }

        /// <inheritdoc />
        public override SpeedPressurePair GetValue() => _speedPressurePair;

        /// <inheritdoc />
        public override string ToString()
        {
            var pressure = Format(Pressure);
            var speed = Format(Speed);

            return Eldeza.ValueObjectsFormat.Resources.Strings.SpeedPressurePairValue(pressure, Eldeza.ValueObjectsFormat.Resources.Strings.Pa, speed, Eldeza.ValueObjectsFormat.Resources.Strings.MeterPerSecond);
        }

        /// <summary>
        /// Null gives an empty string. Otherwise the format has positive, negative and zero
        /// sections and prints at most three decimals: 2.34567 becomes "2.346", and -0.0001, which
        /// rounds to zero, prints as "0" rather than "-0".
        /// </summary>
        private static string Format(Speed? speed)
        {
            if (!speed.HasValue)
                return string.Empty;

            return ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond(speed.Value.MeterPerSecond).ToString("0.###;-0.###;0");
        }

        private static string Format(Pressure? pressure)
        {
            if (!pressure.HasValue)
                return string.Empty;

            return ValueObjectsAccess.Pascal.ValueInPascal(pressure.Value.Pascal).ToString("0.###;-0.###;0");
        }
    }
}

/*
 * Exposes a Vector3 as three nullable double properties, one per component. Getters read the
 * cached vector and pass each component through Round(3). Setters ignore null and give the base
 * class two delegates: one rebuilds the vector with a single component replaced, the other builds
 * a vector with the other two components at zero. ToString prints the three values with up to
 * three decimals into a resource string.
 */
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using Eldeza.Windows.Input;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    /// <summary>
    /// Represents vector 3 object.
    /// </summary>
    public sealed class Vector3Object : SingleObjectBaseStruct<Vector3>
    {
        /// <summary>
        /// Initializes new instance of <see cref="Vector3Object"/> class.
        /// </summary>
        /// <param name="propertyDescription"><see cref="IPropertyDescription"/>.</param>
        /// <param name="value"><see cref="Vector3"/>.</param>
        public Vector3Object(IPropertyDescription propertyDescription, Vector3? value) : 
            base(propertyDescription, value)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
        }
		
        /// <summary>
        /// Gets or sets x coordinate.
        /// </summary>
        public double? XCoordinate
        {
            // Null when no vector is cached; the null-conditional operator stops before Round is
            // called.
            get => GetCachedObject()?.X.Round(3);
            set
            {
                if (!value.HasValue) return;

                var newValue = value.Value;
                // Replacing X keeps Y and Z from the vector passed in; with no vector to start
                // from, setting X to 4 gives (4, 0, 0).
                SetDescriptionObjectOrPartiallyDefault(v => new Vector3(newValue, v.Y, v.Z),
                    () => new Vector3(newValue, 0, 0));
            }
        }

        /// <summary>
        /// Gets or sets y coordinate.
        /// </summary>
        public double? YCoordinate
        {
            get => GetCachedObject()?.Y.Round(3);
            set
            {
                if (!value.HasValue) return;

                var newValue = value.Value;
                // Same pattern for Y: setting 5 with no vector gives (0, 5, 0).
                SetDescriptionObjectOrPartiallyDefault(v => new Vector3(v.X, newValue, v.Z),
                    () => new Vector3(0, newValue, 0));
            }
        }

        /// <summary>
        /// Gets or sets z coordinate.
        /// </summary>
        public double? ZCoordinate
        {
            get => GetCachedObject()?.Z.Round(3);
            set
            {
                if (!value.HasValue) return;

                var newValue = value.Value;
                SetDescriptionObjectOrPartiallyDefault(v => new Vector3(v.X, v.Y, newValue),
                    () => new Vector3(0, 0, newValue));
            }
        }
		
        /// <inheritdoc />
        public override string ToString()
        {
            // A null coordinate formats as an empty string in interpolation, so a missing vector
            // gives three empty slots; otherwise values print with up to three decimals.
            var x = $"{XCoordinate:0.###;-0.###;0}";
            var y = $"{YCoordinate:0.###;-0.###;0}";
            var z = $"{ZCoordinate:0.###;-0.###;0}";

            return Eldeza.ValueObjectsFormat.Resources.Strings.Vector3Values(x, y, z);
        }
    }
}

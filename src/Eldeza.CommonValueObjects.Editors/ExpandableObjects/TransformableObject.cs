/*
 * Presents a TransformationMatrix as six nullable properties for editing: three translation
 * coordinates and three rotation angles. Getters read the cached matrix from the base class and
 * return null when there is none. Each setter ignores null and gives the base class two delegates:
 * one rebuilds from a matrix it is handed, the other builds a matrix from nothing. Position
 * setters keep the axes and the other coordinates, while rotation setters take new axes from
 * EulerAngles.From. ToString prints positions through ValueInMillimeter and angles through
 * ValueInDegree.
 */
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System.Linq.Expressions;
using Eldeza.Windows.Input;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    /// <summary>
    /// Represents transformable object.
    /// </summary>
    public sealed class TransformableObject : SingleObjectBaseClass<TransformationMatrix>
    {
        /// <summary>
        /// Initializes new instance of <see cref="TransformableObject"/> class.
        /// </summary>
        /// <param name="propertyDescription"><see cref="IPropertyDescription"/>.</param>
        /// <param name="value"><see cref="TransformationMatrix"/>.</param>
        public TransformableObject(IPropertyDescription propertyDescription, TransformationMatrix value) :
            base(propertyDescription, value)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
        }
		
        /// <summary>
        /// Gets or sets x position.
        /// </summary>
        public Meter? XPosition
        {
            // Returns null when GetCachedObject returns null, which ToString then prints as an
            // empty string; otherwise it returns the translation's X.
            get => GetCachedObject()?.Translation.X;
            set
            {
                // A null entry leaves the matrix untouched.
                if (!value.HasValue) return;

                var newValue = value.Value;
                SetDescriptionObjectOrPartiallyDefault(
                    m =>
                    {
                        // Only the X translation changes; Y, Z and all three axes come from the
                        // matrix passed to the delegate.
                        var position = new Position3D(newValue, m.Translation.Y, m.Translation.Z);
                        // The axes are copied into locals because an argument passed with the in
                        // modifier must be a variable, not a property read.
                        var xAxis = m.XAxis;
                        var yAxis = m.YAxis;
                        var zAxis = m.ZAxis;
                        return new TransformationMatrix(in position, in xAxis, in yAxis, in zAxis);
                    },
                    () => new TransformationMatrix(new Position3D(newValue, Meter.Zero, Meter.Zero),
                        Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            }
        }

        /// <summary>
        /// Gets or sets y position.
        /// </summary>
        public Meter? YPosition
        {
            get => GetCachedObject()?.Translation.Y;
            set
            {
                if (!value.HasValue) return;

                var newValue = value.Value;
                SetDescriptionObjectOrPartiallyDefault(
                    m =>
                    {
                        // Mirrors XPosition with Y as the replaced coordinate; as there, the axes
                        // go through locals for the in arguments.
                        var position = new Position3D(m.Translation.X, newValue, m.Translation.Z);
                        Vector3 xAxis = m.XAxis;
                        Vector3 yAxis = m.YAxis;
                        Vector3 zAxis = m.ZAxis;
                        return new TransformationMatrix(in position, in xAxis, in yAxis, in zAxis);
                    },
                    () => new TransformationMatrix(new Position3D(Meter.Zero, newValue, Meter.Zero), Vector3.XAxis,
                        Vector3.YAxis, Vector3.ZAxis));
            }
        }

        /// <summary>
        /// Gets or sets z position.
        /// </summary>
        public Meter? ZPosition
        {
            get => GetCachedObject()?.Translation.Z;
            set
            {
                if (!value.HasValue) return;

                var newValue = value.Value;
                SetDescriptionObjectOrPartiallyDefault(
                    m =>
                    {
                        // Same pattern with Z replaced; the fallback below yields (0, 0,
                        // newValue).
                        var position = new Position3D(m.Translation.X, m.Translation.Y, newValue);
                        Vector3 xAxis = m.XAxis;
                        Vector3 yAxis = m.YAxis;
                        Vector3 zAxis = m.ZAxis;
                        return new TransformationMatrix(in position, in xAxis, in yAxis, in zAxis);
                    },
                    () => new TransformationMatrix(new Position3D(Meter.Zero, Meter.Zero, newValue), Vector3.XAxis,
                        Vector3.YAxis, Vector3.ZAxis));
            }
        }

        /// <summary>
        /// Gets or sets x rotation.
        /// </summary>
        public Angle? XRotation
        {
            get
            {
                var matrix = GetCachedObject();

                if (matrix == null)
                    return null;

                // The matrix is cast to TransformationMatrixStruct for EulerAngles.Extract, which
                // yields all three angles; only X is kept, so each rotation getter does its own
                // full extraction.
                EulerAngles.Extract((TransformationMatrixStruct)matrix, out Angle x, out _, out _);
                return x;
            }
            set
            {
                if (!value.HasValue) return;

                var newValue = value.Value;
                // Setting one rotation rebuilds the rotation from that single angle with the other
                // two at zero, so editing X clears any Y and Z rotation; only the translation of the
                // existing matrix is kept.
                SetDescriptionObjectOrPartiallyDefault(m =>
                    {
                        // EulerAngles.From builds the rotation struct; WithTranslation then takes
                        // only its axes and keeps m's translation.
                        TransformationMatrixStruct transformation = EulerAngles.From(newValue, Angle.Zero, Angle.Zero);
                        return WithTranslation(transformation, m);
                    },
                    () =>
                    {
                        // With no matrix, the struct from From is returned directly and converted
                        // implicitly to TransformationMatrix, so the translation is the struct's
                        // own rather than one copied from an earlier matrix.
                        TransformationMatrixStruct transformation = EulerAngles.From(newValue, Angle.Zero,
                            Angle.Zero);
                        return transformation;
                    });
            }
        }

        /// <summary>
        /// Gets or sets y rotation.
        /// </summary>
        public Angle? YRotation
        {
            get
            {
                var matrix = GetCachedObject();

                if (matrix == null)
                    return null;

                // Same extraction as XRotation, keeping only the second angle.
                EulerAngles.Extract((TransformationMatrixStruct)matrix, out _, out Angle y, out _);
                return y;
            }
            set
            {
                if (!value.HasValue) return;

                var newValue = value.Value;
                // As with X rotation, the other two angles are set to zero and only the translation
                // of the matrix argument is kept.
                SetDescriptionObjectOrPartiallyDefault(m =>
                    {
                        TransformationMatrixStruct transformation = EulerAngles.From(Angle.Zero, newValue, Angle.Zero);
                        return WithTranslation(transformation, m);
                    },
                    () =>
                    {
                        TransformationMatrixStruct transformation = EulerAngles.From(Angle.Zero, newValue,
                            Angle.Zero);
                        return transformation;
                    });
            }
        }

        /// <summary>
        /// Gets or sets z rotation.
        /// </summary>
        public Angle? ZRotation
        {
            get
            {
                var matrix = GetCachedObject();

                if (matrix == null)
                    return null;

                // Same extraction again, keeping only the third angle.
                EulerAngles.Extract((TransformationMatrixStruct)matrix, out _, out _, out Angle z);
                return z;
            }
            set
            {
                if (!value.HasValue) return;

                var newValue = value.Value;
                // As with X rotation, the other two angles are set to zero and only the translation
                // of the matrix argument is kept.
                SetDescriptionObjectOrPartiallyDefault(m =>
                    {
                        TransformationMatrixStruct transformation = EulerAngles.From(Angle.Zero, Angle.Zero, newValue);
                        return WithTranslation(transformation, m);
                    },
                    () =>
                    {
                        TransformationMatrixStruct transformation = EulerAngles.From(Angle.Zero, Angle.Zero,
                            newValue);
                        return transformation;
                    });
            }
        }
		
        /// <inheritdoc />
        public override string ToString()
        {
             // With no matrix, every getter returns null and all six slots print empty. X, Y and Z
             // rotation fill the roll, pitch and yaw slots, in that order.
             var x = Format(XPosition);
             var y = Format(YPosition);
             var z = Format(ZPosition);
             var roll = Format(XRotation);
             var pitch = Format(YRotation);
             var yaw = Format(ZRotation);
             return Eldeza.ValueObjectsFormat.Resources.Strings.Transformation(
                 Eldeza.ValueObjectsFormat.Resources.Strings.Position3DCoordinates(Eldeza.ValueObjectsFormat.Resources.Strings.Mm, x, y, z),
                 roll, pitch, yaw);
        }

        /// <summary>
        /// Combines the axes of a rotation with the translation of another matrix. The struct is
        /// first converted implicitly so that its XAxis, YAxis and ZAxis can be read, and source
        /// supplies the position: a rotation applied to a matrix at (1, 2, 3) stays at (1, 2, 3).
        /// </summary>
        private static TransformationMatrix WithTranslation(TransformationMatrixStruct rotation, TransformationMatrix source)
        {
            TransformationMatrix rotated = rotation;
            return new TransformationMatrix(source.Translation, rotated.XAxis, rotated.YAxis, rotated.ZAxis);
        }

        /// <summary>
        /// Null becomes an empty string; otherwise the result of ValueInMillimeter is printed with
        /// up to three decimals, e.g. 1234.56789 gives "1234.568".
        /// </summary>
        private static string Format(Meter? meter)
        {
            if (!meter.HasValue)
                return string.Empty;

            return ValueObjectsAccess.Meter.ValueInMillimeter(meter.Value).ToString("0.###;-0.###;0");
        }

        /// <summary>
        /// The radian value is passed to ValueInDegree and the result is printed with up to three
        /// decimals, so 45.00001 prints as "45" and null prints as an empty string.
        /// </summary>
        private static string Format(Angle? angle)
        {
            if (!angle.HasValue)
                return string.Empty;

            return ValueObjectsAccess.Radian.ValueInDegree(angle.Value.Radian).ToString("0.###;-0.###;0");
        }
    }
}

/*
 * Presents a BoundingBox3D as six editable coordinates: the X, Y and Z of its Min corner and of
 * its Max corner. Each coordinate is read from the cached box and written back through
 * SetDescriptionObjectOrPartiallyDefault. Every setter ignores null and builds a new box from the
 * current one with one coordinate replaced. When the edit would leave Min above Max by more than
 * Meter.Epsilon, the setter moves the other corner's matching coordinate to the new value as well.
 * With no current box, a parameterless fallback builds a degenerate box whose two corners are the
 * same point. ToString formats both corners in millimetres, Max before Min.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    /// <summary>
    /// <see cref="BoundingBox3D"/> is shown as an expandable property.
    /// </summary>
    public sealed class BoundingBoxObject : 
        SingleObjectBaseStruct<BoundingBox3D>
    {
        /// <summary>
        /// Initializes an instance of <see cref="BoundingBoxObject"/>.
        /// </summary>
        /// <param name="propertyDescription"><inheritdoc/></param>
        /// <param name="value"><inheritdoc/></param>
        public BoundingBoxObject(IPropertyDescription propertyDescription, BoundingBox3D? value):
            base(propertyDescription, value)
        {
            // The base constructor has already received propertyDescription by the time this guard
            // runs.
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
        }
      
        /// <summary>
        /// Gets or sets <see cref="BoundingBox3D.Min"/>.<see cref="Position3D.X"/> of the 
        /// represented <see cref="BoundingBox3D"/>.
        /// </summary>
        public Meter? MinPointXCoordinate
        {
            // Yields null when GetCachedObject returns null, that is, when there is no box to read
            // from.
            get { return GetCachedObject()?.Min.X; }
            set
            {
                // A null entry is dropped silently, so the box is left unchanged rather than
                // cleared.
                if (value is null)
                    return;
                var newValue = (Meter)value;

                SetDescriptionObjectOrPartiallyDefault
                    (
                    objectDescription =>
                    {
                        // Only the X of Min changes; Y and Z are copied from the current box.
                        var minPosition = new Position3D(newValue, objectDescription.Min.Y, objectDescription.Min.Z);
                        Position3D maxPosition = objectDescription.Max;
                        // Keeps Min.X at or below Max.X. For Min.X 0 and Max.X 5, setting Min.X to
                        // 8 exceeds 5 by more than Epsilon, so Max.X also becomes 8 and the box
                        // has zero width on X. A value within Epsilon above Max.X is accepted
                        // without moving Max.
                        if(minPosition.X.GreaterThan(maxPosition.X, Meter.Epsilon))
                            maxPosition = new Position3D(newValue, maxPosition.Y, maxPosition.Z);
                        // The BoundingBox3D constructor takes the Max corner first and the Min
                        // corner second, and every setter here passes them in that order.
                        return new BoundingBox3D(ref maxPosition, ref minPosition);
                    },
                    () =>
                    {
                        // Used when there is no existing box to update. The edited coordinate is
                        // paired with Meter.MinValue on the other two axes, and that same point
                        // serves as both Min and Max.
                        var position = new Position3D(newValue, Meter.MinValue, Meter.MinValue);
                        return new BoundingBox3D(ref position, ref position);
                    }
                    );
            }
        }

        /// <summary>
        /// Gets or sets <see cref="BoundingBox3D.Min"/>.<see cref="Position3D.Y"/> of the 
        /// represented <see cref="BoundingBox3D"/>.
        /// </summary>
        public Meter? MinPointYCoordinate
        {
            get { return GetCachedObject()?.Min.Y; }
            set
            {
                if (value is null)
                    return;
                var newValue = (Meter)value;

                SetDescriptionObjectOrPartiallyDefault
                    (
                    objectDescription =>
                    {
                        var minPosition = new Position3D(objectDescription.Min.X, newValue, objectDescription.Min.Z);
                        Position3D maxPosition = objectDescription.Max;
                        // Same ordering rule as for X, applied to Y only; the X and Z of Max stay
                        // as they are.
                        if (minPosition.Y.GreaterThan(maxPosition.Y, Meter.Epsilon))
                            maxPosition = new Position3D(maxPosition.X, newValue, maxPosition.Z);
                        return new BoundingBox3D(ref maxPosition, ref minPosition);
                    },
                    () =>
                    {
                        // With no current box, Y takes the new value, X and Z take Meter.MinValue,
                        // and both corners are that one point.
                        var position = new Position3D(Meter.MinValue, newValue, Meter.MinValue);
                        return new BoundingBox3D(ref position, ref position);
                    }
                    );
            }
        }

        /// <summary>
        /// Gets or sets <see cref="BoundingBox3D.Min"/>.<see cref="Position3D.Z"/> of the 
        /// represented <see cref="BoundingBox3D"/>.
        /// </summary>
        public Meter? MinPointZCoordinate
        {
            get { return GetCachedObject()?.Min.Z; }
            set
            {
                if (value is null)
                    return;
                var newValue = (Meter)value;

                SetDescriptionObjectOrPartiallyDefault
                    (
                    objectDescription =>
                    {
                        var minPosition = new Position3D(objectDescription.Min.X, objectDescription.Min.Y, newValue);
                        Position3D maxPosition = objectDescription.Max;
                        // Same ordering rule applied to Z; only the Z of Max is pulled up.
                        if (minPosition.Z.GreaterThan(maxPosition.Z, Meter.Epsilon))
                            maxPosition = new Position3D(maxPosition.X, maxPosition.Y, newValue);
                        return new BoundingBox3D(ref maxPosition, ref minPosition);
                    },
                    () =>
                    {
                        var position = new Position3D(Meter.MinValue, Meter.MinValue, newValue);
                        return new BoundingBox3D(ref position, ref position);
                    }
                    );
            }
        }

        /// <summary>
        /// Gets or sets <see cref="BoundingBox3D.Max"/>.<see cref="Position3D.X"/> of the 
        /// represented <see cref="BoundingBox3D"/>.
        /// </summary>
        public Meter? MaxPointXCoordinate
        {
            get { return GetCachedObject()?.Max.X; }
            set
            {
                if(value is null)
                    return;
                var newValue = (Meter)value;

                SetDescriptionObjectOrPartiallyDefault
                    (
                    objectDescription => 
                    {
                        Position3D minPosition = objectDescription.Min;
                        var maxPosition = new Position3D(newValue, objectDescription.Max.Y, objectDescription.Max.Z);
                        // Mirror of the Min setters: if the new Max.X falls below Min.X by more
                        // than Epsilon, Min.X is pulled down to the same value. For example, Min.X
                        // 2, Max.X 6 and a new Max.X of -1 make both X coordinates -1.
                        if(maxPosition.X.LessThan(minPosition.X, Meter.Epsilon))
                            minPosition = new Position3D(newValue, minPosition.Y, minPosition.Z);
                        return new BoundingBox3D(ref maxPosition, ref minPosition);
                    },
                    () =>
                    {
                        // The Max setters fill the untouched axes with Meter.MaxValue, unlike the
                        // Min setters, which use Meter.MinValue.
                        var position = new Position3D(newValue, Meter.MaxValue, Meter.MaxValue);
                        return new BoundingBox3D(ref position, ref position);
                    }
                    );
            }
        }

        /// <summary>
        /// Gets or sets <see cref="BoundingBox3D.Max"/>.<see cref="Position3D.Y"/> of the 
        /// represented <see cref="BoundingBox3D"/>.
        /// </summary>
        public Meter? MaxPointYCoordinate
        {
            get { return GetCachedObject()?.Max.Y; }
            set
            {
                if (value is null)
                    return;
                var newValue = (Meter)value;

                SetDescriptionObjectOrPartiallyDefault
                    (
                    objectDescription =>
                    {
                        Position3D minPosition = objectDescription.Min;
                        var maxPosition = new Position3D(objectDescription.Max.X, newValue, objectDescription.Max.Z);
                        // Same rule on Y: Min.Y follows the new Max.Y down when it would otherwise
                        // exceed it.
                        if (maxPosition.Y.LessThan(minPosition.Y, Meter.Epsilon))
                            minPosition = new Position3D(minPosition.X, newValue, minPosition.Z);
                        return new BoundingBox3D(ref maxPosition, ref minPosition);
                    },
                    () =>
                    {
                        var position = new Position3D(Meter.MaxValue, newValue, Meter.MaxValue);
                        return new BoundingBox3D(ref position, ref position);
                    }
                    );
            }
        }

        /// <summary>
        /// Gets or sets <see cref="BoundingBox3D.Max"/>.<see cref="Position3D.Z"/> of the 
        /// represented <see cref="BoundingBox3D"/>.
        /// </summary>
        public Meter? MaxPointZCoordinate
        {
            get { return GetCachedObject()?.Max.Z; }
            set
            {
                if (value is null)
                    return;
                var newValue = (Meter)value;

                SetDescriptionObjectOrPartiallyDefault
                    (
                    objectDescription =>
                    {
                        Position3D minPosition = objectDescription.Min;
                        var maxPosition = new Position3D(objectDescription.Max.X, objectDescription.Max.Y, newValue);
                        // Same rule on Z: Min.Z follows the new Max.Z down when it would otherwise
                        // exceed it.
                        if (maxPosition.Z.LessThan(minPosition.Z, Meter.Epsilon))
                            minPosition = new Position3D(minPosition.X, minPosition.Y, newValue);
                        return new BoundingBox3D(ref maxPosition, ref minPosition);
                    },
                    () =>
                    {
                        var position = new Position3D(Meter.MaxValue, Meter.MaxValue, newValue);
                        return new BoundingBox3D(ref position, ref position);
                    }
                    );
            }
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        /// <returns>
        /// <inheritdoc/><para>
        /// The object is formatted by resource component <see cref="ValueObjectsFormat.Resources.Strings.BoundingBox(object?)"/>.</para>
        /// </returns>
        public override string ToString()
        {
            // Max goes into the first argument of Strings.BoundingBox and Min into the second.
            // Each coordinate passes through Format and is labelled with the millimetre unit
            // string.
            return Strings.BoundingBox
                (
                Strings.Position3DCoordinates(Strings.Mm, Format(MaxPointXCoordinate),
                                                           Format(MaxPointYCoordinate),
                                                           Format(MaxPointZCoordinate)),

                Strings.Position3DCoordinates(Strings.Mm, Format(MinPointXCoordinate),
                                                           Format(MinPointYCoordinate),
                                                           Format(MinPointZCoordinate))
                );

            // Converts metres to millimetres through ValueObjectsAccess and prints at most three
            // decimals, without trailing zeros.
            static string Format(Meter? meter)
            {
                // A missing coordinate prints as an empty string, so an object without a box still
                // yields the resource text, with blank coordinates.
                if(meter is null)
                    return string.Empty;

                // The three format sections are positive, negative and zero. A nonzero value that
                // rounds to zero, such as -0.0001 mm, uses the zero section and prints 0 rather
                // than -0. For 1.23456 mm the output is 1.235.
                return ValueObjectsAccess.Meter.ValueInMillimeter(meter.Value).ToString("0.###;-0.###;0");
            }
        }
    }
}

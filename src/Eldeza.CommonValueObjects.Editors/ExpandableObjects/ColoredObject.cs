/*
 * Exposes a CommonValueObjects Color for expandable editing as two properties: a WPF colour and a
 * by-layer flag. It also registers a converter that wraps such values in ColoredObject. Each
 * setter rebuilds the colour with FromSRgb from the edited part plus the unchanged part of the
 * cached colour. When there is no cached colour, the setter uses defaults instead.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.CommonValueObjects.Editors.Resources;
using Eldeza.PropertyPage.Interfaces;
using System;
using System.Windows.Media;


namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    /// <summary>
    /// <see cref="Color"/> shown as an expandable property.
    /// </summary>
    public sealed class ColoredObject : SingleObjectBaseClass<Color>
    {
        /// <summary>
        /// Initializes an instance of <see cref="ColoredObject"/> and set actual <see cref="ExpandableObjectBase{TSupplementaryValue}.Value"/> to <paramref name="value"/>
        /// </summary>
        /// <param name="propertyDescription"><inheritdoc/></param>
        /// <param name="value"><paramref name="value"/> assigned to property <see cref="ExpandableObjectBase{TSupplementaryValue}.Value"/></param>
        public ColoredObject(IPropertyDescription propertyDescription, Color value) : base(propertyDescription, value)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
        }

        /// <summary>
        /// Gets or sets the represented <see cref="Color"/>.
        /// </summary>
        public global::System.Windows.Media.Color? Color
        {
            get
            {
                Color? valueObject = GetCachedObject();
                // The cached colour's channels are copied into a WPF Color; FromArgb takes alpha
                // first, whereas FromSRgb below takes it last.
                return valueObject == null ? null :
                    global::System.Windows.Media.Color.FromArgb(valueObject.Alpha, valueObject.Red,
                                                        valueObject.Green, valueObject.Blue);
            }
            set
            {
                // Unlike the by-layer flag, the colour may be cleared, which goes through
                // SetNullValue.
                if (value == null)
                {
                    SetNullValue();
                    return;
                }

                global::System.Windows.Media.Color newValue = (global::System.Windows.Media.Color)value;
                // When a colour already exists, its by-layer flag is kept; otherwise the new
                // colour starts with the flag set to false.
                SetDescriptionObjectOrPartiallyDefault(c => Eldeza.CommonValueObjects.Color.FromSRgb(newValue.R, newValue.G, newValue.B, newValue.A, c.IsByLayer),
                                                       () => Eldeza.CommonValueObjects.Color.FromSRgb(newValue.R, newValue.G, newValue.B, newValue.A, false));
            }
        }

        /// <summary>
        /// Gets or sets this <see cref="Color"/> by layer flag.
        /// </summary>
        public bool? IsByLayer
        {
            get { return GetCachedObject()?.IsByLayer; }
            set
            {
                // The flag cannot be cleared: a null assignment throws instead of being ignored.
                if (value == null)
                    throw new InvalidOperationException($"{IsByLayer} == null");

                bool newValue = (bool)value;
                // Channels are copied from the cached colour. With no colour yet, all four
                // channels default to 255, which is opaque white.
                SetDescriptionObjectOrPartiallyDefault(c => Eldeza.CommonValueObjects.Color.FromSRgb(c.Red, c.Green, c.Blue, c.Alpha, newValue),
                                                       () => Eldeza.CommonValueObjects.Color.FromSRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, newValue));
            }
        }

        /// <summary>
        /// <inheritdoc/>
        /// <para>Formatting is performed by resource <see cref="Strings.ColorValue(object?, object?)"/></para>
        /// </summary>
        /// <returns>
        /// <inheritdoc/>
        /// </returns>
        public override string ToString()
        {
            // Null and false both print as No; only true prints as Yes.
            string colorByLayer = IsByLayer is true ? ValueObjectsFormat.Resources.Strings.Yes : ValueObjectsFormat.Resources.Strings.No;
            // A null Color formats as an empty string through Nullable ToString; otherwise the WPF
            // hexadecimal ARGB form is used.
            return Strings.ColorValue(Color.ToString(), colorByLayer);
        }
    }

    [CompositePropertyDescriptionConverter()]
    internal sealed class ColorPropertyDescriptionConverter : SinglePropertyDescriptionConverterBaseClass<Color>
    {
        public ColorPropertyDescriptionConverter(IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider) : base(objectDescriptionCreatorProvider)
        {
            Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
        }

        protected override PropertyDescriptionObjectBase CreatePropertyDescriptionObject(IPropertyDescription propertyDescription, Color? propertyDescriptionObject)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            // The converter passes the possibly null colour straight to ColoredObject.
            return new ColoredObject(propertyDescription, propertyDescriptionObject);
        }
    }
}

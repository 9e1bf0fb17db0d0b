/*
 * Shows a graph property in the property grid as a string: CanConvertTo adds string as a target
 * type, and ConvertTo asks a newly created TNameProvider for the name of the object being edited.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    /// Показывает свойство-график в окне свойств именем графика от поставщика имени.
    /// </summary>
    /// <typeparam name="TNameProvider">Поставщик имени графика</typeparam>
    public sealed class GraphPropertyConverter<TNameProvider> : TypeConverter where TNameProvider : IGraphNameProvider, new()
    {
        /// <inheritdoc />
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) =>
            destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        /// <inheritdoc />
        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            // The name comes from context.Instance, not from value; with no context or no
            // instance, the base TypeConverter conversion runs instead.
            if (destinationType == typeof(string) && context?.Instance is { } instance)
            {
                return new TNameProvider().GetGraphName(instance);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

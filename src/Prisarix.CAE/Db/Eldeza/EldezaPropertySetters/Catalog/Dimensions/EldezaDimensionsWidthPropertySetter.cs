namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Dimensions
{
    /// <summary>
    /// Переносит габарит записи (мм) в свойство изделия «Dimensions.Width» как число.
    /// </summary>
    public sealed class EldezaDimensionsWidthPropertySetter : EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Dimensions.Width";

        /// <inheritdoc />
        protected override object? Convert(object? value) =>
            value is null ? null : System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Dimensions
{
    /// <summary>
    /// Переносит габарит записи (мм) в свойство изделия «Dimensions.LengthOrDepth» как число.
    /// </summary>
    public sealed class EldezaDimensionsLengthOrDepthPropertySetter : EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Dimensions.LengthOrDepth";

        /// <inheritdoc />
        protected override object? Convert(object? value) =>
            value is null ? null : System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}

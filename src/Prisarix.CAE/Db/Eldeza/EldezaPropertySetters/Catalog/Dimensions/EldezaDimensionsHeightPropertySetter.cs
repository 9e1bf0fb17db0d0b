namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Dimensions
{
    /// <summary>
    /// Переносит габарит записи (мм) в свойство изделия «Dimensions.Height» как число.
    /// </summary>
    public sealed class EldezaDimensionsHeightPropertySetter : EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Dimensions.Height";

        /// <inheritdoc />
        protected override object? Convert(object? value) =>
            value is null ? null : System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}

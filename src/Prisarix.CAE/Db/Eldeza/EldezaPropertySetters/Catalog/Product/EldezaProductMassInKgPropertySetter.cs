namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product
{
    /// <summary>
    /// Переносит массу изделия, кг из записи в свойство изделия «Product.MassInKg» как число.
    /// </summary>
    public sealed class EldezaProductMassInKgPropertySetter : Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Product.MassInKg";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value is null ? null : System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}

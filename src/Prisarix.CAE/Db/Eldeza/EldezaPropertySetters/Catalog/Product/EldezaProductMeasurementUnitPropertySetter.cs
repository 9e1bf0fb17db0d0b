namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product
{
    /// <summary>
    /// Переносит единицу измерения записи в свойство изделия «Product.MeasurementUnit» как текст.
    /// </summary>
    public sealed class EldezaProductMeasurementUnitPropertySetter : EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Product.MeasurementUnit";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value?.ToString();
    }
}

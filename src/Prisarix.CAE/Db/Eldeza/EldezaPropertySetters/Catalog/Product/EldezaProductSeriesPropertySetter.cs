namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product
{
    /// <summary>
    /// Переносит серию изделия из записи в свойство изделия «Product.Series» как текст.
    /// </summary>
    public sealed class EldezaProductSeriesPropertySetter : Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Product.Series";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value?.ToString();
    }
}

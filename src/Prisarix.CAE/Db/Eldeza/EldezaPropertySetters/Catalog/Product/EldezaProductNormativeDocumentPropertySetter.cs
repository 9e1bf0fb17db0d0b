namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product
{
    /// <summary>
    /// Переносит нормативный документ изделия из записи в свойство изделия «Product.NormativeDocument» как текст.
    /// </summary>
    public sealed class EldezaProductNormativeDocumentPropertySetter : Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Product.NormativeDocument";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value?.ToString();
    }
}

namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Manufacturer
{
    /// <summary>
    /// Переносит артикул производителя из записи в свойство изделия «Manufacturer.Article» как текст.
    /// </summary>
    public sealed class EldezaManufacturerArticlePropertySetter : Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Manufacturer.Article";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value?.ToString();
    }
}

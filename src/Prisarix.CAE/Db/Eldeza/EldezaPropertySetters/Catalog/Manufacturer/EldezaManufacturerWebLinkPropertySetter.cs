namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Manufacturer
{
    /// <summary>
    /// Переносит веб-адрес производителя из записи в свойство изделия «Manufacturer.WebLink» как текст.
    /// </summary>
    public sealed class EldezaManufacturerWebLinkPropertySetter : Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Manufacturer.WebLink";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value?.ToString();
    }
}

namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Manufacturer
{
    /// <summary>
    /// Переносит производителя из записи в свойство изделия «Manufacturer.Name» как текст.
    /// </summary>
    public sealed class EldezaManufacturerPropertySetter : Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Manufacturer.Name";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value?.ToString();
    }
}

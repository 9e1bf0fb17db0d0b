namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product
{
    /// <summary>
    /// Переносит наименование изделия из записи в свойство изделия «Product.NameAndPartName» как текст.
    /// </summary>
    public sealed class EldezaProductNameAndPartNamePropertySetter : Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Product.NameAndPartName";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value?.ToString();
    }
}

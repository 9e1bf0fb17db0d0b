namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog
{
    /// <summary>
    /// Переносит описание для спецификации из записи в свойство изделия «Specification.Description» как текст.
    /// </summary>
    public sealed class EldezaSpecificationDescriptionPropertySetter : Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Specification.Description";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value?.ToString();
    }
}

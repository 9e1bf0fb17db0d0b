namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters
{
    /// <summary>
    /// Переносит категорию изделия из записи в свойство изделия «Category» как текст.
    /// </summary>
    public sealed class EldezaCategoryPropertySetter : EldezaPropertySetter
    {
        /// <inheritdoc />
        public override string PropertyName => "Category";

        /// <inheritdoc />
        protected override object? Convert(object? value) => value?.ToString();
    }
}

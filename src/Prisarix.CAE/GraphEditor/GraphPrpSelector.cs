using Prisarix.Kit.Editors;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    /// Выбирает для редактора график объекта через поставщика графика.
    /// </summary>
    /// <typeparam name="TOwner">Тип объекта</typeparam>
    /// <typeparam name="TProvider">Поставщик графика</typeparam>
    public sealed class GraphPrpSelector<TOwner, TProvider> : IObjectSelector
        where TOwner : class
        where TProvider : IPropertyGraphProvider<TOwner>, new()
    {
        /// <inheritdoc />
        public object? Select(object owner) => owner is TOwner typed ? new TProvider().GetGraph(typed) : null;
    }
}

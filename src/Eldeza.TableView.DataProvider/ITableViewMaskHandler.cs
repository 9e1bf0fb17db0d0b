namespace Eldeza.TableView.DataProvider
{
    /// <summary>
    /// Takes the pieces of a table view mask in mask order from <see cref="TableViewMaskTraverser"/>.
    /// </summary>
    public interface ITableViewMaskHandler
    {
        void HandleText(string text);

        /// <summary>
        /// False when the placeholder refers to nothing the handler knows; the traverser then
        /// reports it as unresolved.
        /// </summary>
        bool TryHandlePlaceholder(char prefix, int index);

        void HandleUnresolvedPlaceholder();
    }
}

namespace Eldeza.IfcMapping.Visualization.EditHistory
{
    /// <summary>
    /// One edit of the profile tree, done and undone by the edit history.
    /// </summary>
    public interface IEditOperation
    {
        void Do();

        void Undo();
    }
}

namespace Eldeza.IfcMapping.Visualization.EditHistory
{
    /// <summary>
    /// The edits done in the profile editor, to undo and redo.
    /// </summary>
    public interface IConcurrentEditHistory
    {
        bool CanUndo { get; }

        bool CanRedo { get; }

        void Execute(IEditOperation operation);

        void Undo();

        void Redo();
    }
}

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
    /// <summary>
    /// Level of a remark on the pair chosen for an old construction in the root construction replacement window.
    /// </summary>
    public enum ReplacementRemarkLevel
    {
        /// <summary>
        /// Tells what the replacement carries over to the pair.
        /// </summary>
        Info,

        /// <summary>
        /// Tells what the replacement loses or changes.
        /// </summary>
        Warning,

        /// <summary>
        /// The pair cannot be taken: the replacement is refused while the remark stands.
        /// </summary>
        Error,
    }
}

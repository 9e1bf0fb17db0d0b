namespace Eldeza.IfcMapping.Visualization.Implementation
{
    /// <summary>
    /// Collects the messages of what the IFC mapping profile tree's building skipped or could not read.
    /// </summary>
    internal interface IConcurrentIfcMappingProfileEditingErrorsCollector
    {
        /// <summary>
        /// Adds the message of one editing error.
        /// </summary>
        void AddErrorMessage(string message);
    }
}

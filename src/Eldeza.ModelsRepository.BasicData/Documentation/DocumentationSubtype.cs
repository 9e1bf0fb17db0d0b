using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.Localization;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Type of documentation sheet
    /// </summary>
    public enum DocumentationSubtype
    {
        /// <summary>
        /// Generic
        /// </summary>
        Generic,

        /// <summary>
        /// Main set sheet
        /// </summary>
        MainSetSheet,

        /// <summary>
        /// Main set document
        /// </summary>
        MainSetDocument,

        /// <summary>
        /// Attached document
        /// </summary>
        AttachedDocument,

        /// <summary>
        /// Reference document
        /// </summary>
        ReferenceDocument
    }
}

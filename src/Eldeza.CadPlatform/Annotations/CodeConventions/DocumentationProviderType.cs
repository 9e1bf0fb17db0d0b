namespace Eldeza.CadPlatform.Annotations.CodeConventions
{
    /// <summary>
    /// Where the documentation of a member comes from.
    /// </summary>
    public enum DocumentationProviderType
    {
        /// <summary>
        /// The description states what the member does; it is the content of the documentation.
        /// </summary>
        StateContent
    }
}

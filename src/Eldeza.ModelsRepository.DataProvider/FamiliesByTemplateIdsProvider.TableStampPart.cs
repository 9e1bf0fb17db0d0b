namespace Eldeza.ModelsRepository.DataProvider
{
    /// <summary>
    /// The id of the table stamp part template (no file of the first commit gives it; new GUIDs).
    /// </summary>
    public static partial class FamiliesByTemplateIdsProvider
    {
        /// <summary> A unique repository object id that identifies a <c>table stamp part</c> </summary>
        public static readonly RepositoryObjectId FamilyByTableStampPartId = new RepositoryObjectId(
            new ModelId(System.Guid.Parse("08869FC3-0241-4337-82F5-D906D5130BF0")),
            new ModelObjectId(System.Guid.Parse("2AAC0C6C-BE8E-4627-8FEF-99888C3A6D60")));
    }
}

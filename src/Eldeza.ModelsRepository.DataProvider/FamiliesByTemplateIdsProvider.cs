namespace Eldeza.ModelsRepository.DataProvider
{
    /// <summary>
    /// Changing either GUID makes these ids refer to different repository objects.
    /// </summary>
    public static partial class FamiliesByTemplateIdsProvider
    {
        /// <summary> A unique repository object id that identifies a <c>view template</c> </summary>
        public static readonly RepositoryObjectId FamilyByViewTemplateId = new RepositoryObjectId(
            new ModelId(System.Guid.Parse("D6F99345-4AF8-4384-99C1-4B892D0846B1")),
            new ModelObjectId(System.Guid.Parse("20D90329-3A50-4423-A563-84BFA2317BE3")));

        /// <summary> A unique repository object id that identifies a <c>leader template</c> </summary>
        public static readonly RepositoryObjectId FamilyByLeaderTemplateId = new RepositoryObjectId(
            new ModelId(System.Guid.Parse("1DB6A79F-9105-49EA-A73F-066DDAEB95BA")),
            new ModelObjectId(System.Guid.Parse("2358C7B4-6F71-4E13-876B-F694DCC36ACB")));
    }
}

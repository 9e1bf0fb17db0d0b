/*
 * Declares two ways of preparing data; ProjectDataProviderResolveReactor calls exactly one of
 * them.
 */
namespace Eldeza.Core.Container.ProjectScope
{
    public interface IProjectDataProvider
    {
        void OpenExistingData();
        void InitializeBlankData();
    }
}

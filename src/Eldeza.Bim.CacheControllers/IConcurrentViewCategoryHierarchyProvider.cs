/*
 * Declares one lookup that returns a CategoryHierarchy for a given IViewPath.
 */
using Eldeza.Bim;
using Eldeza.ModelsRepository.BasicData;


namespace Eldeza.Bim.CacheControllers
{
    public interface IConcurrentViewCategoryHierarchyProvider
    {
        CategoryHierarchy GetViewHierarchy(IViewPath viewPath);
    }
}

// Stands in for Eldeza.PropertyPage.Interfaces.IPropertyDescription (folder 105) only until helper vo's 105
// (which holds the interface) joins this branch: then delete this file, and the resolvers take 105's.
namespace Eldeza.PropertyPage.Interfaces
{
    /// <summary>
    /// One property as the property page shows it; the editor resolvers only pass it on.
    /// </summary>
    public interface IPropertyDescription
    {
    }
}

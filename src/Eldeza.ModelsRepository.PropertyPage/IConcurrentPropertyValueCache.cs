using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.ModelsRepository.PropertyPage
{
    /// <summary>
    /// The value and states of one property of a cached family entry, as the property page shows and edits them.
    /// </summary>
    internal interface IConcurrentPropertyValueCache : IConcurrentValueProvider
    {
    }
}

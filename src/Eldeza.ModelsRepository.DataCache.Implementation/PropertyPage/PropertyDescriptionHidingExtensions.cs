using System.Reflection;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;

/// <summary>
/// Reads whether a property is hidden together with a family of its owner: a predefined facade's
/// property (or its facade) marked with <see cref="HiddenWithOwnerFamilyAttribute"/>.
/// </summary>
internal static class PropertyDescriptionHidingExtensions
{
    extension(IPropertyDescription propertyDescription)
    {
        /// <summary>
        /// The family type whose presence in the owner hides the property; null when nothing
        /// hides it (custom properties carry no attribute).
        /// </summary>
        public Type? HiddenWithOwnerFamilyType
        {
            get
            {
                if (propertyDescription is not IFacadePropertyInformationProvider { PropertyInfo: var property })
                {
                    return null;
                }

                return (property.GetCustomAttribute<HiddenWithOwnerFamilyAttribute>()
                        ?? property.DeclaringType?.GetCustomAttribute<HiddenWithOwnerFamilyAttribute>())?.FamilyType;
            }
        }
    }
}

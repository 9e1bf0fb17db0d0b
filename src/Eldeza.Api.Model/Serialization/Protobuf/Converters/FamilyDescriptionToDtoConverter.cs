using System.Linq;
using Eldeza.Api.Model.Serialization.Protobuf.Dto;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters;

/// <summary>
/// This class contains stateless methods that convert instances of <see cref="IExchangeFamilyDescription"/>
/// into their DTO representation.
/// </summary>
internal sealed class FamilyDescriptionToDtoConverter
{
	/// <summary>
	/// Holds no state of its own, so one converter instance can serve every call.
	/// </summary>
	private readonly PropertyDescriptionToDtoConverter _propertyDescriptionToDtoConverter = new PropertyDescriptionToDtoConverter();

	/// <summary>
	/// Converts an instance of <see cref="IExchangeFamilyDescription"/>
	/// into its DTO representation.
	/// </summary>
	/// <param name="familyDescription">The family to convert.</param>
	/// <returns>The converted DTO object.</returns>
	public FamilyDescriptionDto Convert(IExchangeFamilyDescription familyDescription)
	{
		// Rejects a null family at once, before any member of it is read.
		Guard.ThrowIf.Argument.IsNull(familyDescription);

		return new FamilyDescriptionDto
		{
			Id = familyDescription.Id.ToGuid(),
			Name = familyDescription.Name,
			PropertyDescriptions = familyDescription.PropertyDescriptions.Values
				.Select(propertyDescription => _propertyDescriptionToDtoConverter.Convert(propertyDescription))
				.ToList()
		};
	}
}

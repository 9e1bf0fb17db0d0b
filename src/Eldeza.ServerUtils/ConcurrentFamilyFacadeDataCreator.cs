/*
 * Builds facade data from a family description, turning each property description into property
 * data whose type definition is looked up in the shared concurrent schema. The family type depends
 * on the kind of description: custom families map their option type, predefined families become
 * System, and the separate program entry point always uses Program.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyFacadeDataCreator : IConcurrentFamilyFacadeDataCreator
{
	private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

	public ConcurrentFamilyFacadeDataCreator(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
	{
		Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);

		_typeDefinitionSchema = typeDefinitionSchema;
	}

	public IFamilyFacadeData CreateFamilyData(IFamilyDescription familyDescription)
	{
		Guard.ThrowIf.Argument.IsNull(familyDescription);

		// A description that is neither custom nor predefined throws, and so does an unmapped
		// CustomOptionType value in ToOptionType.
		FamilyType familyType = familyDescription switch
		{
			IReadOnlyCustomFamilyDescription customFamilyDescription => ToOptionType(customFamilyDescription.OptionType),
			IPredefinedFamilyDescription => FamilyType.System,
			_ => throw new ArgumentOutOfRangeException(nameof(familyDescription), familyDescription.GetType(), null)
		};

		// Only custom descriptions are marked editable; predefined ones, which are typed System,
		// are read-only.
		return CreateData(familyDescription, familyDescription is IReadOnlyCustomFamilyDescription, familyType);
	}

	private static FamilyType ToOptionType(CustomOptionType type) => type switch
	{
		CustomOptionType.FromUser => FamilyType.User,
		CustomOptionType.FromIFC => FamilyType.IFC,
		CustomOptionType.FromParametricGraphic => FamilyType.ParametricGraphic,
		_ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
	};

	public IFamilyFacadeData CreateProgramFamilyData(IFamilyDescription familyDescription)
	{
		Guard.ThrowIf.Argument.IsNull(familyDescription);

		// Program families are never editable and skip the description-kind check, so any
		// IFamilyDescription is accepted here.
		return CreateData(familyDescription, false, FamilyType.Program);
	}

	private IFamilyFacadeData CreateData(IFamilyDescription familyDescription, bool isEditable, FamilyType type)
	{
		// Properties are copied in order into a constant list. Each ValueTypeDefinitionId is
		// resolved through the schema at this point, so the resulting data holds the definition
		// itself rather than the id.
		var properties = familyDescription.Properties.ToConstantList(property => (IPropertyData)new PropertyData(property.Name,
			property.CategoryName,
			property.PropertyId,
			_typeDefinitionSchema.GetTypeDefinition(property.ValueTypeDefinitionId),
			property.Clarification,
			property.RangeValidValues,
			property.EditMode,
			property.ReferencedObjectType));

		return new FamilyFacadeData(familyDescription.Name,
			familyDescription.IsNecessary, familyDescription.Accessibility, properties, familyDescription.FacadeId,
			isEditable, familyDescription.IsSingleFamily, type);
	}
}

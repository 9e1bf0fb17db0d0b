/*
 * Builds a type definition for any enum from attributes on that enum: LocalizeEnumAttribute
 * supplies the display name, and DataEnumAttribute supplies the type identifier and the
 * custom-family flag.
 */
using System;
using System.Reflection;
using System.Resources;
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	public sealed class EnumTypeDefinition<TEnumType> : ITypeDefinition
		where TEnumType : struct, Enum
	{
		public string LocalizedName { get; } = GetLocalizeName();

		public Type ValueType => typeof(TEnumType);

		public IDtoConverter DtoConverter { get; } = new DtoEnumConverter<TEnumType>();

		public TypeDefinitionId TypeDefinitionId { get; }

		public bool CanUseInCustomFamilies { get; }

		private static string GetLocalizeName()
		{
			LocalizeEnumAttribute? localizeEnumAttribute = typeof(TEnumType).GetCustomAttribute<LocalizeEnumAttribute>();
			// Without LocalizeEnumAttribute the enum's type name is the label, so an enum named
			// Color yields "Color".
			if (localizeEnumAttribute is null)
				return typeof(TEnumType).Name;

			// A null resource lookup goes to the guard instead of falling back to the type name.
			string? localizedName = new ResourceManager(localizeEnumAttribute.ResourceManagerType).GetString(localizeEnumAttribute.LocalizeName);
			Guard.ThrowIf.Variable.IsNull(localizedName);

			return localizedName;
		}

		public EnumTypeDefinition()
		{
			DataEnumAttribute? dataEnumAttribute = typeof(TEnumType).GetCustomAttribute<DataEnumAttribute>(true);
			Guard.ThrowIf.Variable.IsNull(dataEnumAttribute);

			TypeDefinitionId = new TypeDefinitionId(dataEnumAttribute.DataEnumId);
			CanUseInCustomFamilies = dataEnumAttribute.CanUseInCustomFamilies;
		}

		/// <summary>
		/// default(TEnumType) is zero, which need not be a declared member: with members 1 and 2,
		/// new fields hold 0.
		/// </summary>
		public IDataField CreateField() => new DataField<TEnumType>(default);
	}
}

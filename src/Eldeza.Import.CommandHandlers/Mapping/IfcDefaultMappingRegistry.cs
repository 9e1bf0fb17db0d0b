/*
 * Turns the loaded IFC mapping configuration into lookup tables keyed by IFC object class, and
 * uses them to pick the class whose mapping best fits a set of family instances. The constructor
 * resolves each configured family name against the repository's family descriptions, and each
 * property name against that family's properties. It builds one IfcTypeMapping per group of
 * families and sends problems to the error collector instead of throwing. TryGetMappingByFamilies
 * and GetMapByIfcType only read these tables afterwards, and turn a chosen group into a map keyed
 * by family description.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Import.CommandHandlers.Resources;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.StringFormatUtils;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Families;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Import.CommandHandlers.Mapping
{
	internal sealed class IfcDefaultMappingRegistry : IIfcDefaultMappingRegistry
	{
		/// <summary>
		/// Each IFC class maps to its configured groups. Each group becomes one IfcTypeMapping, and
		/// all of its family maps must be satisfied together for a match.
		/// </summary>
		private readonly ConstantDictionary<IfcObjectClass, ConstantList<IfcTypeMapping>> _ifcMappersByIfcTypeName;
		private readonly IErrorsCollector _ifcErrorsCollector;

		public IfcDefaultMappingRegistry(IIfcMapConfigLoader ifcMapConfigLoader,
			IErrorsCollector ifcErrorsCollector,
			ModelsRepository.Connection.IRepositoryReadAccess readAccess)
		{
			Guard.ThrowIf.Argument.IsNull(ifcMapConfigLoader);
			Guard.ThrowIf.Argument.IsNull(ifcErrorsCollector);
			Guard.ThrowIf.Argument.IsNull(readAccess);

			_ifcErrorsCollector = ifcErrorsCollector;


			// With no readable configuration the registry still works but is empty, so every
			// lookup fails or returns nothing and the constructor does not throw.
			if (ifcMapConfigLoader.MappingInfo is null)
			{
				_ifcErrorsCollector.Add(Strings.CantReadMappingInfoFile);
				_ifcMappersByIfcTypeName = ConstantDictionary<IfcObjectClass, ConstantList<IfcTypeMapping>>.Empty;
				IgnoredProperties = ConstantList<IfcPropertyInfo>.Empty;
				return;
			}

			var mappings = ifcMapConfigLoader.MappingInfo.Mappings;

			_ifcMappersByIfcTypeName = BuildMappers(mappings, readAccess);

			IgnoredProperties = ifcMapConfigLoader.MappingInfo.IgnoringProperties
				.Select(p => p.ToIfcPropertyInfo()).ToConstantList();
		}

		public bool TryGetMappingByFamilies(IReadOnlyList<IReadOnlyFamily> families,
			out IfcTypeMappingMatch ifcTypeMapping)
		{
			Guard.ThrowIf.Argument.IsNull(families);

			(IfcObjectClass ifcType, IfcTypeMapping mapper)? result = null;
			// These hold the current best candidate. A later group must have at least as many
			// family maps as the best so far to be considered at all.
			int maxCoincidedPropertiesCount = 0;
			var maxFamiliesCount = 0;

			foreach (var (ifcType, mappers) in _ifcMappersByIfcTypeName)
			{
				foreach (var mapper in mappers)
				{
					// A group with fewer families than the current best can't win, so instance
					// matching is skipped for it.
					if (mapper.FamiliesMappers.Count < maxFamiliesCount) continue;

					if (AreCorrespondsTo(mapper.FamiliesMappers, families.ToReadOnly(), out var specifiedValuesCount))
					{
						// The best is replaced when the family count grows, or when it stays equal
						// with more matched values; a full tie keeps the earlier candidate.
						// Example: the best has 2 families and 1 value; a group with 2 families
						// and 3 values wins, and then one with 3 families and 0 values wins again.
						// A group with no family maps matches trivially with 0 and 0, so it is
						// never chosen.
						if (mapper.FamiliesMappers.Count <= maxFamiliesCount &&
						    specifiedValuesCount <= maxCoincidedPropertiesCount) continue;

						maxFamiliesCount = mapper.FamiliesMappers.Count;
						maxCoincidedPropertiesCount = specifiedValuesCount;
						result = (ifcType, mapper);
					}
				}
			}

			if (!result.HasValue)
			{
				ifcTypeMapping = default;
				return false;
			}

			ifcTypeMapping = new IfcTypeMappingMatch(result.Value.ifcType,
				BuildIfcPropertiesToFamiliesMappers(result.Value.mapper));

			return true;
		}

		public ConstantList<IfcPropertyInfo> IgnoredProperties { get; }

		/// <summary>
		/// The family maps of all the class's groups; a family in several groups keeps its first map.
		/// </summary>
		public IReadOnlyDictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap> GetMapByIfcType(IfcObjectClass ifcObjectClass)
		{
			// An unknown class yields an empty dictionary. Duplicate families inside one group are
			// reported to the error collector again on every call.
			var result = new Dictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap>();
			if (_ifcMappersByIfcTypeName.TryGetValue(ifcObjectClass, out var mappers))
				foreach (var mapper in mappers)
					foreach (var (family, map) in BuildIfcPropertiesToFamiliesMappers(mapper))
						result.TryAdd(family, map);
			return result;
		}

		/// <summary>
		/// Returns true only when every family map finds an instance with an equal family
		/// description and each of that map's specified values matches. specifiedValuesCount sums
		/// the matched values over all maps, and an empty map list returns true with zero.
		/// </summary>
		private static bool AreCorrespondsTo(ConstantList<IfcPropertiesToFamilyPropertiesMap> familyMappers,
			ReadOnlyList<IReadOnlyFamily> familiesInstances,
			out int specifiedValuesCount)
		{
			specifiedValuesCount = 0;

			foreach (var mapper in familyMappers)
			{
				var instance = familiesInstances
					.FirstOrDefault(instance => instance.FamilyDescription.Equals(mapper.FamilyDescription));
				if (instance is null) return false;

				var properties = instance.GetProperties().ToList();

				foreach (var (propertyDescription, expectedValue) in mapper.SpecifiedPropertyValues)
				{
					// A property missing from the instance gives null, which AreMatch rejects, so
					// the whole group fails.
					if (!AreMatch(properties
							    .FirstOrDefault(p => p.PropertyDescription.Equals(propertyDescription))
							    ?.Evaluate().Value, expectedValue))
					{
						return false;
					}
					specifiedValuesCount++;
				}
			}

			return true;
		}


		private static bool AreMatch(object actualValueNotTyped, string expectedValue)
		{
			// Strings and custom enum values use wildcard matching. Booleans need the expected
			// text to parse, so "TRUE" matches true. Numbers, null and any other type never match.
			return actualValueNotTyped switch
			{
				string actualValue => actualValue.IsMatchWithWildcard(expectedValue),
				bool actualValue => bool.TryParse(expectedValue, out var val) && actualValue == val,
				CustomEnumValue customEnum => customEnum.Value.IsMatchWithWildcard(expectedValue),
				_ => false
			};
		}

		private ConstantDictionary<IfcObjectClass, ConstantList<IfcTypeMapping>> BuildMappers(
			ReadOnlyDictionary<string, IReadOnlyList<IReadOnlyList<MappedFamilyInfoDto>>> ifcTypeMappings,
			ModelsRepository.Connection.IRepositoryReadAccess readAccess)
		{
			var resultBuilder = ConstantDictionary.CreateBuilder<IfcObjectClass, ConstantList<IfcTypeMapping>>(ifcTypeMappings.Count);

			// Built once so that each family name in the configuration is resolved by a dictionary
			// lookup.
			var familyDescriptionByName = CreateFamilyDescriptionByNameDictionary(readAccess);

			foreach (var (ifcClassName, mappedFamilies) in ifcTypeMappings)
			{
				var mapperBuilder = ConstantList.CreateBuilder<IfcTypeMapping>(mappedFamilies.Count);

				foreach (var mappedFamilyInfos in mappedFamilies.ToReadOnly())
				{
					var ifcMapper = BuildIfcTypeMapper(mappedFamilyInfos.ToReadOnly(), familyDescriptionByName);
					mapperBuilder.Add(ifcMapper);
				}

				resultBuilder[new IfcObjectClass(ifcClassName)] = mapperBuilder.MoveToConstant();
			}

			return resultBuilder.MoveToConstant();
		}

		private static ConstantDictionary<string, IFamilyDescription>
			CreateFamilyDescriptionByNameDictionary(ModelsRepository.Connection.IRepositoryReadAccess readAccess)
		{
			var familiesBuilder = ConstantDictionary.CreateBuilder<string, IFamilyDescription>(0);

			foreach (var description in readAccess.FamilyDescriptions)
			{
				// This is indexer assignment, so when two descriptions share a name the later one
				// is kept.
				familiesBuilder[description.Name] = description;
			}

			return familiesBuilder.MoveToConstant();
		}

		private IfcTypeMapping BuildIfcTypeMapper(
			ReadOnlyList<MappedFamilyInfoDto> mappedFamilyInfos,
			ConstantDictionary<string, IFamilyDescription> familyDescriptionByName)
		{
			var familyMappersBuilder = ConstantList.CreateBuilder<IfcPropertiesToFamilyPropertiesMap>(mappedFamilyInfos.Count);

			foreach (var mappedFamilyInfo in mappedFamilyInfos)
			{
				var familyName = mappedFamilyInfo.FamilyName;

				// One unknown family name discards the whole group, including maps already built.
				// It leaves an empty mapping that TryGetMappingByFamilies never selects.
				if (!familyDescriptionByName.TryGetValue(familyName, out var family))
				{
					_ifcErrorsCollector.Add(Strings.MappingFamilyDoesNotExist(familyName));
					return new IfcTypeMapping(ConstantList<IfcPropertiesToFamilyPropertiesMap>.Empty);
				}

				var familyProperties = GetFamilyProperties(family).ToReadOnly();

				var familyPropertiesMappers = BuildFamilyPropertiesMappers(mappedFamilyInfo, familyProperties);

				var specifiedValuesInfos = BuildSpecifiedValuesInfo(mappedFamilyInfo, familyProperties);

				familyMappersBuilder.Add(new IfcPropertiesToFamilyPropertiesMap(family, familyPropertiesMappers,
					specifiedValuesInfos, _ifcErrorsCollector));
			}

			return new IfcTypeMapping(familyMappersBuilder.MoveToConstant());
		}

		private static IReadOnlyList<IPropertyDescription> GetFamilyProperties(IFamilyDescription familyDescription)
		{
			// Reuses the collection when it already is a list and copies it otherwise, so callers
			// can index it.
			var propertiesNotCasted = familyDescription.Properties;
			return propertiesNotCasted switch
			{
				IReadOnlyList<IPropertyDescription> readOnlyProperties => readOnlyProperties,
				_ => propertiesNotCasted.ToList()
			};
		}

		private static ConstantList<SpecifiedPropertyValue> BuildSpecifiedValuesInfo(
			MappedFamilyInfoDto mappedFamilyInfo,
			ReadOnlyList<IPropertyDescription> familyProperties)
		{
			var propertyValueByPropertyNameDictionary = mappedFamilyInfo.PropertiesValues;

			var resultBuilder = ConstantList.CreateBuilder<SpecifiedPropertyValue>(0);

			// Walks the family's properties rather than the configured values. Values naming a
			// property the family lacks are therefore dropped without an error, and the result
			// follows the family's property order.
			foreach (var familyProperty in familyProperties)
			{
				if (!propertyValueByPropertyNameDictionary.TryGetValue(familyProperty.Name, out var expectedValue))
				{
					continue;
				}

				resultBuilder.Add(new SpecifiedPropertyValue(familyProperty, expectedValue));
			}

			return resultBuilder.MoveToConstant();
		}

		private Dictionary<IfcPropertyInfo, IPropertyDescription> BuildFamilyPropertiesMappers(
			MappedFamilyInfoDto mappedFamilyInfo,
			ReadOnlyList<IPropertyDescription> familyProperties)
		{
			var familyPropertiesBuilder =
				new Dictionary<IfcPropertyInfo, IPropertyDescription>(mappedFamilyInfo.PropertiesMappings.Count);

			foreach (var (propertyName, ifcMapperDto) in mappedFamilyInfo.PropertiesMappings)
			{
				var ifcPropertyInfo = ifcMapperDto.ToIfcPropertyInfo();

				// Each IFC property may map to only one family property. A second mapping to the
				// same IFC property is reported, and the first is kept.
				if (familyPropertiesBuilder.ContainsKey(ifcPropertyInfo))
				{
					_ifcErrorsCollector.Add(Strings.PropertiesOrFamiliesNotImported);
					continue;
				}

				// Names are compared ordinally and case-sensitively; an unmatched name is reported
				// and skipped.
				var familyProperty = familyProperties.FirstOrDefault(p => p.Name.Equals(propertyName));

				if (familyProperty is null)
				{
					_ifcErrorsCollector.Add(Strings.PropertiesOrFamiliesNotImported);
					continue;
				}

				familyPropertiesBuilder[ifcPropertyInfo] = familyProperty;
			}

			return familyPropertiesBuilder;
		}

		private IReadOnlyDictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap>
			BuildIfcPropertiesToFamiliesMappers(IfcTypeMapping mapper)
		{
			var ifcFamiliesMappersByFamilyDescription =
				new Dictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap>();

			foreach (var familyMapper in mapper.FamiliesMappers)
			{
				var family = familyMapper.FamilyDescription;

				// A group naming the same family twice keeps its first map and reports the rest.
				if (!ifcFamiliesMappersByFamilyDescription.TryAdd(family, familyMapper))
				{
					_ifcErrorsCollector.Add(Strings.PropertiesOrFamiliesNotImported);
				}
			}

			return ifcFamiliesMappersByFamilyDescription;
		}
	}
}

/*
 * Answers two questions about a family field, its value type and its range of valid values, by
 * finding the field in a repository's family facade data. The field id names a facade and a field.
 * The facade is looked up among the non-hidden family descriptions, and its data is built by the
 * facade data creator on first request and then cached. The field is then found by id among that
 * data's properties. An unknown facade, a hidden family or an unknown field gives false rather
 * than an exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.CommonValueObjects;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.ServerUtils;

public sealed class ReadAccessPropertyValueInfoProvider : IPropertyValueInfoProvider
{
	private readonly IRepositoryReadAccess            _readAccess;
	private readonly IConcurrentFamilyFacadeDataCreator _familyFacadeDataCreator;

	/// <summary>
	/// Built on first access and then reused, so this instance does not see later changes to the
	/// repository's descriptions.
	/// </summary>
	private ConstantDictionary<FamilyFacadeId, IFamilyDescription>? _visibleDescriptionByFacadeId;
	/// <summary>
	/// Caches created facade data per facade id, so the creator runs at most once per facade. Ids
	/// with no visible description are not cached.
	/// </summary>
	private readonly Dictionary<FamilyFacadeId, IFamilyFacadeData> _familyDataByFacadeId = new();

	public ReadAccessPropertyValueInfoProvider(IRepositoryReadAccess readAccess, IConcurrentFamilyFacadeDataCreator familyFacadeDataCreator)
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		Guard.ThrowIf.Argument.IsNull(familyFacadeDataCreator);

		_readAccess = readAccess;
		_familyFacadeDataCreator = familyFacadeDataCreator;
	}

	private ConstantDictionary<FamilyFacadeId, IFamilyDescription> VisibleDescriptionByFacadeId => _visibleDescriptionByFacadeId ??=
			   _readAccess.FamilyDescriptions
			              .Where(description => description.Accessibility != FamilyAccessibility.Hidden)
			              .ToConstantDictionary(description => description.FacadeId);

	public bool TryProvidePropertyValueType(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(false)] out Type type)
	{
		Guard.ThrowIf.Argument.IsNull(familyFieldIdInHierarchy);

		if (TryGetPropertyData(familyFieldIdInHierarchy, out var propertyData))
		{
			type = propertyData.Type.ValueType;
			return true;
		}

		type = null;
		return false;
	}

	public bool TryProvideRangeValidValues(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(false)] out RangeValues? rangeValues)
	{
		Guard.ThrowIf.Argument.IsNull(familyFieldIdInHierarchy);

		// An empty list of valid values counts as having no range, so the method returns false
		// with a null result.
		if (TryGetPropertyData(familyFieldIdInHierarchy, out var propertyData) && !propertyData.RangeValidValues.IsEmpty())
		{
			rangeValues = new RangeValues(propertyData.RangeValidValues, false);
			return true;
		}

		rangeValues = null;
		return false;
	}

	private bool TryGetPropertyData(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(false)] out IPropertyData propertyData)
	{
		var familyData = FindVisibleFamilyData(familyFieldIdInHierarchy.FacadeId);
		if (familyData is not null)
			foreach (var property in familyData.Properties)
			{
				// The search over the facade's properties is linear, and the first property whose
				// id matches the field id is returned.
				if (property.Id == familyFieldIdInHierarchy.FieldId)
				{
					propertyData = property;
					return true;
				}
			}

		propertyData = null;
		return false;
	}

	private IFamilyFacadeData? FindVisibleFamilyData(FamilyFacadeId facadeId)
	{
		if (_familyDataByFacadeId.TryGetValue(facadeId, out var familyData))
			return familyData;

		if (!VisibleDescriptionByFacadeId.TryGetValue(facadeId, out var description))
			return null;

		familyData = _familyFacadeDataCreator.CreateFamilyData(description);
		_familyDataByFacadeId.Add(facadeId, familyData);
		return familyData;
	}
}

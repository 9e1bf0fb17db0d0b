using System;
using System.Collections.Generic;
using System.Windows.Input;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.FamiliesExplorer.FamilySelection;

/// <summary>
/// Создаёт модели представления выбора семейства.
/// </summary>
public interface ISelectGuaranteedOrAnyFamilyViewModelFactory
{
    /// <summary>
    /// Создаёт модель представления выбора семейства.
    /// </summary>
    ISelectGuaranteedOrAnyFamilyViewModel Create(
        Func<IEnumerable<IFamilyFacadeData>> familiesProvider,
        IFamilyAllowabilityFilter familyFilter,
        ICommand doubleClickCommand = null,
        Action<FamilyLocationInHierarchy> addPropertyWithFamilyLocation = null,
        Action<ConstantList<PropertyInHierarchyData>> addNestedProperty = null);
}

using System.Linq.Expressions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Every member but SetSingleProperty returns this setter, so calls can be chained;
/// SetSingleProperty ends the chain and returns the field id instead.
/// </summary>
public interface IFamilyFacadePropertiesSetter<TFacade>
    : IFamilyFacadePropertiesSetterBase<TFacade, IFamilyFacadePropertiesSetter<TFacade>>
    where TFacade : IPredefinedFamilyFacade
{
    /// <summary>
    /// set property lock state
    /// </summary>
    IFamilyFacadePropertiesSetter<TFacade> SetUnlock<TProperty>(Expression<Func<TFacade, TProperty>> accessor, bool isUnlock);
    /// <summary>
    /// clear property value
    /// </summary>
    IFamilyFacadePropertiesSetter<TFacade> ClearValue<TProperty>(Expression<Func<TFacade, TProperty>> accessor);
    /// <summary>
    /// sets property value using provided value updater func
    /// </summary>
    IFamilyFacadePropertiesSetter<TFacade> SetProperty<TProperty>(
            Expression<Func<TFacade, TProperty>> accessor, Func<TProperty, TProperty> valueUpdater);
    /// <summary>
    /// set property value and returns it's identifier
    /// </summary>
    InstanceFieldId SetSingleProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty property);
}

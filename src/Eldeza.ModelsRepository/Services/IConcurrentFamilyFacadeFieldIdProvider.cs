/*
 * Maps a property access expression on a facade type to the data field identifier that the
 * property denotes, with one method per facade kind.
 */
namespace Eldeza.ModelsRepository.Services;

using System.Linq.Expressions;
using ModelsRepository.DataProvider;
using ModelsRepository.PredefinedFamilies;

public interface IConcurrentFamilyFacadeFieldIdProvider
{
    /// <summary>
    /// Each method differs only in its constraint on TFacade: predefined, multiple or custom
    /// facade.
    /// </summary>
    DataValueFieldId FromPredefinedFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : IPredefinedFamilyFacade;

    DataValueFieldId FromMultipleFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : IMultipleFamilyFacade;

    DataValueFieldId FromCustomFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : ICustomFamilyFacade;
}

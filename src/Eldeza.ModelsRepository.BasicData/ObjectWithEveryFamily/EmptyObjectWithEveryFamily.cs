using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;

/// <summary>
/// Репрезентует пустой объект со всеми семействами 
/// </summary>
public sealed class EmptyObjectWithEveryFamily : IObjectWithEveryFamily
{
    /// <summary>
    /// Возвращает пустой объект со всеми семействами 
    /// </summary>
    public static readonly EmptyObjectWithEveryFamily Instance = new();
    
    /// <summary>
    /// The private constructor makes Instance the only object of this type, so one shared instance
    /// serves every caller.
    /// </summary>
    private EmptyObjectWithEveryFamily() {}

    /// <summary>
    /// Получает провайдер значений свойств семейств
    /// </summary>
    public IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider { get; } =
        new EmptyFamilyPropertyValues();

    
    /// <summary>
    /// Пытается получить ссылку на родительский объект, в который вложен данный 
    /// </summary>
    /// <param name="parentObject">
    /// Возвращаемая ссылка на родительский объект
    /// </param>
    /// <returns>
    /// Возвращает '<c>true</c>' , если есть родительский объект, и '<c>false</c>' в противном случае 
    /// </returns>
    public bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject)
    {
        // An out parameter must be assigned before returning; false tells callers the null is not
        // a parent.
        parentObject = null;
        return false;
    }
}

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Определение типа данных «список значений типа <typeparamref name="T" />» (значение — IReadOnlyList&lt;T&gt;).
/// </summary>
/// <typeparam name="T">Тип элемента списка.</typeparam>
public interface IGenericListTypeDefinition<T> : ITypeDefinition;

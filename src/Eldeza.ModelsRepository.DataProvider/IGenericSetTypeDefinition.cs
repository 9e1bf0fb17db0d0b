namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Определение типа данных «множество значений типа <typeparamref name="T" />» (значение — IReadOnlySet&lt;T&gt;).
/// </summary>
/// <typeparam name="T">Тип элемента множества.</typeparam>
public interface IGenericSetTypeDefinition<T> : ITypeDefinition;

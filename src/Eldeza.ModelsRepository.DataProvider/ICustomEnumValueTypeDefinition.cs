namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Определение типа данных «значение пользовательского перечисления».
/// </summary>
public interface ICustomEnumValueTypeDefinition : ITypeDefinition;

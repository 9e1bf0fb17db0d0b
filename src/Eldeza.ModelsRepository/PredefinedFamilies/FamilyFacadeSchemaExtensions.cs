using Eldeza.ModelsRepository.DataProvider;
using System;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Класс содержит методы расширения, предназначенные для заполнения сервисов.
    /// <seealso cref="IConcurrentFamilyFacadeSchema"/>
    /// </summary>
    public static class FamilyFacadeSchemaExtensions
    {
        /// <summary>
        /// Возвращает идентификатор предварительно заданного экземпляра семейства типизация подключением
        /// <typeparamref name="TFamily"/> в продукте. Используется для определения значения первичного
        /// ключа при создании экземпляра семейства типизация подключением.
        /// </summary>
        /// <typeparam name="TFamily">Тип подключения к типизации для создания семейства.</typeparam>
        /// <param name="schema">Схема встроенных данных, содержащая информацию о предварительно заданных семействах.</param>
        /// <returns>Идентификатор предварительно заданного экземпляра семейства типизация подключением <typeparamref name="TFamily"/>.</returns>
        public static RepositoryObjectId GetPredefinedTransientFamilyId<TFamily>(this IConcurrentFamilyFacadeSchema schema)
            where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            // Only schema is checked here; the Type overload checks it again together with the
            // type. The constraint also demands ISingleFamilyFacade, which the non-generic
            // overload does not enforce.
            Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
            return schema.GetPredefinedTransientFamilyId(typeof(TFamily));
        }
        /// <summary>
        /// Возвращает идентификатор предварительно заданного экземпляра семейства типизация подключением типа
        /// <paramref name="familyType"/> в продукте. Используется для определения значения первичного
        /// ключа при создании экземпляра семейства типизация подключением.
        /// </summary>
        /// <param name="familyType">Тип подключения к типизации для создания семейства.</param>
        /// <param name="schema">Схема встроенных данных, содержащая информацию о предварительно заданных семействах.</param>
        /// <returns>Идентификатор предварительно заданного экземпляра семейства <paramref name="familyType"/>.</returns>
        public static RepositoryObjectId GetPredefinedTransientFamilyId(this IConcurrentFamilyFacadeSchema schema, Type familyType)
        {
            // familyType is checked before schema, so with both null the error names familyType.
            Guard.ThrowIf.Argument.IsNull(familyType, nameof(familyType));
            Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
            // The id is resolved in two steps: first the predefined description for the type, then
            // the transient family id for that description.
            var familyDescription = schema.GetPredefinedFamilyDescription(familyType);
            return schema.GetPredefinedTransientFamilyId(familyDescription);
        }
        /// <summary>
        /// Возвращает идентификатор описания предварительно заданного семейства типизация подключением
        /// <typeparamref name="TFamily"/> в продукте. Используется для определения значения первичного
        /// ключа при создании семейства типизация подключением.
        /// </summary>
        /// <typeparam name="TFamily">Тип подключения к типизации для создания семейства.</typeparam>
        /// <param name="schema">Схема встроенных данных, содержащая информацию о предварительно заданных семействах.</param>
        /// <returns>Идентификатор предварительно заданного описания подключения <typeparamref name="TFamily"/>.</returns>
        public static FamilyFacadeId GetPredefinedFamilyDescriptionId<TFamily>(this IConcurrentFamilyFacadeSchema schema)
            where TFamily : class, IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
            // For predefined facades the id is taken from the description's FacadeId. Custom
            // facades instead ask the schema for the id directly.
            return schema.GetPredefinedFamilyDescription(typeof(TFamily)).FacadeId;
        }
        /// <summary>
        /// Возвращает идентификатор описания предварительно заданного семейства типизация подключением
        /// <typeparamref name="TFamily"/> в продукте. Используется для определения значения первичного
        /// ключа при создании семейства типизация подключением.
        /// </summary>
        /// <typeparam name="TFamily">Тип подключения к типизации для создания семейства.</typeparam>
        /// <param name="schema">Схема встроенных данных, содержащая информацию о пользовательских семействах.</param>
        /// <returns>Идентификатор предварительно заданного описания подключения <typeparamref name="TFamily"/>.</returns>
        public static FamilyFacadeId GetCustomFamilyDescriptionId<TFamily>(this IConcurrentFamilyFacadeSchema schema)
            where TFamily : class, ICustomFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
            // Custom families have no description lookup here, because the schema maps the type to
            // an id by itself.
            return schema.GetCustomFamilyDescriptionId(typeof(TFamily));
        }
        /// <summary>
        /// Возвращает идентификатор описания семейства типизация подключением, определяемый типом <paramref name="familyType"/>.
        /// Используется для определения значения первичного ключа при создании семейства типизация подключением.
        /// </summary>
        /// <param name="familyType">Тип подключения к типизации для создания семейства.</param>
        /// <param name="schema">Схема встроенных данных, содержащая информацию о пользовательских семействах.</param>
        /// <returns>Идентификатор описания подключения <paramref name="familyType"/>.</returns>
        public static FamilyFacadeId? GetFamilyDescriptionId(this IConcurrentFamilyFacadeSchema schema, Type familyType)
        {
            Guard.ThrowIf.Argument.IsNull(familyType, nameof(familyType));
            Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
            // Stays null when familyType implements neither facade interface. Callers get null
            // rather than an exception in that case.
            FamilyFacadeId? result = null;
            // The predefined check comes first, so a type implementing both
            // IPredefinedFamilyFacade and ICustomFamilyFacade is resolved as predefined.
            if (familyType.IsAssignableTo(typeof(IPredefinedFamilyFacade)))
            {
                result = schema.GetPredefinedFamilyDescription(familyType).FacadeId;
            }
            else if (familyType.IsAssignableTo(typeof(ICustomFamilyFacade)))
            {
                result = schema.GetCustomFamilyDescriptionId(familyType);
            }
            return result;
        }
    }
}

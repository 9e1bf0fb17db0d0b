using JetBrains.Annotations;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

/// <summary>
///     Поставщик размещения таблиц и реестров, не поддерживающий подготовку блоков: любой метод возвращает <see cref="PlacedTableBlock.NotSupported"/>.
/// </summary>
public sealed class NotSupportedPlacedTableBlockProvider : IConcurrentPlacedTableBlockProvider
    {
        /// <summary>
        ///     Экземпляр класса.
        /// </summary>
        [PublicAPI]
        public static readonly NotSupportedPlacedTableBlockProvider Instance = new NotSupportedPlacedTableBlockProvider();

        /// <summary>
        ///     Используется для создания экземпляра класса <see cref="NotSupportedPlacedTableBlockProvider"/>.
        /// </summary>
        private NotSupportedPlacedTableBlockProvider()
            {}

        #region Implementation of IConcurrentTableReferenceBlockProvider.
        /// <summary>
        ///     Выполняет подготовку таблицы для последующего размещения на чертеже.
        ///     В данной реализации не поддерживается, метод всегда возвращает значение <see cref="PlacedTableBlock.NotSupported"/>.
        /// </summary>
        /// <param name="cadController">
        ///     Контроллер, используемый для работы с координационно-графическим интерфейсом программы;
        ///     <see langword="null"/> (<see langword="Nothing"/> в Visual Basic) - не передавать.
        /// </param>
        /// <param name="tableReferenceId"> Идентификатор объекта, определяющего параметры размещаемой таблицы. </param>
        /// <param name="sourceViewId"> Идентификатор структуры данных, в которой реализованы механизмы для формирования исходных данных таблицы. </param>
        public PlacedTableBlock PrepareBlock(CadController cadController, FamilyId tableReferenceId, ViewId sourceViewId)
            {
                // Callers must check for NotSupported rather than expect an exception; the
                // arguments are ignored, so even invalid ids give the same result.
                return PlacedTableBlock.NotSupported;
            }
        #endregion

        #region Implementation of IConcurrentDocumentationRegisterBlockProvider.
        /// <summary>
        ///     Выполняет подготовку реестра для последующего размещения на чертеже.
        ///     В данной реализации не поддерживается, метод всегда возвращает значение <see cref="PlacedTableBlock.NotSupported"/>.
        /// </summary>
        /// <typeparam name="TData"> Тип структуры данных, описывающей описывающей числовые параметры и ресурсы реестра. </typeparam>
        /// <param name="cadController">
        ///     Контроллер, используемый для работы с координационно-графическим интерфейсом программы;
        ///     <see langword="null"/> (<see langword="Nothing"/> в Visual Basic) - не передавать.
        /// </param>
        /// <param name="registerId"> Идентификатор типа, определяющего параметры размещаемого реестра. </param>
        /// <param name="register"> Данные, определяющие параметры размещаемого реестра. </param>
        public PlacedTableBlock PrepareBlock<TData>(CadController cadController, FamilyId registerId, TData register)
            where TData : class, IDocumentationRegisterData
            {
                // The register argument is not checked here, so a null register also yields
                // NotSupported instead of ArgumentNullException, unlike the composite provider.
                return PlacedTableBlock.NotSupported;
            }
        #endregion
    }

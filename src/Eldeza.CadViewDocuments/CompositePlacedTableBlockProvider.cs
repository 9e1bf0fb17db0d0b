using System;
using JetBrains.Annotations;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

/// <summary>
///     Производный, который поставляет инструментарий для разметки таблицы на чертеже
/// на основе указанной схемы данных и заранее подготовленных программных средств разметки.
/// </summary>
public sealed class CompositePlacedTableBlockProvider : IConcurrentPlacedTableBlockProvider
    {
        /// <summary>
        /// Both collaborators are set once in the constructor and never replaced, so each call
        /// reaches the same provider for the lifetime of this instance.
        /// </summary>
        private readonly IConcurrentTableReferenceBlockProvider _tableReferenceBlockProvider;
        private readonly IConcurrentDocumentationRegisterBlockProvider _documentationRegisterBlockProvider;

        /// <summary>
        ///     Используется для создания экземпляра класса <see cref="CompositePlacedTableBlockProvider"/>.
        /// </summary>
        /// <param name="tableReferenceBlockProvider"> Поставщик способов размещения маркировочных вложений. </param>
        /// <param name="documentationRegisterBlockProvider"> Поставщик способов размещения реестров. </param>
        /// <exception cref="ArgumentNullException"> <paramref name="tableReferenceBlockProvider"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="documentationRegisterBlockProvider"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        public CompositePlacedTableBlockProvider([NotNull] IConcurrentTableReferenceBlockProvider tableReferenceBlockProvider, [NotNull] IConcurrentDocumentationRegisterBlockProvider documentationRegisterBlockProvider)
            {
                // The providers are checked before either field is assigned, so a half-built
                // instance with one null provider cannot exist.
                Guard.ThrowIf.Argument.IsNull(tableReferenceBlockProvider, nameof(tableReferenceBlockProvider));
                Guard.ThrowIf.Argument.IsNull(documentationRegisterBlockProvider, nameof(documentationRegisterBlockProvider));

                _tableReferenceBlockProvider = tableReferenceBlockProvider;
                _documentationRegisterBlockProvider = documentationRegisterBlockProvider;
            }

        #region Implementation of IConcurrentTableReferenceBlockProvider.
        /// <summary>
        ///     Выполняет подготовку таблицы для последующего размещения на чертеже.
        /// </summary>
        /// <param name="cadController">
        ///     Контроллер, используемый для работы с координационно-графическим интерфейсом программы;
        ///     <see langword="null"/> (<see langword="Nothing"/> в Visual Basic) - не передавать.
        /// </param>
        /// <param name="tableReferenceId"> Идентификатор объекта, определяющего параметры размещаемой таблицы. </param>
        /// <param name="sourceViewId"> Идентификатор структуры данных, в которой реализованы механизмы для формирования исходных данных таблицы. </param>
        /// <exception cref="InvalidOperationException"> Запрашиваемая таблица не зарегистрирована. </exception>
        /// <exception cref="CadPlatformException"> При работе с CAD-платформой возникла ошибка. </exception>
        public PlacedTableBlock PrepareBlock(CadController cadController, FamilyId tableReferenceId, ViewId sourceViewId)
            {
                // Table placement is passed through unchanged; any exception from the table
                // reference provider, including an unregistered table, reaches the caller as is.
                return _tableReferenceBlockProvider.PrepareBlock(cadController, tableReferenceId, sourceViewId);
            }
        #endregion

        #region Implementation of IConcurrentDocumentationRegisterBlockProvider.
        /// <summary>
        ///     Выполняет подготовку реестра для последующего размещения на чертеже.
        /// </summary>
        /// <typeparam name="TData"> Тип структуры данных, описывающей описывающей числовые параметры и ресурсы реестра. </typeparam>
        /// <param name="cadController">
        ///     Контроллер, используемый для работы с координационно-графическим интерфейсом программы;
        ///     <see langword="null"/> (<see langword="Nothing"/> в Visual Basic) - не передавать.
        /// </param>
        /// <param name="registerId"> Идентификатор типа, определяющего параметры размещаемого реестра. </param>
        /// <param name="register"> Данные, определяющие параметры размещаемого реестра. </param>
        /// <exception cref="ArgumentNullException"> <paramref name="register"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        /// <exception cref="InvalidOperationException"> Запрашиваемая таблица не зарегистрирована. </exception>
        /// <exception cref="CadPlatformException"> При работе с CAD-платформой возникла ошибка. </exception>
        public PlacedTableBlock PrepareBlock<TData>(CadController cadController, FamilyId registerId, TData register)
            where TData : class, IDocumentationRegisterData
            {
                // The register is checked here so a null argument fails with this parameter name
                // before the register provider is reached, even if that provider would report it
                // differently.
                Guard.ThrowIf.Argument.IsNull(register, nameof(register));
                // Only register placement goes to the second provider; the two overloads never
                // share a provider, so replacing one leaves the other behaviour intact.
                return _documentationRegisterBlockProvider.PrepareBlock(cadController, registerId, register);
            }
        #endregion
    }

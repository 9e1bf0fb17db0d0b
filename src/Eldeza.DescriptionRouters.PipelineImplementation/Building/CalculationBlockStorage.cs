// Автосгенерированный файл

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Eldeza.Pipeline;
    using Eldeza.Pipeline.Building;
    using Prisarix.Common.Guard;

    /// <summary>
    /// Хранилище регистраций блоков вычисления
    /// </summary>
    [GeneratedCodeAttribute("T4", "unknown")]
    internal sealed class CalculationBlockStorage : ICalculationBlockStorage
    {
        private readonly IPipelineBuilder _pipelineBuilder;
        private readonly ICalculationBlockStorageContainer _blockStorages = new CalculationBlockStorageContainer();
        private readonly ICalculationBlockStorageContainer _lightWeightBlockStorages = new CalculationBlockStorageContainer();
        private readonly ICalculationBlockStorageContainer _nonPureBlockStorages = new CalculationBlockStorageContainer();
        private readonly ICalculationBlockStorageContainer _lightWeightNonPureBlockStorages = new CalculationBlockStorageContainer();

        /// <summary>
        /// Создает хранилище регистраций блоков вычисления
        /// </summary>
        public CalculationBlockStorage(IPipelineBuilder pipelineBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(pipelineBuilder, nameof(pipelineBuilder));
            _pipelineBuilder = pipelineBuilder;
        }

        /// <summary>
        /// Возвращает регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetBlock<TBlock, TInput, TOutput, TArgument1>(Func<IDependenciesContext, TArgument1, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            var blockStorage = _blockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1>();
            if (!blockStorage.TryGetValue(argument1, out var registration))
            {
                registration = _pipelineBuilder.RegisterBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1));
                blockStorage.Add(argument1, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetBlock<TBlock, TInput, TOutput, TArgument1, TArgument2>(Func<IDependenciesContext, TArgument1, TArgument2, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1, TArgument2 argument2)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            var blockStorage = _blockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2>();
            var key = (argument1, argument2);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2));
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument3">Тип третьего аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <param name="argument3">Значение третьего аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3>(Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            Guard.ThrowIf.Argument.IsNull(argument3, nameof(argument3));
            var blockStorage = _blockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3>();
            var key = (argument1, argument2, argument3);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2, argument3));
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument3">Тип третьего аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument4">Тип четвертого аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <param name="argument3">Значение третьего аргумента</param>
        /// <param name="argument4">Значение четвертого аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4>(Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            Guard.ThrowIf.Argument.IsNull(argument3, nameof(argument3));
            Guard.ThrowIf.Argument.IsNull(argument4, nameof(argument4));
            var blockStorage = _blockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4>();
            var key = (argument1, argument2, argument3, argument4);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2, argument3, argument4));
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument3">Тип третьего аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument4">Тип четвертого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument5">Тип пятого аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <param name="argument3">Значение третьего аргумента</param>
        /// <param name="argument4">Значение четвертого аргумента</param>
        /// <param name="argument5">Значение пятого аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>(Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4, TArgument5 argument5)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            Guard.ThrowIf.Argument.IsNull(argument3, nameof(argument3));
            Guard.ThrowIf.Argument.IsNull(argument4, nameof(argument4));
            Guard.ThrowIf.Argument.IsNull(argument5, nameof(argument5));
            var blockStorage = _blockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>();
            var key = (argument1, argument2, argument3, argument4, argument5);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2, argument3, argument4, argument5));
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает регистрацию облегченного блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1>(Func<IDependenciesContext, TArgument1, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            var blockStorage = _lightWeightBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1>();
            if (!blockStorage.TryGetValue(argument1, out var registration))
            {
                registration = _pipelineBuilder.RegisterLightWeightBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1));
                blockStorage.Add(argument1, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает регистрацию облегченного блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1, TArgument2>(Func<IDependenciesContext, TArgument1, TArgument2, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1, TArgument2 argument2)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            var blockStorage = _lightWeightBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2>();
            var key = (argument1, argument2);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterLightWeightBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2));
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает регистрацию облегченного блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument3">Тип третьего аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <param name="argument3">Значение третьего аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3>(Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            Guard.ThrowIf.Argument.IsNull(argument3, nameof(argument3));
            var blockStorage = _lightWeightBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3>();
            var key = (argument1, argument2, argument3);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterLightWeightBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2, argument3));
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает регистрацию облегченного блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument3">Тип третьего аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument4">Тип четвертого аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <param name="argument3">Значение третьего аргумента</param>
        /// <param name="argument4">Значение четвертого аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4>(Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            Guard.ThrowIf.Argument.IsNull(argument3, nameof(argument3));
            Guard.ThrowIf.Argument.IsNull(argument4, nameof(argument4));
            var blockStorage = _lightWeightBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4>();
            var key = (argument1, argument2, argument3, argument4);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterLightWeightBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2, argument3, argument4));
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает регистрацию облегченного блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument3">Тип третьего аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument4">Тип четвертого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument5">Тип пятого аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <param name="argument3">Значение третьего аргумента</param>
        /// <param name="argument4">Значение четвертого аргумента</param>
        /// <param name="argument5">Значение пятого аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>(Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5, IConcurrentCalculationBlock<TInput, TOutput>> registrator, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4, TArgument5 argument5)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            Guard.ThrowIf.Argument.IsNull(argument3, nameof(argument3));
            Guard.ThrowIf.Argument.IsNull(argument4, nameof(argument4));
            Guard.ThrowIf.Argument.IsNull(argument5, nameof(argument5));
            var blockStorage = _lightWeightBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>();
            var key = (argument1, argument2, argument3, argument4, argument5);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterLightWeightBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2, argument3, argument4, argument5));
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает нечистую регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="valuesToEvaluateOnStart">Значения, которые требуется вычислить сразу при запуске</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1>(Func<IDependenciesContext, TArgument1, IConcurrentCalculationBlock<TInput, TOutput>> registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            var blockStorage = _nonPureBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1>();
            if (!blockStorage.TryGetValue(argument1, out var registration))
            {
                registration = _pipelineBuilder.RegisterNonPureBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1), valuesToEvaluateOnStart);
                blockStorage.Add(argument1, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает нечистую регистрацию облегченного блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="valuesToEvaluateOnStart">Значения, которые требуется вычислить сразу при запуске</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetLightWeightNonPureBlock<TBlock, TInput, TOutput, TArgument1, TArgument2>(Func<IDependenciesContext, TArgument1, TArgument2, IConcurrentCalculationBlock<TInput, TOutput>> registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1, TArgument2 argument2)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            var blockStorage = _lightWeightNonPureBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2>();
            var key = (argument1, argument2);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterLightWeightNonPureBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2), valuesToEvaluateOnStart);
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает нечистую регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="valuesToEvaluateOnStart">Значения, которые требуется вычислить сразу при запуске</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1, TArgument2>(Func<IDependenciesContext, TArgument1, TArgument2, IConcurrentCalculationBlock<TInput, TOutput>> registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1, TArgument2 argument2)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            var blockStorage = _nonPureBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2>();
            var key = (argument1, argument2);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterNonPureBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2), valuesToEvaluateOnStart);
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает нечистую регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument3">Тип третьего аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="valuesToEvaluateOnStart">Значения, которые требуется вычислить сразу при запуске</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <param name="argument3">Значение третьего аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3>(Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, IConcurrentCalculationBlock<TInput, TOutput>> registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            Guard.ThrowIf.Argument.IsNull(argument3, nameof(argument3));
            var blockStorage = _nonPureBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3>();
            var key = (argument1, argument2, argument3);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterNonPureBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2, argument3), valuesToEvaluateOnStart);
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает нечистую регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument3">Тип третьего аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument4">Тип четвертого аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="valuesToEvaluateOnStart">Значения, которые требуется вычислить сразу при запуске</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <param name="argument3">Значение третьего аргумента</param>
        /// <param name="argument4">Значение четвертого аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4>(Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4, IConcurrentCalculationBlock<TInput, TOutput>> registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            Guard.ThrowIf.Argument.IsNull(argument3, nameof(argument3));
            Guard.ThrowIf.Argument.IsNull(argument4, nameof(argument4));
            var blockStorage = _nonPureBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4>();
            var key = (argument1, argument2, argument3, argument4);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterNonPureBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2, argument3, argument4), valuesToEvaluateOnStart);
                blockStorage.Add(key, registration);
            }

            return registration;
        }

        /// <summary>
        /// Возвращает нечистую регистрацию блока вычисления
        /// </summary>
        /// <typeparam name="TBlock">Тип регистрируемого блока</typeparam>
        /// <typeparam name="TInput">Тип входного параметра блока</typeparam>
        /// <typeparam name="TOutput">Тип выходного значения блока</typeparam>
        /// <typeparam name="TArgument1">Тип первого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument2">Тип второго аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument3">Тип третьего аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument4">Тип четвертого аргумента фабрики экземпляра блока</typeparam>
        /// <typeparam name="TArgument5">Тип пятого аргумента фабрики экземпляра блока</typeparam>
        /// <param name="registrator">Фабрика экземпляра блока</param>
        /// <param name="valuesToEvaluateOnStart">Значения, которые требуется вычислить сразу при запуске</param>
        /// <param name="argument1">Значение первого аргумента</param>
        /// <param name="argument2">Значение второго аргумента</param>
        /// <param name="argument3">Значение третьего аргумента</param>
        /// <param name="argument4">Значение четвертого аргумента</param>
        /// <param name="argument5">Значение пятого аргумента</param>
        /// <returns>Регистрация блока вычисления</returns>
        public IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>(Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5, IConcurrentCalculationBlock<TInput, TOutput>> registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4, TArgument5 argument5)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            Guard.ThrowIf.Argument.IsNull(argument1, nameof(argument1));
            Guard.ThrowIf.Argument.IsNull(argument2, nameof(argument2));
            Guard.ThrowIf.Argument.IsNull(argument3, nameof(argument3));
            Guard.ThrowIf.Argument.IsNull(argument4, nameof(argument4));
            Guard.ThrowIf.Argument.IsNull(argument5, nameof(argument5));
            var blockStorage = _nonPureBlockStorages.GetBlockStorage<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>();
            var key = (argument1, argument2, argument3, argument4, argument5);
            if (!blockStorage.TryGetValue(key, out var registration))
            {
                registration = _pipelineBuilder.RegisterNonPureBlock<TBlock, TInput, TOutput>(context => registrator(context, argument1, argument2, argument3, argument4, argument5), valuesToEvaluateOnStart);
                blockStorage.Add(key, registration);
            }

            return registration;
        }
    }
}

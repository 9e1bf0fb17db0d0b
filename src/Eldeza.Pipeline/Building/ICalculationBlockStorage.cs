using Eldeza.Container;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Eldeza.Pipeline.Building;

[GeneratedCode("T4", "unknown")]
public interface ICalculationBlockStorage
{
    IRegistration<TBlock, TInput, TOutput> GetBlock<TBlock, TInput, TOutput, TArgument1>(
                Func<IDependenciesContext, TArgument1, IConcurrentCalculationBlock<TInput, TOutput>> registrator,
                TArgument1 argument1)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> GetBlock<TBlock, TInput, TOutput, TArgument1, TArgument2>(
                Func<IDependenciesContext, TArgument1, TArgument2, IConcurrentCalculationBlock<TInput, TOutput>>
                    registrator,
                TArgument1 argument1, TArgument2 argument2)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput>
            GetBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3>(
                    Func<IDependenciesContext, TArgument1, TArgument2, TArgument3,
                            IConcurrentCalculationBlock<TInput, TOutput>>
                        registrator,
                    TArgument1 argument1, TArgument2 argument2, TArgument3 argument3)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput>
            GetBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4>(
                    Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4,
                            IConcurrentCalculationBlock<TInput, TOutput>>
                        registrator,
                    TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput>
            GetBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>(
                    Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5,
                            IConcurrentCalculationBlock<TInput, TOutput>>
                        registrator,
                    TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4,
                    TArgument5 argument5)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1>(
                Func<IDependenciesContext, TArgument1, IConcurrentCalculationBlock<TInput, TOutput>> registrator,
                TArgument1 argument1)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1, TArgument2>(
                Func<IDependenciesContext, TArgument1, TArgument2, IConcurrentCalculationBlock<TInput, TOutput>>
                    registrator,
                TArgument1 argument1, TArgument2 argument2)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput>
            GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3>(
                    Func<IDependenciesContext, TArgument1, TArgument2, TArgument3,
                            IConcurrentCalculationBlock<TInput, TOutput>>
                        registrator,
                    TArgument1 argument1, TArgument2 argument2, TArgument3 argument3)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput>
            GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4>(
                    Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4,
                            IConcurrentCalculationBlock<TInput, TOutput>>
                        registrator,
                    TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput>
            GetLightWeightBlock<TBlock, TInput, TOutput, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>(
                    Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5,
                            IConcurrentCalculationBlock<TInput, TOutput>>
                        registrator,
                    TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4,
                    TArgument5 argument5)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1>(
                Func<IDependenciesContext, TArgument1, IConcurrentCalculationBlock<TInput, TOutput>> registrator,
                IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> GetLightWeightNonPureBlock<TBlock, TInput, TOutput, TArgument1,
            TArgument2>(
                Func<IDependenciesContext, TArgument1, TArgument2, IConcurrentCalculationBlock<TInput, TOutput>>
                    registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1,
                TArgument2 argument2)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1, TArgument2>(
                Func<IDependenciesContext, TArgument1, TArgument2, IConcurrentCalculationBlock<TInput, TOutput>>
                    registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1,
                TArgument2 argument2)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1, TArgument2,
            TArgument3>(
                Func<IDependenciesContext, TArgument1, TArgument2, TArgument3,
                        IConcurrentCalculationBlock<TInput, TOutput>>
                    registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1,
                TArgument2 argument2, TArgument3 argument3)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1, TArgument2,
            TArgument3, TArgument4>(
                Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4,
                        IConcurrentCalculationBlock<TInput, TOutput>>
                    registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1,
                TArgument2 argument2, TArgument3 argument3, TArgument4 argument4)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> GetNonPureBlock<TBlock, TInput, TOutput, TArgument1, TArgument2,
            TArgument3, TArgument4, TArgument5>(
                Func<IDependenciesContext, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5,
                        IConcurrentCalculationBlock<TInput, TOutput>>
                    registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart, TArgument1 argument1,
                TArgument2 argument2, TArgument3 argument3, TArgument4 argument4, TArgument5 argument5)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;
}

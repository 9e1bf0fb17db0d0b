/*
 * Extension methods that chain calculation blocks. Each one takes one or two registrations, checks
 * its arguments for null, and asks the block storage for a block built by a static factory. The
 * factory gets back a context, the registrations and any delegates as separate arguments. It
 * declares the registrations as dependencies through the context and constructs a concrete block
 * around them. Every method except WithTerminalBlock returns the storage's result, a registration
 * of the new block, so calls can be chained. WithSelect, WithLightweightSelect and the WithAction
 * and WithPureAction overloads turn a None input into None, or skip it, without calling the
 * caller's delegate.
 */
using Eldeza.Pipeline.Building;
using Eldeza.Functional;
using Prisarix.Common.Guard;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// The methods come in pairs that differ only in storage path. GetBlock and GetLightWeightBlock
/// serve pure blocks, and GetNonPureBlock and GetLightWeightNonPureBlock serve blocks with effects.
/// Only the non-pure requests also carry an input sequence ahead of the registrations.
/// </summary>
public static class RegistrationExtensions
{
    /// <summary>
    /// Filters an optional stream. The factory is static, so it cannot capture anything. The
    /// predicate reaches the block only through the storage's extra arguments, and the storage can
    /// reuse a block it already built for the same registration and predicate.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> WithWhere<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> registration,
        Func<TData, bool>                                                                                 predicate,
        ICalculationBlockStorage                                                                          calculationBlockStorage
    )
    {
        // predicate is checked together with the registration and the storage because the factory
        // hands it to the block unchanged, and the block has no other source for it.
        ThrowIf.Argument.IsNull(predicate);
        ThrowIf.Argument.IsNull(registration);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // Uses GetBlock rather than GetLightWeightBlock, so this produces a different kind of
        // block from WithLightweightWhere for the same registration and predicate.
        return calculationBlockStorage.GetBlock<
            IConcurrentCalculationBlock<TInput, Optional<TData>>,
            TInput,
            Optional<TData>,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Func<TData, bool>
        >(
            static (context, innerRegistration, innerPredicate) => new ConcurrentWhereByOutputBlock<TInput, TData>
            (
                context.DeclareTaggableDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration), innerPredicate
            ),
            registration,
            predicate
        );
    }

    /// <summary>
    /// Same filter as WithWhere, but requested through the lightweight storage path.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> WithLightweightWhere<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> registration,
        Func<TData, bool>                                                                                 predicate,
        ICalculationBlockStorage                                                                          calculationBlockStorage
    )
    {
        ThrowIf.Argument.IsNull(predicate);
        ThrowIf.Argument.IsNull(registration);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // The factory gives the block innerPredicate.Invoke, a new delegate over the predicate,
        // where WithWhere gives it the predicate itself. In both methods the storage receives the
        // caller's predicate as its last extra argument.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentCalculationBlock<TInput, Optional<TData>>,
            TInput,
            Optional<TData>,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Func<TData, bool>
        >(
            static (context, innerRegistration, innerPredicate) => new ConcurrentWhereByOutputBlock<TInput, TData>
            (
                context.DeclareTaggableDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                innerPredicate.Invoke
            ),
            registration,
            predicate
        );
    }

    /// <summary>
    /// Projects the value inside an optional stream. A None input maps straight to None, so the
    /// selector only ever sees values that are present.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, Optional<TSelectedData>>, TInput, Optional<TSelectedData>> WithSelect<TInput, TData, TSelectedData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> registration,
        Func<TData, TSelectedData>                                                                        selector,
        ICalculationBlockStorage                                                                          calculationBlockStorage
    )
    {
        // selector is required even though a None input never reaches it, because every present
        // value goes through it.
        ThrowIf.Argument.IsNull(selector);
        ThrowIf.Argument.IsNull(registration);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // The mapping lambda is not static: it captures innerSelector, a parameter of the static
        // factory, which a static outer lambda may still pass down. Traced with selector x => x *
        // 2, a present 3 becomes a present 6. A None input becomes None and the selector is never
        // called.
        return calculationBlockStorage.GetBlock<
            IConcurrentCalculationBlock<TInput, Optional<TSelectedData>>,
            TInput,
            Optional<TSelectedData>,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Func<TData, TSelectedData>
            >(
                static (context, innerRegistration, innerSelector) => new ConcurrentSelectBlock<TInput, Optional<TData>, Optional<TSelectedData>>
                (
                    context.DeclareTaggableDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                    data => data.HasValue ? innerSelector.Invoke(data.Value) : Optional<TSelectedData>.None
                ),
                registration,
                selector
            );
    }

    /// <summary>
    /// Lightweight counterpart of WithSelect. The mapping is the same and only the storage method
    /// differs.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, Optional<TSelectedData>>, TInput, Optional<TSelectedData>> WithLightweightSelect<TInput, TData, TSelectedData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> registration,
        Func<TData, TSelectedData>                                                                        selector,
        ICalculationBlockStorage                                                                          calculationBlockStorage
    )
    {
        ThrowIf.Argument.IsNull(selector);
        ThrowIf.Argument.IsNull(registration);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // Because the None short-cut lives in the lambda, the select block stays typed over the
        // whole Optional<TData> source output and needs no rule of its own for absent values.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentCalculationBlock<TInput, Optional<TSelectedData>>,
            TInput,
            Optional<TSelectedData>,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Func<TData, TSelectedData>
            >(
                static (context, innerRegistration, innerSelector) => new ConcurrentSelectBlock<TInput, Optional<TData>, Optional<TSelectedData>>
                (
                    context.DeclareTaggableDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                    data => data.HasValue ? innerSelector.Invoke(data.Value) : Optional<TSelectedData>.None
                ),
                registration,
                selector
            );
    }

    /// <summary>
    /// Adapts a block keyed by TSelectedInput so that it can be queried with TInput, by mapping
    /// each input through the selector before the lookup.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, TData>, TInput, TData> WithInputSelect<TInput, TData, TSelectedInput>
    (
        this IRegistration<IConcurrentCalculationBlock<TSelectedInput, TData>, TSelectedInput, TData> registration,
        Func<TInput, TSelectedInput>                                                                  selector,
        ICalculationBlockStorage                                                                      calculationBlockStorage
    )
    {
        // All three arguments reach the storage call, and the selector becomes part of the block,
        // so each is checked before the storage is touched.
        ThrowIf.Argument.IsNull(selector);
        ThrowIf.Argument.IsNull(registration);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // Unlike most helpers here, the source is declared with DeclareDependency rather than
        // DeclareTaggableDependency, and the data type TData stays unwrapped rather than Optional.
        // As a trace with selector s => s.Length over string inputs, querying "abc" reads the
        // source block's output for 3.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentCalculationBlock<TInput, TData>,
            TInput,
            TData,
            IRegistration<IConcurrentCalculationBlock<TSelectedInput, TData>, TSelectedInput, TData>,
            Func<TInput, TSelectedInput>
            >(
                static (context, innerRegistration, innerSelector) => new ConcurrentInputSelectorBlock<TInput, TSelectedInput, TData>
                (
                    context.DeclareDependency<IConcurrentCalculationBlock<TSelectedInput, TData>, TSelectedInput, TData>(innerRegistration),
                    innerSelector
                ),
                registration,
                selector
            );
    }

    /// <summary>
    /// Like WithInputSelect, but the storage is asked for an IConcurrentUpdatedInputSelectorBlock.
    /// The caller still receives it typed as a plain calculation block.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, TData>, TInput, TData> WithUpdatedInputSelect<TInput, TData, TSelectedInput>
    (
        this IRegistration<IConcurrentCalculationBlock<TSelectedInput, TData>, TSelectedInput, TData> registration,
        Func<TInput, TSelectedInput>                                                                  selector,
        ICalculationBlockStorage                                                                      calculationBlockStorage
    )
    {
        ThrowIf.Argument.IsNull(selector);
        ThrowIf.Argument.IsNull(registration);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // Compared with WithInputSelect, the storage's block type argument is
        // IConcurrentUpdatedInputSelectorBlock and the source is declared taggable. The selector,
        // the source registration type and the returned registration type stay the same as there.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentUpdatedInputSelectorBlock<TInput, TSelectedInput, TData>,
            TInput,
            TData,
            IRegistration<IConcurrentCalculationBlock<TSelectedInput, TData>, TSelectedInput, TData>,
            Func<TInput, TSelectedInput>
            >(
                static (context, innerRegistration, innerSelector) => new ConcurrentUpdatedInputSelectorBlock<TInput, TSelectedInput, TData>
                (
                    context.DeclareTaggableDependency<IConcurrentCalculationBlock<TSelectedInput, TData>, TSelectedInput, TData>(innerRegistration),
                    innerSelector
                ),
                registration,
                selector
            );
    }

    /// <summary>
    /// The source block maps TSelectedInput to an optional dictionary keyed by TInput. The
    /// resulting block maps each TInput to its own entry in that dictionary. The selector picks
    /// which source input holds the dictionary for a given TInput.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, Optional<TValue>>, TInput, Optional<TValue>> WithOwnEntrySelect<TInput,  TValue, TSelectedInput>
    (
        this IRegistration<IConcurrentCalculationBlock<TSelectedInput, Optional<ConstantDictionary<TInput, TValue>>>, TSelectedInput, Optional<ConstantDictionary<TInput, TValue>>>
        registration,

        Func<TInput, TSelectedInput>            selector,
        ICalculationBlockStorage calculationBlockStorage
    )
        where TInput : IEquatable<TInput>
    {
        // selector decides which source input's dictionary each TInput reads, so it is checked
        // along with the registration and the storage.
        ThrowIf.Argument.IsNull(selector);
        ThrowIf.Argument.IsNull(registration);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // The IEquatable constraint sits on TInput, the key type of the source's dictionaries. For
        // example, if the selector maps inputs a1 and a2 to the same source input s, both are
        // served from s's one dictionary, and a1 reads its own entry there.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentOwnEntrySelectorBlock<TInput, TSelectedInput, TValue>,
            TInput,
            Optional<TValue>,
            IRegistration<IConcurrentCalculationBlock<TSelectedInput, Optional<ConstantDictionary<TInput, TValue>>>, TSelectedInput, Optional<ConstantDictionary<TInput, TValue>>>,
            Func<TInput, TSelectedInput>
            >(
                static
                (context, innerRegistration, innerSelector) => new ConcurrentOwnEntrySelectorBlock<TInput, TSelectedInput, TValue>
                (
                    context.DeclareTaggableDependency<IConcurrentCalculationBlock<TSelectedInput, Optional<ConstantDictionary<TInput, TValue>>>, TSelectedInput, Optional<ConstantDictionary<TInput, TValue>>>(innerRegistration),
                    innerSelector
                ),
                registration,
                selector
            );
    }

    /// <summary>
    /// Lifts a non-optional stream into an optional one so it can feed the Optional-based helpers
    /// in this class. Every value is wrapped, and no value is filtered out here.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> ToOptional<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, TData>, TInput, TData> registration,
        ICalculationBlockStorage                                                       calculationBlockStorage
    )
    {
        // No delegate is involved here, so only the registration and the storage are checked.
        ThrowIf.Argument.IsNull(registration);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // Like WithTerminalBlock, this storage call carries only the registration as an extra
        // argument. The wrapper static data => new Optional<TData>(data) captures nothing, so no
        // delegate has to reach the factory. A source value 5 comes out as an Optional holding 5.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>,
            IRegistration<IConcurrentCalculationBlock<TInput, TData>, TInput, TData>
            >(
                static (context, innerRegistration) => new ConcurrentSelectBlock<TInput, TData, Optional<TData>>
                (
                    context.DeclareTaggableDependency<IConcurrentCalculationBlock<TInput, TData>, TInput, TData>(innerRegistration),
                    static data => new Optional<TData>(data)
                ),
                registration
            );
    }

    /// <summary>
    /// Pairs two optional streams that share an input type into an optional tuple. The first
    /// registration fills Item1 and the second fills Item2.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, Optional<(TData1, TData2)>>, TInput, Optional<(TData1, TData2)>> JoinWith<TInput, TData1, TData2>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData1>>, TInput, Optional<TData1>> registration1,
        IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData2>>, TInput, Optional<TData2>>      registration2,
        ICalculationBlockStorage                                                                                   calculationBlockStorage
    )
    {
        ThrowIf.Argument.IsNull(registration1);
        ThrowIf.Argument.IsNull(registration2);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // Both sources are declared as plain dependencies in parameter order, and the storage
        // receives two registrations and no delegate, so the pairing runs no caller code. Per the
        // interface's rule, present 1 and present "x" for one input give present (1, "x"), and
        // None on either side gives no pair.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentCalculationBlock<TInput, Optional<(TData1, TData2)>>,
            TInput,
            Optional<(TData1, TData2)>,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData1>>, TInput, Optional<TData1>>,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData2>>, TInput, Optional<TData2>>
            >(
                static (context, innerRegistration1, innerRegistration2) => new ConcurrentInnerJoinBlock<TInput, TData1, TData2>
                (
                    context.DeclareDependency<IConcurrentCalculationBlock<TInput, Optional<TData1>>, TInput, Optional<TData1>>(innerRegistration1),
                    context.DeclareDependency<IConcurrentCalculationBlock<TInput, Optional<TData2>>, TInput, Optional<TData2>>(innerRegistration2)
                ),
                registration1,
                registration2
            );
    }

    /// <summary>
    /// Combines two optional streams of the same type. The registrations reach the block in the
    /// order given, so swapping them changes which stream is listed first for the selector.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> FirstNotNoneWith<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> registration1,
        IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>      registration2,
        ICalculationBlockStorage                                                                                   calculationBlockStorage
    )
    {
        ThrowIf.Argument.IsNull(registration1);
        ThrowIf.Argument.IsNull(registration2);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // registration1 becomes the block's first constructor argument and registration2 its
        // second, both as plain dependencies. Under the interface's first-with-a-value rule,
        // present 7 and present 9 give 7, and None followed by present 9 gives 9.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentCalculationBlock<TInput, Optional<TData>>,
            TInput,
            Optional<TData>,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>
            >(
                static (context, innerRegistration1, innerRegistration2) => new ConcurrentFirstNotNoneSelector<TInput, TData>
                (
                    context.DeclareDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration1),
                    context.DeclareDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration2)
                ),
                registration1,
                registration2
            );
    }

    /// <summary>
    /// Runs registration1 for each element that registration2 produces for an input. The block's
    /// own output is None, so it exists for its effects.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None> WithNonPureAggregation<TInput, TIntermediate, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TIntermediate, TData>, TIntermediate, TData>                                       registration1,
        IRegistration<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>, TInput, IReadOnlyCollection<TIntermediate>> registration2,
        ICalculationBlockStorage                                                                                                           calculationBlockStorage
    )
    {
        ThrowIf.Argument.IsNull(registration1);
        ThrowIf.Argument.IsNull(registration2);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // The factory declares registration2, the collection source, before registration1, the
        // per-element source, so the constructor order is the reverse of the parameter order.
        // Array.Empty<TInput>() fills the non-pure input sequence, and it is the same cached empty
        // array on every call.
        return calculationBlockStorage.GetNonPureBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TIntermediate, TData>, TIntermediate, TData>,
            IRegistration<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>, TInput, IReadOnlyCollection<TIntermediate>>
            >(
                static (context, innerRegistration1, innerRegistration2) => new ConcurrentNonPureDataAggregator<TInput, TIntermediate, TData>
                (
                    context.DeclareDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>, TInput, IReadOnlyCollection<TIntermediate>>(innerRegistration2),
                    context.DeclareDependency<IConcurrentCalculationBlock<TIntermediate, TData>, TIntermediate, TData>(innerRegistration1)
                ),
                Array.Empty<TInput>(),
                registration1,
                registration2
            );
    }

    /// <summary>
    /// Aggregation variant built on ConcurrentNonPureDataAggregatorWithInputsReevaluation. The
    /// dependency order is the same as in WithNonPureAggregation: the collection first, then the
    /// per-item block.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None> WithNonPureAggregationWithReevaluation<TInput, TIntermediate, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TIntermediate, TData>, TIntermediate, TData>                                       registration1,
        IRegistration<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>, TInput, IReadOnlyCollection<TIntermediate>> registration2,
        ICalculationBlockStorage                                                                                                           calculationBlockStorage
    )
    {
        // The null checks here run in a different order from the other overloads. Every check
        // still runs before the storage is touched, so a null argument never leaves a block behind
        // in the storage.
        ThrowIf.Argument.IsNull(calculationBlockStorage);
        // Like the other overloads, these checks cover both registrations as well as the storage.
        ThrowIf.Argument.IsNull(registration1);
        ThrowIf.Argument.IsNull(registration2);

        // This overload and the ownerSelector overload share a name but build different block
        // types. This one constructs ConcurrentNonPureDataAggregatorWithInputsReevaluation, and
        // the other constructs ConcurrentNonPureDataAggregatorWithOwnerReevaluation.
        return calculationBlockStorage.GetNonPureBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TIntermediate, TData>, TIntermediate, TData>,
            IRegistration<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>, TInput, IReadOnlyCollection<TIntermediate>>
        >(
            static (context, innerRegistration1, innerRegistration2) => new ConcurrentNonPureDataAggregatorWithInputsReevaluation<TInput, TIntermediate, TData>
            (
                context.DeclareDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>, TInput, IReadOnlyCollection<TIntermediate>>(innerRegistration2),
                context.DeclareDependency<IConcurrentCalculationBlock<TIntermediate, TData>, TIntermediate, TData>(innerRegistration1)
            ),
            Array.Empty<TInput>(),
            registration1,
            registration2
        );
    }

    /// <summary>
    /// Overload that also takes ownerSelector. It maps an intermediate item back to the input that
    /// owns it, or to None when no owner applies. The selector is passed to the storage as an
    /// argument so the static factory can reach it.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None> WithNonPureAggregationWithReevaluation<TInput, TIntermediate, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TIntermediate, TData>, TIntermediate, TData>                                       registration1,
        IRegistration<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>, TInput, IReadOnlyCollection<TIntermediate>> registration2,
        Func<TIntermediate, Optional<TInput>>                                                                                              ownerSelector,
        ICalculationBlockStorage                                                                                                           calculationBlockStorage
    )
    {
        ThrowIf.Argument.IsNull(calculationBlockStorage);
        ThrowIf.Argument.IsNull(registration1);
        ThrowIf.Argument.IsNull(registration2);
        // ownerSelector travels through the storage as the third extra argument and is the block's
        // only way to map elements back to inputs, so it is checked with the rest.
        ThrowIf.Argument.IsNull(ownerSelector);

        // This uses the storage overload that takes three extra arguments. The factory declares
        // the collection source first and the per-element source second, then passes selector, its
        // fourth parameter and the caller's ownerSelector, as the block's last constructor
        // argument.
        return calculationBlockStorage.GetNonPureBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TIntermediate, TData>, TIntermediate, TData>,
            IRegistration<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>, TInput, IReadOnlyCollection<TIntermediate>>,
            Func<TIntermediate, Optional<TInput>>
            >(
                static (context, innerRegistration1, innerRegistration2, selector) =>
                    new ConcurrentNonPureDataAggregatorWithOwnerReevaluation<TInput, TIntermediate, TData>
                    (
                        context.DeclareDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>, TInput, IReadOnlyCollection<TIntermediate>>(innerRegistration2),
                        context.DeclareDependency<IConcurrentCalculationBlock<TIntermediate, TData>, TIntermediate, TData>(innerRegistration1),
                        selector
                    ),
                Array.Empty<TInput>(),
                registration1,
                registration2,
                ownerSelector
            );
    }

    /// <summary>
    /// Runs the action for each present value and returns a None stream. Because it is a non-pure
    /// block, the storage keeps it apart from pure blocks for the same arguments.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None>
    WithAction<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> originalRegistration,
        Action<TData>                                                                                     action,
        ICalculationBlockStorage                                                                          calculationBlockStorage)
    {
        ThrowIf.Argument.IsNull(originalRegistration);
        ThrowIf.Argument.IsNull(action);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // The adapter inside the factory ignores its first parameter, the input, and captures
        // innerAction. Traced: a present value 4 calls action(4). The non-pure path receives
        // Array.Empty<TInput>() as its input sequence, ahead of the registration and the action.
        return calculationBlockStorage.GetNonPureBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Action<TData>
            >(
                static (context, innerRegistration, innerAction) => new ConcurrentActionBlock<TInput, Optional<TData>>
                (
                    context.DeclareTaggableDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                    (_, data) =>
                    {
                        // A None input is skipped silently, so the action never sees an absent
                        // value.
                        if (data.HasValue)
                            innerAction(data.Value);
                    }
                ),
                Array.Empty<TInput>(),
                originalRegistration,
                action
            );
    }

    /// <summary>
    /// Same behaviour as WithAction, but requested through GetBlock. No input sequence is passed,
    /// unlike the non-pure variant.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None> WithPureAction<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> originalRegistration,
        Action<TData>                                                                                     action,
        ICalculationBlockStorage                                                                          calculationBlockStorage)
    {
        // The checks run storage, action, registration. The order only decides which argument is
        // reported when several are null.
        ThrowIf.Argument.IsNull(calculationBlockStorage);
        ThrowIf.Argument.IsNull(action);
        ThrowIf.Argument.IsNull(originalRegistration);

        return calculationBlockStorage.GetBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Action<TData>
            >(
                static (context, innerRegistration, innerAction) => new ConcurrentActionBlock<TInput, Optional<TData>>
                (
                    context.DeclareTaggableDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                    (_, data) =>
                    {
                        // Only a present value reaches the action, as in the non-pure WithAction.
                        if (data.HasValue)
                            innerAction(data.Value);
                    }
                ),
                originalRegistration,
                action
            );
    }

    /// <summary>
    /// Overload whose action also receives the input that produced the value.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None> WithAction<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> originalRegistration,
        Action<TInput, TData>                                                                             action,
        ICalculationBlockStorage                                                                          calculationBlockStorage)
    {
        ThrowIf.Argument.IsNull(originalRegistration);
        ThrowIf.Argument.IsNull(action);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // Here the adapter forwards both arguments, so an input k whose data is a present 4 calls
        // action(k, 4). The storage receives the two-parameter Action<TInput, TData>, a different
        // delegate type from the Action<TData> of the other WithAction overload.
        return calculationBlockStorage.GetNonPureBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Action<TInput, TData>
            >(
                static (context, innerRegistration, innerAction) => new ConcurrentActionBlock<TInput, Optional<TData>>
                (
                    context.DeclareTaggableDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                    (input, data) =>
                    {
                        // The input is forwarded only together with a present value. Inputs whose
                        // data is None trigger nothing.
                        if (data.HasValue)
                            innerAction(input, data.Value);
                    }
                ),
                Array.Empty<TInput>(),
                originalRegistration,
                action
            );
    }

    /// <summary>
    /// Runs the action with the input when that input's data stops satisfying, as the block's name
    /// puts it. The dependency is a plain dependency, not a taggable one.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None>
    WithDataStopSatisfyingAction<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> originalRegistration,
        Action<TInput>                                                                                    action,
        ICalculationBlockStorage                                                                          calculationBlockStorage)
    {
        // action is handed to the block unchanged, and the block alone decides when to call it, so
        // a null here is caught before any block exists.
        ThrowIf.Argument.IsNull(originalRegistration);
        ThrowIf.Argument.IsNull(action);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // GetLightWeightNonPureBlock is used only by the two WithDataStopSatisfyingAction
        // overloads here, and the source is a plain dependency. The action receives the input
        // alone, never the data.
        return calculationBlockStorage.GetLightWeightNonPureBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Action<TInput>
            >(
                static (context, innerRegistration, innerAction) => new ConcurrentOnDataStopSatisfyingActionBlock<TInput, TData>
                (
                    context.DeclareDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                    innerAction
                ),
                Array.Empty<TInput>(),
                originalRegistration,
                action
            );
    }

    /// <summary>
    /// Overload for a parameterless action. Because the storage receives the original Action, reuse
    /// still depends on that delegate, not on the adapter built below.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None>
    WithDataStopSatisfyingAction<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> originalRegistration,
        Action                                                                                            action,
        ICalculationBlockStorage                                                                          calculationBlockStorage)
    {
        ThrowIf.Argument.IsNull(originalRegistration);
        ThrowIf.Argument.IsNull(action);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // The adapter _ => innerAction() discards the input so that a parameterless action fits
        // the block's Action<TInput> slot. Apart from that, the factory matches the Action<TInput>
        // overload's.
        return calculationBlockStorage.GetLightWeightNonPureBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Action
            >(
                static (context, innerRegistration, innerAction) => new ConcurrentOnDataStopSatisfyingActionBlock<TInput, TData>
                (
                    context.DeclareDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                    _ => innerAction()
                ),
                Array.Empty<TInput>(),
                originalRegistration,
                action
            );
    }

    /// <summary>
    /// Pure counterpart of WithDataStopSatisfyingAction. It uses the lightweight pure path and
    /// passes no input sequence.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None>
    WithDataStopSatisfyingPureAction<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> originalRegistration,
        Action<TInput>                                                                                    action,
        ICalculationBlockStorage                                                                          calculationBlockStorage)
    {
        ThrowIf.Argument.IsNull(originalRegistration);
        ThrowIf.Argument.IsNull(action);
        ThrowIf.Argument.IsNull(calculationBlockStorage);

        // The block type, plain dependency and directly passed action match the
        // WithDataStopSatisfyingAction overloads. Only the storage path differs, with no input
        // sequence passed.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Action<TInput>
            >(
                static (context, innerRegistration, innerAction) => new ConcurrentOnDataStopSatisfyingActionBlock<TInput, TData>
                (
                    context.DeclareDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                    innerAction
                ),
                originalRegistration,
                action
            );
    }

    /// <summary>
    /// Pure overload of WithPureAction whose action also receives the input.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<TInput, None>, TInput, None> WithPureAction<TInput, TData>
    (
        this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> originalRegistration,
        Action<TInput, TData>                                                                             action,
        ICalculationBlockStorage                                                                          calculationBlockStorage)
    {
        ThrowIf.Argument.IsNull(calculationBlockStorage);
        ThrowIf.Argument.IsNull(originalRegistration);
        ThrowIf.Argument.IsNull(action);

        // The factory matches the Action<TInput, TData> overload of WithAction. Here GetBlock with
        // no input sequence replaces GetNonPureBlock with Array.Empty<TInput>().
        return calculationBlockStorage.GetBlock<
            IConcurrentCalculationBlock<TInput, None>,
            TInput,
            None,
            IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
            Action<TInput, TData>
            >(
                static (context, innerRegistration, innerAction) => new ConcurrentActionBlock<TInput, Optional<TData>>
                (
                    context.DeclareTaggableDependency<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>(innerRegistration),
                    (input, data) =>
                    {
                        // As in the other action blocks, the action is skipped when the data is
                        // None.
                        if (data.HasValue)
                            innerAction(input, data.Value);
                    }
                ),
                originalRegistration,
                action
            );
    }

    /// <summary>
    /// Closes a chain whose input type is None. It returns nothing: requesting the block from the
    /// storage is the whole effect, and the result is discarded.
    /// </summary>
    public static void WithTerminalBlock<TData>
    (
        this IRegistration<IConcurrentCalculationBlock<None, TData>, None, TData> originalRegistration,
        ICalculationBlockStorage calculationBlockStorage
    )
    {
        // Only two checks are needed, because the terminal block takes no delegate.
        ThrowIf.Argument.IsNull(calculationBlockStorage);
        ThrowIf.Argument.IsNull(originalRegistration);

        // This is the only request here whose input type is None. It passes None.AllValues as the
        // non-pure input sequence where the others pass an empty array. The block is typed None to
        // None and wraps one plain dependency on the chain.
        calculationBlockStorage.GetNonPureBlock<
            IConcurrentCalculationBlock<None, None>,
            None,
            None,
            IRegistration<IConcurrentCalculationBlock<None, TData>, None, TData>
            >(
                static (context, innerRegistration) => new ConcurrentTerminalBlock<None, TData>(context.DeclareDependency<IConcurrentCalculationBlock<None, TData>, None, TData>(innerRegistration)),
                None.AllValues,
                originalRegistration
            );
    }
}

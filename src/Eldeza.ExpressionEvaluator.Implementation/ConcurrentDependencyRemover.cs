/*
 * Rewrites an expression whose {n} placeholders index into a dependency list, keeping only the
 * dependencies actually referenced. Placeholders are renumbered in order of first use, and equal
 * dependencies (by IEquatable) share one index. A doubled {{ is copied through as an escape. When
 * as many distinct dependencies are used as the list holds, the original expression and list are
 * returned untouched; otherwise a new string and a compacted ConstantList are built from pooled
 * buffers.
 */
using System;
using System.Buffers;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.CollectionsObjectPools;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

namespace Eldeza.ExpressionEvaluator.Implementation;

[Localizable(false)]
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentDependencyRemover : IConcurrentDependencyRemover
{
    public string CleanupDependencies<TItem>(string expression, ConstantList<TItem> dependencies, out ConstantList<TItem> cleanedDependencies) where TItem : IEquatable<TItem>
    {
        // Rejects a default-initialized ConstantList struct.
        ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid, nameof(dependencies));
        ThrowIf.Argument.IsNull(expression);

        // Receives the distinct used dependencies in first-use order; there can be no more of them
        // than Count.
        using var handler = ArrayPool<TItem>.Shared.GetHandler(dependencies.Count, out var array);
        // Maps each dependency to its new index, so a repeated or equal dependency reuses the
        // first index it got.
        using var objHandler = DictionaryPool<TItem, int>.Instance.GetHandler(out var usedDependenciesIndexes);
        // A placeholder takes at least three characters and its new index has no more digits than
        // the dependency count, so this buffer size bounds the output.
        var maxExtraDigits = dependencies.Count.ToString().Length - 1;
        using var builderHandler = ArrayPool<char>.Shared.GetHandler(expression.Length + expression.Length / 3 * maxExtraDigits, out var builder);
        var usedCount = 0;
        var length = 0;
        var i = 0;

        while (i < expression.Length)
        {
            if (expression[i] == '{')
            {
                builder[length++] = '{';
                if (i + 1 < expression.Length && expression[i + 1] == '{')
                {
                    i += 2;
                    builder[length++] = '{';
                    continue;
                }

                i++;
                var start = i;
                // Scans up to the closing brace; the text between the braces is the old index.
                for (; expression[i] != '}'; i++)
                {
                }

                var idxSpan = expression.AsSpan(start, i - start);
                // For example, "{2}" parses to 2, while "{x}" throws.
                if (!int.TryParse(idxSpan, out var idx))
                {
                    throw new ArgumentException($"Variable {idxSpan} is not an integer.");
                }

                var dependency = dependencies[idx];
                if (!usedDependenciesIndexes.TryGetValue(dependency, out var newIdx))
                {
                    newIdx = usedCount;
                    usedDependenciesIndexes[dependency] = newIdx;
                    array[usedCount++] = dependency;
                }

                // Writes the new index in place. For example, "{5}*{2}+{5}" becomes "{0}*{1}+{0}"
                // with the array holding dep5 and then dep2.
                length += newIdx.TryFormat(builder.AsSpan(length..), out var charsWritten) ? charsWritten : 0;
                builder[length++] = '}';
            }
            else
            {
                builder[length++] = expression[i];
            }

            i++;
        }

        // This also covers a reordered but complete use, such as "{1}+{0}", which is returned as
        // the original text.
        if (usedCount == dependencies.Count)
        {
            cleanedDependencies = dependencies;
            return expression;
        }

        var consBuilder = Prisarix.Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<TItem>(usedCount);
        for (var j = 0; j < usedCount; j++)
        {
            consBuilder.Add(array[j]);
        }

        cleanedDependencies = consBuilder.MoveToConstant();
        // The rented buffer may be longer than requested, so only the first length characters are
        // copied into the new string.
        return string.Create(length, builder, static (dest, src) =>
        {
            var span = src.AsSpan(0, dest.Length);
            span.CopyTo(dest);
        });
    }
}

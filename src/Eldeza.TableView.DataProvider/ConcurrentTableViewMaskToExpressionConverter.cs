/*
 * Caches, per mask, an expression template built from a table view mask so that only the
 * instance-specific part has to be filled in later. On the first request for a mask the mask
 * traverser feeds text pieces and placeholders to a private builder, which copies text verbatim,
 * replaces each resolvable placeholder with a numbered slot and records a matching reference, and
 * writes a localized marker for unresolved placeholders. Later requests for an equal mask return
 * the stored result.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Common.Guard;
using Eldeza.TableView.DataProvider.References;
using Eldeza.TableView.DataProvider.Resources;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Предоставляет функциональность получения предварительно конвертированных масок представления таблицы в выражения,
/// готовые к частичной конвертации для аспектов объектной модели.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewMaskToExpressionConverter : IConcurrentTableViewMaskToExpressionConverter {
    private readonly ConcurrentDictionary<MaskWithDependencies, PartiallyConvertedToExpressionMask> _convertedMasks =
        new();

    /// <inheritdoc />.
    public IPartiallyConvertedToExpressionMask GetOrCreateExpressionByMask(MaskWithDependencies tableViewMask) {
        Guard.ThrowIf.Argument.IsNull(tableViewMask);

        // ConcurrentDictionary.GetOrAdd may run the factory more than once when threads race on
        // the same new mask, but only one result is stored and returned to all of them.
        return _convertedMasks.GetOrAdd(tableViewMask, CreatePartiallyConvertedMask);
    }

    private static PartiallyConvertedToExpressionMask CreatePartiallyConvertedMask(MaskWithDependencies mask) {
        var expressionBuilder = new PartiallyConvertedMaskBuilder(mask);
        TableViewMaskTraverser.Traverse(mask.Mask, expressionBuilder);
        return expressionBuilder.Build();
    }

    /// <summary>
    /// Построитель выражений для масок.
    /// </summary>
    private sealed class PartiallyConvertedMaskBuilder : ITableViewMaskHandler {
        private readonly MaskWithDependencies _mask;
        private readonly StringBuilder _expression = new();

        /// <summary>
        /// Список ссылок, необходимых для рассчета выражения
        /// Позиция контакта с искомой ссылкой соответствует позиции внутри выражения.
        /// Внутри выражения должны находиться плейсхолдеры соответвующие id каждой ссылки в этом списке.
        /// </summary>
        private ConstantList<IMaskReference>.Builder _references = ConstantList.CreateBuilder<IMaskReference>(0);

        public PartiallyConvertedMaskBuilder(MaskWithDependencies mask) {
            Guard.ThrowIf.Argument.IsNull(mask);

            _mask = mask;
        }

        /// <inheritdoc />.
        public void HandleText(string text) {
            Guard.ThrowIf.Argument.IsNull(text);

            _expression.Append(text);
        }

        /// <inheritdoc />.
        public bool TryHandlePlaceholder(char prefix, int index) {
            // Placeholders with the 'l' prefix are accepted but produce nothing in the expression
            // and no reference.
            if (prefix == 'l') {
                return true;
            }

            if (!TryCreateReference(prefix, index, out var reference)) {
                return false;
            }
            
            // The slot number equals the reference's index in the list, so with text "A=",
            // placeholder p0, text ", B=", placeholder c1 the expression is "A={0}, B={1}" and the
            // references are [property 0, counter 1].
            var mappingId = _references.Count;
            _expression.Append($"{{{mappingId}}}");
            _references.Add(reference);
            return true;
        }

        /// <inheritdoc />.
        public void HandleUnresolvedPlaceholder() {
            _expression.Append($"<{Strings.ParameterNotFound}>");
        }

        /// <summary>
        /// Собирает выражение.
        /// </summary>
        /// <returns>
        /// Выражение.
        /// </returns>
        public PartiallyConvertedToExpressionMask Build() {
            return new PartiallyConvertedToExpressionMask(_expression.ToString(), _references.MoveToConstant());
        }

        /// <summary>
        /// Only 'p', 'n' and 'c' placeholders whose index is below the count of the matching
        /// identifier list, and 's' with index 0, resolve; any other prefix or index yields false
        /// and nothing is appended. A counter reference keeps the index itself, while property
        /// references keep the looked-up identifier.
        /// </summary>
        private bool TryCreateReference(
            char prefix,
            int index,
            [NotNullWhen(true)] out IMaskReference? reference) {
            reference = prefix switch {
                'p' when index < _mask.PropertyIdentifiers.Count =>
                    new PropertyMaskReference(_mask.PropertyIdentifiers[index]),
                'n' when index < _mask.NestedFamilyPropertyIdentifiers.Count =>
                    new NestedFamilyPropertyMaskReference(_mask.NestedFamilyPropertyIdentifiers[index]),
                'c' when index < _mask.CounterIdentifiers.Count =>
                    new CounterMaskReference(index),
                's' when index == 0 =>
                    new SumMaskReference(_mask.SummationKind),
                _ => null
            };

            return reference != null;
        }
    }
}

/*
 * Converts a table-view mask into an ordered list of mask substrings and back. SplitToSubstrings
 * runs TableViewMaskTraverser over the mask text with a fresh handler. The handler appends a text
 * piece for literal text, asks the extractor registered for a placeholder's prefix character to
 * build a piece for that reference index, and inserts a "not found" text piece for unresolved
 * placeholders. BuildTableViewMask walks the substrings in list order, and each substring adds its
 * own placeholder and reference to a TableViewMaskReferenceBuilder.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors;
using Eldeza.TableView.Visualization.Resources;
using Eldeza.TableView.Visualization.Substrings;
using Guard;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewMaskToSubstringsConverter :
    IConcurrentTableViewMaskToSubstringsConverter
{
    private readonly ConstantDictionary<char, IMaskSubstringExtractor> _substringExtractors;

    /// <param name="substringExtractors">Извлекатели подстрок маски.</param>
    public ConcurrentTableViewMaskToSubstringsConverter(IReadOnlyList<IMaskSubstringExtractor> substringExtractors)
    {
        ThrowIf.Argument.IsNull(substringExtractors);

        // Keyed by each extractor's Prefix character, so a placeholder finds its extractor with
        // one lookup.
        _substringExtractors = substringExtractors.ToConstantDictionary(c => c.Prefix);
    }

    /// <inheritdoc/>
    public ConstantList<IMaskSubstring> SplitToSubstrings(MaskWithDependencies mask, CountersNames countersNames)
    {
        ThrowIf.Argument.IsNull(mask);

        // A new handler per call keeps calls from sharing collected substrings; it also carries
        // the mask so extractors can read its references by index.
        MaskSubstringsBuilder builder = new(_substringExtractors, mask, countersNames);
        TableViewMaskTraverser.Traverse(mask.Mask, builder);
        return builder.Build();
    }

    /// <inheritdoc/>
    public MaskWithDependencies BuildTableViewMask(ConstantList<IMaskSubstring> maskSubstrings)
    {
        // Only an uninitialized list is rejected; an empty list is passed on and yields whatever
        // the builder makes of no substrings.
        ThrowIf.Argument.IsStructNotInitialized(maskSubstrings.IsValid);

        TableViewMaskReferenceBuilder builder = new();
        // The foreach casts each element to IExpressionSubstring<TableViewMaskReferenceBuilder>,
        // so an element that does not implement it throws InvalidCastException. Placeholders are
        // numbered in the order the substrings appear.
        foreach (IExpressionSubstring<TableViewMaskReferenceBuilder> substring in maskSubstrings)
            substring.AddReferenceAndPlaceholder(builder);

        return builder.Build();
    }

    /// <summary>
    ///     Строитель подстрок маски.
    /// </summary>
    private sealed class MaskSubstringsBuilder : ITableViewMaskHandler
    {
        private readonly ConstantDictionary<char, IMaskSubstringExtractor> _substringExtractors;
        private readonly MaskWithDependencies _mask;
        private readonly CountersNames _countersNames;

        /// <summary>
        /// The list grows as the traverser reports pieces and keeps the order of the mask text.
        /// </summary>
        private ConstantList<IMaskSubstring>.Builder _substrings = ConstantList.CreateBuilder<IMaskSubstring>(0);

        public MaskSubstringsBuilder(ConstantDictionary<char, IMaskSubstringExtractor> substringExtractors,
            MaskWithDependencies mask, CountersNames countersNames)
        {
            ThrowIf.Argument.IsStructNotInitialized(substringExtractors.IsValid);
            ThrowIf.Argument.IsNull(mask);

            _substringExtractors = substringExtractors;
            _mask = mask;
            _countersNames = countersNames;
        }

        public void HandleText(string text)
        {
            ThrowIf.Argument.IsNull(text);
            _substrings.Add(new TextMaskSubstring(text));
        }

        /// <summary>
        /// The extractor of the placeholder's prefix reads the piece; a prefix no extractor knows,
        /// or an index past the mask's references, leaves the placeholder unresolved.
        /// </summary>
        public bool TryHandlePlaceholder(char prefix, int index)
        {
            // The || short-circuits, so TryCreateMaskSubstring is not called for an unknown
            // prefix. On false nothing is added here.
            if (!_substringExtractors.TryGetValue(prefix, out var extractor) ||
                !extractor.TryCreateMaskSubstring(_mask, index, _countersNames, out var substring))
            {
                return false;
            }

            _substrings.Add(substring);
            return true;
        }

        public void HandleUnresolvedPlaceholder()
        {
            // The unresolved placeholder is kept as visible text wrapped in angle brackets, so the
            // substring list still shows where it stood.
            _substrings.Add(new TextMaskSubstring($"<{Strings.ParameterNotFound}>"));
        }

        public ConstantList<IMaskSubstring> Build()
        {
            return _substrings.MoveToConstant();
        }
    }
}

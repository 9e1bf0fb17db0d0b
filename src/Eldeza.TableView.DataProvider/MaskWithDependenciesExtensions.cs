namespace Eldeza.TableView.DataProvider
{
    /// <summary>Extensions for <see cref="MaskWithDependencies" /> class.</summary>
    public static class MaskWithDependenciesExtensions
    {
        /// <summary>Converts mask with dependencies to post-summation mask.</summary>
        /// <param name="mask">Source mask.</param>
        /// <returns>Post-summation mask.</returns>
        public static TableViewPostSummationMask ToPostSummationMask(this MaskWithDependencies mask)
        {
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));
            // Property and nested identifiers are dropped; a post-summation mask carries only the
            // mask text, counters and summation kind.
            return new TableViewPostSummationMask(mask.Mask, mask.CounterIdentifiers, mask.SummationKind);
        }

        /// <summary>Converts mask with dependencies to reflection mask.</summary>
        /// <param name="mask">Source mask.</param>
        /// <returns>Reflection mask.</returns>
        public static TableViewReflectionMask ToReflectionMask(this MaskWithDependencies mask)
        {
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));
            // SummationKind is not carried over, so a round trip through a reflection mask resets
            // it to None.
            return new TableViewReflectionMask(mask.Mask, mask.PropertyIdentifiers, mask.CounterIdentifiers,
                mask.NestedFamilyPropertyIdentifiers);
        }
    }
}

/*
 * Holds one product in conflict with the site arrangement, along with two tops and the first
 * products of two disagreeing classes. All five constructor arguments are required to be non-null.
 * Describe and DescribeUnresolved format the same two product names into different resource
 * messages.
 */
namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
    internal sealed class SiteConflict
    {
        /// <summary>
        /// Kept private because it is only read to supply the first name in both messages.
        /// </summary>
        private readonly ProposedProduct _firstProductOfSiteClass;

        internal SiteConflict(
            ProposedProduct product,
            ProposedConstruction top,
            ProposedConstruction anchorTop,
            ProposedProduct firstProductOfSiteClass,
            ProposedProduct firstProductOfDisagreeingClass)
        {
            Guard.ThrowIf.Argument.IsNull(product);
            Guard.ThrowIf.Argument.IsNull(top);
            Guard.ThrowIf.Argument.IsNull(anchorTop);
            Guard.ThrowIf.Argument.IsNull(firstProductOfSiteClass);
            Guard.ThrowIf.Argument.IsNull(firstProductOfDisagreeingClass);
            this.Product = product;
            this.Top = top;
            this.AnchorTop = anchorTop;
            _firstProductOfSiteClass = firstProductOfSiteClass;
            this.FirstProductOfDisagreeingClass = firstProductOfDisagreeingClass;
        }

        internal ProposedProduct Product { get; }

        internal ProposedConstruction Top { get; }

        internal ProposedConstruction AnchorTop { get; }

        internal ProposedProduct FirstProductOfDisagreeingClass { get; }

        internal string Describe()
        {
            return Resources.Strings.BuildingsArrangedDifferently(
                _firstProductOfSiteClass.Name,
                this.FirstProductOfDisagreeingClass.Name);
        }

        /// <summary>
        /// Uses the same two names as Describe, but with the resource text for the case where
        /// objects are not mapped.
        /// </summary>
        internal string DescribeUnresolved()
        {
            return Resources.Strings.BuildingsArrangedDifferentlyObjectsNotMapped(
                _firstProductOfSiteClass.Name,
                this.FirstProductOfDisagreeingClass.Name);
        }
    }
}

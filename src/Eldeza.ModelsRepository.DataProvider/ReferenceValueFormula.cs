/*
 * Immutable formula text paired with the list of nested family field ids it refers to, with value
 * equality; Empty has an empty formula and an empty list.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider;

public sealed class ReferenceValueFormula : IEquatable<ReferenceValueFormula>
{
    public static readonly ReferenceValueFormula Empty = 
        new ReferenceValueFormula(string.Empty, ConstantList<NestedFamilyFieldIdInHierarchy>.Empty);
    
    public ReferenceValueFormula(string formula, ConstantList<NestedFamilyFieldIdInHierarchy> propertyIdentifiers)
    {
        // A default ConstantList struct reports IsValid false and is rejected here, so every
        // instance holds an initialized list.
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertyIdentifiers.IsValid, nameof(propertyIdentifiers));
        Guard.ThrowIf.Argument.IsNull(formula, nameof(formula));

        Formula = formula;
        PropertyIdentifiers = propertyIdentifiers;
    }
    
    public string Formula { get; }
    
    public ConstantList<NestedFamilyFieldIdInHierarchy> PropertyIdentifiers { get; }

    #region IEquatable<ReferenceValueFormula>
        
    public bool Equals(ReferenceValueFormula? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Formula text is compared with ordinal string equality first, then the identifiers
        // element by element in order.
        if (Formula != other.Formula) return false;
        return PropertyIdentifiers.SequenceEqual(other.PropertyIdentifiers);
    }
        
    public override bool Equals(object? obj) =>
        ReferenceEquals(this, obj) ||
        obj is ReferenceValueFormula referenceValueFormula && Equals(referenceValueFormula);

    /// <summary>
    /// The list's hash comes from ConstantListUtils.GetHashCode and is combined with the formula
    /// text.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Formula, ConstantListUtils.GetHashCode(PropertyIdentifiers));

    #endregion //IEquatable<ReferenceValueFormula>
}

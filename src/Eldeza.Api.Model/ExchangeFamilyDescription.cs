/*
 * Describes one property family: its id, its name and its property descriptions keyed by property
 * id. The constructor registers each given description and points it back at this family. Equality
 * and hashing go by Id alone, so two instances with the same id count as one family in Distinct
 * and in hashed sets.
 */
using System;
using System.Collections.Generic;
using Eldeza.Api.Model.Identifiers;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model
{
    internal sealed class ExchangeFamilyDescription : IExchangeFamilyDescription
    {
	    /// <summary>
	    /// Keys are property Ids; RegisterProperty is the only writer, so the contents are fixed
	    /// once the constructor returns.
	    /// </summary>
	    private readonly Dictionary<string, IExchangePropertyDescription> _propertyDescriptions = new Dictionary<string, IExchangePropertyDescription>();

		internal ExchangeFamilyDescription(EldezaFamilyId id, string name, IReadOnlyList<IExchangePropertyDescriptionInternal> propertyDescriptions)
	    {
		    Guard.ThrowIf.Argument.IsNull(name, nameof(name));
		    Guard.ThrowIf.Argument.IsNull(propertyDescriptions, nameof(propertyDescriptions));
		    Guard.ThrowIf.Argument.IsNull(id, nameof(id));

		    Id = id;
		    Name = name;
		    
		    // Properties are registered in list order; two with the same Id make Dictionary.Add
		    // throw ArgumentException and abort construction.
		    foreach (var propertyDescription in propertyDescriptions)
		    {
			    RegisterProperty(propertyDescription);
		    }

	    }

	    private void RegisterProperty(IExchangePropertyDescriptionInternal propertyDescription)
	    {
		    // ExchangeModel relies on this back-reference to map a property set on an instance to
		    // its family.
		    propertyDescription.FamilyDescription = this;
		    _propertyDescriptions.Add(propertyDescription.Id, propertyDescription);
	    }

	    #region Implementation of IExchangeFamilyDescription

	    /// <inheritdoc />
	    public string Name { get; }

	    /// <inheritdoc />
	    public EldezaFamilyId Id { get; }
	    
	    /// <inheritdoc />
	    public IReadOnlyDictionary<string, IExchangePropertyDescription> PropertyDescriptions => _propertyDescriptions;

		#endregion

	    #region Implementation of IEquatable<IExchangeFamilyDescription>

	    /// <inheritdoc />
	    public bool Equals(IExchangeFamilyDescription other)
	    {
		    if (other == null)
		    {
			    return false;
		    }

			if (this == other)
		    {
			    return true;
		    }

		    return Id.Equals(other.Id);
	    }

        /// <inheritdoc />
        public override bool Equals(object obj) => this == obj || obj is IExchangeFamilyDescription other && Equals(other);

        /// <inheritdoc />
        public override int GetHashCode() => Id.GetHashCode();

        #endregion
    }
}

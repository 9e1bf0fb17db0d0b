using System.ComponentModel;
using Eldeza.Api.Model.Identifiers;
using Eldeza.Api.Model.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model;

/// <summary>
/// Represents a property in an exchange file.
/// </summary>
public class ExchangePropertyDescription<T> : IExchangePropertyDescription<T>, IExchangePropertyDescriptionInternal
{
    /// <summary>
    /// Both fields stay null until a family definition binds this description; until then FamilyId
    /// and FamilyDescription throw.
    /// </summary>
    private IExchangeFamilyDescription? _familyDescription;
    private EldezaFamilyId? _familyId;

    /// <summary>
    /// Initializes a new instance of the ExchangePropertyDescription class with the specified identifier.
    /// </summary>
    public ExchangePropertyDescription(string id)
        : this(id, string.Empty, string.Empty, string.Empty, new List<string>())
    {
        // The chained constructor already rejects a null id, so this check only repeats it.
        Guard.ThrowIf.Argument.IsNull(id);
    }

    /// <summary>
    /// Initializes a new instance of the ExchangePropertyDescription class with no clarification.
    /// </summary>
    public ExchangePropertyDescription(string id, [Localizable(false)] string name, [Localizable(false)] string categoryName)
        : this(id, name, categoryName, string.Empty, new List<string>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the ExchangePropertyDescription class with the specified properties.
    /// </summary>
    public ExchangePropertyDescription(string id, [Localizable(false)] string name, [Localizable(false)] string categoryName, [Localizable(false)] string clarification)
        : this(id, name, categoryName, clarification, new List<string>())
    {
        Guard.ThrowIf.Argument.IsNull(clarification);
        Guard.ThrowIf.Argument.IsNull(categoryName);
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(id);
    }

    /// <summary>
    /// Initializes a new instance of the ExchangePropertyDescription class with the specified properties.
    /// </summary>
    public ExchangePropertyDescription(string id, [Localizable(false)] string name, [Localizable(false)] string categoryName, [Localizable(false)] string clarification, IReadOnlyList<string> rangeValidValues)
    {
        // Arguments are checked before any assignment, so a failed call never leaves a half-set
        // instance.
        Guard.ThrowIf.Argument.IsNull(rangeValidValues);
        Guard.ThrowIf.Argument.IsNull(clarification);
        Guard.ThrowIf.Argument.IsNull(categoryName);
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(id);

        Id = id;
        Name = name;
        CategoryName = categoryName;

        Clarification = clarification;
        // The list is stored as given, so a caller still holding it as a mutable list can change
        // it afterwards.
        RangeValidValues = rangeValidValues;
    }

    /// <summary>
    /// Gets the unique identifier of the property.
    /// </summary>
    public string Id { get; }

    /// <summary>
    /// Gets the unique identifier of the property family this property belongs to.
    /// </summary>
    public EldezaFamilyId FamilyId => _familyId ?? throw NotBoundToFamily();

    /// <summary>
    /// Gets the name of the property.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the category name of the property.
    /// </summary>
    public string CategoryName { get; }

    /// <summary>
    /// Gets the clarification of the property.
    /// </summary>
    public string Clarification { get; }

    /// <summary>
    /// Gets the range of valid values for the property.
    /// </summary>
    public IReadOnlyList<string> RangeValidValues { get; }

    /// <inheritdoc cref="IExchangePropertyDescription"/>
    IExchangeFamilyDescription IExchangePropertyDescription.FamilyDescription => _familyDescription ?? throw NotBoundToFamily();

    /// <summary>
    /// Gets the type of the property by generic parameter.
    /// </summary>
    public Type PropertyType => typeof(T);

    /// <summary>
    /// The message names the only binding path: a public property on a FamilyDefinitionBase
    /// descendant whose constructor calls Initialize().
    /// </summary>
    [Localizable(false)]
    private InvalidOperationException NotBoundToFamily()
        => new InvalidOperationException($"Property description '{Id}' is not bound to a family. " +
                                         $"Declare it as a public property of a {nameof(FamilyDefinitionBase)} descendant " +
                                         "whose constructor calls Initialize().");

    /// <inheritdoc cref="IExchangePropertyDescriptionInternal"/>
    IExchangeFamilyDescription IExchangePropertyDescriptionInternal.FamilyDescription
    {
        get => ((IExchangePropertyDescription)this).FamilyDescription;
        // Binding replaces any earlier family, and the id and description are set together so they
        // always agree.
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _familyId = value.Id;
            _familyDescription = value;
        }
    }

    /// <inheritdoc cref="IEquatable{IExchangePropertyDescription}"/>
    public bool Equals(IExchangePropertyDescription? other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Equality needs a bound family; comparing two unbound descriptions with different
        // references throws instead of returning false.
        return Id == other.Id && FamilyId.Equals(other.FamilyId);
    }

    /// <inheritdoc cref="object.Equals(object?)"/>
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // An exact type match is required, so descriptions of different value types T never
        // compare equal even with the same Id.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((IExchangePropertyDescription)(ExchangePropertyDescription<T>)obj);
    }

    /// <inheritdoc cref="object.GetHashCode()"/>
    public override int GetHashCode() => HashCode.Combine(Id, FamilyId);

    /// <inheritdoc cref="object.ToString()"/>
    [Localizable(false)]
    public override string ToString() => $"[{typeof(T).Name}] [{Id}] [{Name}]:";
}

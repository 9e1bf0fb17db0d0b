using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Eldeza.ModelsRepository.DataProvider
{
    /// <summary> Represents an identifier of a family </summary>
    [StructLayout(LayoutKind.Explicit)]
    public readonly struct FamilyId : IEquatable<FamilyId>
    {
        public static readonly FamilyId Empty = new(InstanceId.Empty);

        /// <summary>
        /// The only field, placed at offset 0, so a FamilyId's memory starts with its InstanceId.
        /// </summary>
        [FieldOffset(0)] private readonly InstanceId _value;

        /// <summary> Initializes a new instance of <see cref="FamilyId"/> </summary>
        public FamilyId(RepositoryObjectId dataObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));

            _value = new InstanceId(dataObjectId);
        }

        /// <summary> Initializes a new instance of <see cref="FamilyId"/> </summary>
        public FamilyId(in InstanceId value)
        {
            _value = value;
        }

        /// <summary> Initializes a new instance of <see cref="FamilyId"/> </summary>
        public FamilyId(RepositoryObjectId dataObjectId,
            InstanceContextId contextId)
        {
            Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));
            Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));

            _value = new InstanceId(dataObjectId, contextId);
        }

        /// <summary>
        /// Creates universal instance identifier from family identifier 
        /// </summary>
        /// <returns>An instance identifier that is unique within current eldeza session.</returns>
        /// <remarks>
        /// This instance identifier has no public use.
        /// It exists to enable any inner device (Core, Infrastructure, etc.) to utilize generic identification model instead of any typed one.
        /// </remarks>
        public InstanceId AsUntyped()
        {
            return _value;
        }

        public ModelId ProductOfTopInstance()
        {
            // Unlike ModelId, this reads the model of the top instance in the path, not the model
            // of this id's own data object.
            return _value.GetTopInstanceId().DataObjectId.ModelId;
        }

        public RepositoryObjectId GetRootPathElement(int depth)
        {
            return _value.GetRootPathElement(depth);
        }

        /// <summary> Determines if current family id is base for another product instance id. </summary>
        public bool IsBaseFor(FamilyId familyId)
        {
            // The wrapped value is passed by readonly reference, not copied.
            return _value.IsBaseFor(in familyId._value);
        }

        /// <summary> Gets an indicator that shows whether current value is empty or it refers an actual object. </summary>
        public bool IsEmpty => _value.IsEmpty();

        /// <summary> Gets an indicator that shows whether current value has empty context id or it has explicitly specified context. </summary>
        /// <remarks>
        /// Top level product instances always reside in an empty context. That's why the value, returned by this property
        /// is usually meaningful only for subloading levels 2 and higher
        /// </remarks>
        public bool IsContextEmpty => _value.ContextId.IsEmpty();

        /// <summary> Gets instance context id. </summary>
        public InstanceContextId ContextId => _value.ContextId;

        /// <summary> Gets data object id. </summary>
        public RepositoryObjectId DataObjectId => _value.DataObjectId;

        /// <summary> Gets model id. </summary>
        public ModelId ModelId => DataObjectId.ModelId;

        /// <summary> Последний объект репозитория, составляющий путь к данному объекту. </summary>
        public RepositoryObjectId TopObjectId => _value.TopObjectId;

        /// <summary> Returns an identifier of an instance of current product. It is the most longer and deeper instance of the same product - the one that exist in a chain of instances. </summary>
        /// <remarks> If the current instance id refers to a product from inside a subloaded component, then the returned value will include component's product as well. </remarks>
        public ProductInstanceId GetBottomInstanceId()
        {
            var path = _value.GetBottomInstanceId();
            return new ProductInstanceId(in path);
        }

        /// <summary>
        /// Returns a new id. This readonly struct is left unchanged.
        /// </summary>
        public FamilyId AppendToTop(InstanceContextId contextId)
        {
            Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));

            var path = _value.AppendToTop(contextId);
            return new FamilyId(in path);
        }

        public bool Equals(FamilyId other)
        {
            return _value.Equals(other._value);
        }

        public override bool Equals(object? obj)
        {
            // Matches a boxed FamilyId only. A boxed InstanceId holding the same value is not
            // equal.
            if (obj is FamilyId)
            {
                var other = (FamilyId)obj;
                return Equals(other);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        /// <summary>
        /// Value equality: ids built through different constructors are equal whenever their
        /// wrapped InstanceId values are equal.
        /// </summary>
        public static bool operator ==(FamilyId left, FamilyId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(FamilyId left, FamilyId right)
        {
            return !(left == right);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return _value.ToString();
        }
    }
}

/*
 * Holds the two type-to-registration tables that CadObjectRegistrator produces, one for plain
 * objects and one for entities. The constructor rejects a default, uninitialized dictionary struct
 * through its IsValid flag, so both properties always hold built tables.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
    internal sealed class CadRegistrationData
    {
        internal CadRegistrationData(
            ConstantDictionary<Type, CadDbObjectRegistration> registeredObjects,
            ConstantDictionary<Type, CadDbEntityRegistration> registeredEntities)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(registeredObjects.IsValid, nameof(registeredObjects));
            Guard.ThrowIf.Argument.IsStructNotInitialized(registeredEntities.IsValid, nameof(registeredEntities));

            RegisteredObjects = registeredObjects;
            RegisteredEntities = registeredEntities;
        }

        internal ConstantDictionary<Type, CadDbObjectRegistration> RegisteredObjects { get; }
        internal ConstantDictionary<Type, CadDbEntityRegistration> RegisteredEntities { get; }
    }
}

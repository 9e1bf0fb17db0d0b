using System;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetReferenceIdToDictionary;

/// <summary>
/// Gives the setter of reference dictionaries with keys of a type.
/// </summary>
internal interface IConcurrentReferenceIdToDictionarySetterProvider
{
    IReferenceIdToDictionarySetter GetSetter(Type keyType);
}

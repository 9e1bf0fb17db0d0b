/*
 * Holds two validated lists of facade types, one predefined and one custom; the constructor's
 * programFacadeTypes argument is what CustomFacadeTypes exposes.
 */
using System;

using Prisarix.Collections.WriteProtected.Constant.List;


namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal sealed class ConcurrentFamilyFacadeTypesProvider : Eldeza.ModelsRepository.BasicData.IConcurrentFamilyFacadeTypesProvider
{
    public ConcurrentFamilyFacadeTypesProvider(
        ConstantList<Type> predefinedFacadeTypes, 
        ConstantList<Type> programFacadeTypes)
    {
        // IsValid rejects a default, uninitialized ConstantList struct, so both properties always
        // hold real lists.
        Guard.ThrowIf.Argument.IsStructNotInitialized(predefinedFacadeTypes.IsValid, nameof(predefinedFacadeTypes));
        Guard.ThrowIf.Argument.IsStructNotInitialized(programFacadeTypes.IsValid, nameof(programFacadeTypes));

        PredefinedFacadeTypes = predefinedFacadeTypes;
        CustomFacadeTypes = programFacadeTypes;
    }

    public ConstantList<Type> PredefinedFacadeTypes { get; }
    public ConstantList<Type> CustomFacadeTypes { get; }
}

/*
 * Holds only a constant family identifier string for shared use.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.BasicData;

public static class PrototypeFamilyExt
{public const string FamilyId = "{114FADBE-0ECA-4CE3-A3E8-5F4C1D4F4265}";}

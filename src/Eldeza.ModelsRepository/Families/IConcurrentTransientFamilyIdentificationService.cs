/*
 * Concurrent-marked check of whether a family identifier denotes a transient family.
 */
using Eldeza.Interceptors.Enhancement.ConcurrentFoundation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Families;

[Concurrent]
public interface IConcurrentTransientFamilyIdentificationService
{
	bool IsTransientFamily(FamilyId familyId);
}

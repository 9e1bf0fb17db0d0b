/*
 * Holds the stored fields of a custom family description: three value fields and one collection of
 * property description references. Each field is created once in the constructor under its own id
 * from CustomFamilyDescriptionDataFieldIds and exposed through a get-only property.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

internal sealed class CustomFamilyDescriptionData : RepositoryObjectData
{
   #region Constructors

   public CustomFamilyDescriptionData()
   {
      FamilyId = NewValueField<FamilyFacadeId>(CustomFamilyDescriptionDataFieldIds.FamilyId);
      Name = NewValueField<string>(CustomFamilyDescriptionDataFieldIds.Name);
      OptionType = NewValueField<CustomOptionType>(CustomFamilyDescriptionDataFieldIds.OptionType);

      // The third type argument picks the cloner for the read-only property description
      // references; the exposed property type leaves it out.
      CustomProperties = NewReferenceCollectionField<IRepositoryPropertyDescription, IReadOnlyRepositoryPropertyDescription,
         IConcurrentDataPropertyReferenceCloner<IReadOnlyRepositoryPropertyDescription>>(
         CustomFamilyDescriptionDataFieldIds.CustomProperties);
   }

   #endregion

   #region Instance Properties

   public DataValueField<FamilyFacadeId> FamilyId { get; }
   public DataValueField<string> Name { get; }
   public DataValueField<CustomOptionType> OptionType { get; }
   public DataReferenceCollectionField<IRepositoryPropertyDescription,
      IReadOnlyRepositoryPropertyDescription> CustomProperties { get; }

   #endregion
}

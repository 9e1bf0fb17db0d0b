/*
 * Declares repository object data for configurations; it defines no fields, and its constructor
 * creates nothing.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Objects.Implementation.Products
{
	public sealed class ConfigurationData : RepositoryObjectData
	{
		public ConfigurationData()
		{

		}
	}
}

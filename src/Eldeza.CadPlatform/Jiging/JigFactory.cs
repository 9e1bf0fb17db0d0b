using Eldeza.CadPlatform.Annotations.CodeConventions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.Jiging;

namespace Eldeza.CadPlatform.Jiging
{
	/// <summary>
	/// A ref struct pairing the host jig factory with a jig wrapper.
	/// </summary>
	public readonly ref struct JigFactory
	{
		private readonly Prisarix.CadInterop.Jiging.JigFactory _jigFactory;
		private readonly IJigWrapper _jigWrapper;

		[DocumentMethod(DocumentationProviderType.StateContent, "Основной метод для конструирования.")]
		public JigFactory(Prisarix.CadInterop.Jiging.JigFactory jigFactory, IJigWrapper jigWrapper)
		{
			// Only the wrapper is null-checked; the host factory is stored unchecked.
			Guard.ThrowIf.Argument.IsNull(jigWrapper, nameof(jigWrapper));
			_jigFactory = jigFactory;
			_jigWrapper = jigWrapper;
		}

		/// <summary>
		/// A host jig dragging a new entity of type T, wrapped by the jig wrapper.
		/// </summary>
		public IJig<T> Create<T>()
			where T : Prisarix.CadInterop.Objects.CustomObjects.CadDbEntityBase
		{
			return _jigWrapper.Wrap(_jigFactory.Create<T>());
		}
	}
}

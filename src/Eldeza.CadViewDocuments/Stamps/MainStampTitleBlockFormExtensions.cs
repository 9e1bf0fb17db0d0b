using System;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
///     Представляет операции расширения для перечисления <see cref="MainStampTitleBlockForm"/>
/// </summary>
internal static class MainStampTitleBlockFormExtensions
	{
		/// <summary>
		///     Возвращает таблицу на чертеже, соответствующую перечислению <see cref="MainStampTitleBlockForm"/>.
		/// </summary>
		public static StampTableKind ToStampTableKind(this MainStampTitleBlockForm titleBlockForm)
			{
				// Only the two main title block forms have a matching table; any other value,
				// including an undefined cast number, throws ArgumentOutOfRangeException.
				return titleBlockForm switch
					   {
						   MainStampTitleBlockForm.MainForm3 => StampTableKind.MainForm3,
						   MainStampTitleBlockForm.MainForm5 => StampTableKind.MainForm5,
						   _ => throw new ArgumentOutOfRangeException(nameof(titleBlockForm), titleBlockForm, null)
					   };
			}
		}

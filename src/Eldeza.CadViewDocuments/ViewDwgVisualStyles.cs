using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Проверка формы 3D-представления.
    /// </summary>
    public static class ViewDwgVisualStyles
    {
        /// <summary>
        /// The style of a view whose data is not at hand: a view shows no projection unless its data says so.
        /// </summary>
        public static DatabaseVisualStyle Default => For(showProjection: false);

        /// <summary>
        /// Получить форму 3D-представления.
        /// </summary>
        /// <param name="showProjection">Необходимость отображения проекции.</param>
        public static DatabaseVisualStyle For(bool showProjection)
        {
            // Projection display uses the hidden-line style; otherwise the model is drawn
            // conceptual with transparent gray, so the two modes never share a style.
            return showProjection ? DatabaseVisualStyle.Hidden : DatabaseVisualStyle.ConceptualTransparentGray;
        }
    }
}

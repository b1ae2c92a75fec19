namespace ToolFramework
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Defines the methods for handling animations at the canvas level
    /// </summary>
    public interface IAnimateDrawing
    {
        /// <summary>
        /// Gets the rendered geometry of the given shape Id
        /// </summary>
        /// <param name="entityID">The shape Id of the entity object</param>
        /// <returns>The rendered geometry of the given ID or null</returns>
        Geometry GetRenderedGeometry(string entityID);

        /// <summary>
        /// Animates the visibility of the shape
        /// </summary>
        /// <param name="entityID">The entity whose visibility has to be animated</param>
        /// <param name="animationClock">The opacity animation clock</param>
        void AnimateVisibility(string entityID, AnimationClock animationClock);

        /// <summary>
        /// Gets the fill brush object of the entity.
        /// </summary>
        /// <param name="entityID">The ui id of the entity</param>
        /// <returns>The fill drush object of the entity.</returns>
        object GetAnimatableBrushes(string entityID);
    }
}

namespace ToolFramework
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Interface that defines the APIs available for graphics canvas component.
    /// For the rendering to work as expected, the below order and the count of usage of the methods need to be considered:
    /// 
    /// For Image based canvas:
    /// 1)  First Method - Hide any existing background image - ShowHideBackGround
    /// 2)  Second Method - Set the new background image - SetBackGroundImage
    /// 3)  Third Method - Apply Scale Factor - ApplyScaleFactor
    /// 4)  Fourth Method - Apply AutoFit - AutoFit
    /// 5)  Control property - Size
    /// </summary>
    public interface ICanvas
    {
        /// <summary>
        /// Gets or sets the canvas background as a brush.
        /// </summary>
        Brush BackBrush { get; set; }

        /// <summary>
        /// Gets or sets the graphics canvas background color.
        /// </summary>
        Color BackColor { get; set; }

        /// <summary>
        /// Gets or sets the size of the canvas
        /// </summary>
        Size Size { get; set; }

        /// <summary>
        /// Gets or sets the cursor to be displayed on the canvas.
        /// </summary>
        Cursor Cursor { get; set; }

        /// <summary>
        /// Gets the reference to Drawing interface to draw entity based shapes.
        /// </summary>
        IEntityDrawing EntityDrawing { get; }

        /// <summary>
        /// Gets the reference to Drawing interface to draw free shapes attached to the canvas.
        /// </summary>
        IAttachedDrawing AttachedDrawing { get; }

        /// <summary>
        /// Gets the reference to methods for animations on the shapes.
        /// </summary>
        IAnimateDrawing Animations { get; }

        /// <summary>
        /// Arranges the components on the canvas to fit it in the window
        /// </summary>
        void AutoFit();

        /// <summary>
        /// Arranges the components on the canvas to fit the height
        /// </summary>
        void AutoFitToHeight();

        /// <summary>
        /// Arranges the components on the canvas to fit it the width
        /// </summary>
        void AutoFitToWidth();

        /// <summary>
        /// Clears the backbrush of the shapes in the viewport.
        /// </summary>
        void ClearBackground();

        /// <summary>
        /// Exports both user defined and control attached shapes as image file onto the supplied image path.
        /// </summary>
        /// <param name="imagePath">Image file path with file name along with the directory path</param>
        /// <returns>Success flag</returns>
        bool ExportAsJpeg(Uri imagePath);

        /// <summary>
        /// Exports both user defined and control attached shapes as image file onto the supplied image path.
        /// </summary>
        /// <param name="imagePath">Image file path with file name along with the directory path</param>
        /// <returns>Success flag</returns>
        bool ExportAsPng(Uri imagePath);

        /// <summary>
        /// Sets the background image on the canvas using the supplied source (image path).
        /// </summary>
        /// <param name="imageSource">Source of the image path</param>
        void SetBackGroundImage(string imageSource);

        /// <summary>
        /// Sets the background image on the canvas using the supplied bitmapimage.
        /// </summary>
        /// <param name="bitmapImage">The bitmap image to set on the canvas</param>
        void SetBackGroundImage(BitmapImage bitmapImage);

        /// <summary>
        /// Shows or hides the background image.
        /// </summary>
        /// <param name="visibleStatus">true to make visible and false to hide</param>
        void ShowHideBackGround(bool visibleStatus);

        /// <summary>
        /// Sets the background image transparency.
        /// </summary>
        /// <param name="opacity">Transparency value between ranfe 0 to 1</param>
        /// <returns>Success flag</returns>
        bool SetBackGroundOpacity(double opacity);

        /// <summary>
        /// Sets the scale factor to the displayed background image and its associated shapes and their containing entities.
        /// </summary>
        /// <param name="scaleFactor">The scale factor to set.</param>
        /// <param name="measuringUnit">The measuring unit to display info to user.</param>
        /// <returns>Success flag</returns>
        bool ApplyScaleFactor(double scaleFactor, string measuringUnit);

        /// <summary>
        /// Sets the visibility of the canvas scrollbars.
        /// If false, the canvas will occupy the entire window
        /// </summary>
        /// <param name="visible">True to show the scrollbar, false to hide</param>
        void SetScrollbarVisibility(bool visible);

        /// <summary>
        /// Groups the entities that completely fall within the specified canvas area into a new group. Invokes the EntityGroupingSuccessful event on success or the EntityGroupingFailed event on failure.
        /// </summary>
        /// <param name="canvasArea">The canvas area.</param>
        /// <returns>
        /// The group id string
        /// </returns>
        string GroupEntities(Rect canvasArea);

        /// <summary>
        /// Groups the entities in the given collection into a new group. Invokes the EntityGroupingSuccessful event on success or the EntityGroupingFailed event on failure.
        /// </summary>
        /// <param name="entitiesList">The list of entities to be grouped.</param>
        /// <returns>
        /// The group id string
        /// </returns>
        string GroupEntities(IList<Entity> entitiesList);

        /// <summary>
        /// Ungroups the entities that form part of the specified group. Invokes the EntityUngroupSuccessful event on success or the EntityUngroupFailed event on failure.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        void UngroupEntities(string groupId);

        /// <summary>
        /// Ungroups the entities that form part of the specified group in the given canvas region. Invokes the EntityUngroupSuccessful event on success or the EntityUngroupFailed event on failure.
        /// </summary>
        /// <param name="canvasArea">The canvas area in which ungrouping is to be done.</param>
        void UngroupEntities(Rect canvasArea);

        /// <summary>
        /// Searches the tool for the supplied string. Ensure to set the GraphicalCanvas.SearchOption before calling this method.
        /// </summary>
        /// <param name="searchString">The string to search for.</param>
        /// <param name="entityTypeNameFilter">The entity type name filter string. Supply '*' for searching all entity types.</param>
        /// <param name="searchOption">The search option.</param>
        /// <returns>
        /// The list of entities that match the search string
        /// </returns>
        IList<Entity> Search(string searchString, string entityTypeNameFilter, SearchOption searchOption);

        /// <summary>
        /// Gets or sets the search option. The framework will use this information to identify all the fields to consider for the search process.
        /// </summary>
        /// <value>
        /// The search option.
        /// </value>
        SearchOption SearchOption { get; set; }
        
        /// <summary>
        /// Occurs when context menu is about to render. Handlers should return an enumerable of custom <see cref="MenuItem" />s to be added to the context menu.
        /// </summary>
        event Func<ContextMenuUpdatedEventArgs, IEnumerable<MenuItem>> ContextMenuUpdated;

        /// <summary>
        /// Occurs when the search fails.
        /// </summary>
        event EventHandler<SearchErrorMsgEventArgs> SearchFailed;

        /// <summary>
        /// Gets or sets a value indicating whether [suppress search failed message box].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [suppress search failed message box]; otherwise, <c>false</c>.
        /// </value>
        bool SupressSearchFailedMsgBox { get; set; }

        /// <summary>
        /// Performs undo operation
        /// </summary>
        void PerformUndo();

        /// <summary>
        /// Performs redo operation
        /// </summary>
        void PerformRedo();

        /// <summary>
        /// Centers the object in the canvas view area.
        /// </summary>
        /// <param name="entityObject"></param>
        void LocateToCenter(Entity entityObject);

        /// <summary>
        /// This to be called by the plugin in case of project migration where the glass and edge objects would not be in sync
        /// </summary>
        void ReorganizeAutoConnection();

        /// <summary>
        /// This to be called by the plugin to remove all the slants in the auto connected lines
        /// </summary>
        void RemoveSlantInAutoConnection();

        /// <summary>
        /// This to be called by the plugin to remove all the slants in the given autoconnected line
        /// </summary>
        /// <param name="connectionEntity">The entity for which connection slant to be removed</param>
        void RemoveSlantInAutoConnection(Entity connectionEntity);

        /// <summary>
        /// This to be called by the plugin to arrange auto arrow head
        /// </summary>
        void ArrangeAutoDecorator();

        /// <summary>
        /// This to be called by the plugin to arrange the auto arrow head for the given entity
        /// </summary>
        /// <param name="connectionEntity">The entity for which the arrow head to be placed</param>
        void ArrangeAutoDecorator(Entity connectionEntity);

        /// <summary>
        /// This is used to get the entities withing the rectangle area in Canvas.
        /// </summary>
        /// <param name="canvasArea">Rect of the area for which the entities should be returned</param>
        /// <param name="ignoreGroup">Flag to include/ignore the  members of the group</param>
        /// <returns>The list of entities within the given area.</returns>
        IList<Entity> GetEntitiesInRect(Rect canvasArea, bool ignoreGroup = true);
    }
}

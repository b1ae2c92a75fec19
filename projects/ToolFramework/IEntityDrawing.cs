namespace ToolFramework
{
    using System.Collections.Generic;
    using PlanningEditor.DrawLib.Globals;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Defines the interface to expose the entity based drawing methods.
    /// </summary>
    public interface IEntityDrawing
    {
        /// <summary>
        /// Sets the tool tip to the containing parent entity shape or the given entity's shape.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="toolTip">The tool tip. Set to null to clear the tool tip.</param>
        void SetToolTip(Entity entity, object toolTip);

        /// <summary>
        /// Sets the tool tip to the containing parent entity shape or the given entity's shape.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="toolTip">The tool tip. Set to null to clear the tool tip.</param>
        void SetToolTip(Entity entity, string toolTip);

        /// <summary>
        /// Sends the shapes of the given entity to back.
        /// This makes the given entity's shapes to go behind other entity shapes which have their shapes
        /// sent to front.
        /// </summary>
        /// <param name="objEntity">The entity containing the shapes to be sent to back.</param>
        void SendToBack(Entity objEntity);

        /// <summary>
        /// Brings the shapes of the given entity to front.
        /// This makes the given entity's shapes to come above other entity shapes which have their shapes
        /// sent to back.
        /// </summary>
        /// <param name="objEntity">The entity containing the shapes that have to be moved to front.</param>
        void BringToFront(Entity objEntity);

        /// <summary>
        /// This method invokes the ColorPicker Dialog and accordingly the color of the selected shape is changed
        /// </summary>
        /// <param name="entityObject">The entity containing the shapes for which the fore color has to be changed.</param>
        /// <param name="foreBrush">The brush to paint the fore color of the entity's shapes.</param>
        void SetForeBrush(Entity entityObject, Brush foreBrush);

        /// <summary>
        /// This method invokes the ColorPicker Dialog and accordingly the color of the selected shape is changed
        /// </summary>
        /// <param name="entityObject">The entity containing the shapes for which the fore color has to be changed.</param>
        /// <param name="color">The color of the entity's shapes.</param>
        void SetForeColor(Entity entityObject, string color);

        /// <summary>
        /// This method invokes the ColorPicker Dialog and accordingly the color of the selected shape is changed
        /// </summary>
        /// <param name="entityObject">The entity containing the shapes for which the fore color has to be changed.</param>
        /// <param name="color">The color of the entity's shapes.</param>
        void SetBackColor(Entity entityObject, string color);

        /// <summary>
        /// This method invokes the ColorPicker Dialog and accordingly the color of the selected shape is changed
        /// </summary>
        /// <param name="entityObject">The entity containing the shapes for which the back color has to be changed.</param>
        /// <param name="gradientBrush">The brush to paint the back color of the entity's shapes. Set to null to remove back brush.</param>
        void SetBackBrush(Entity entityObject, Brush gradientBrush);
        
        /// <summary>
        /// Gets the back brush.
        /// This gives the code the effect uesd for the shape.
        /// </summary>
        /// <param name="entityObject">The entity containing the shape for which the back brush has to be retrieved.</param>
        /// <returns>The brush used to paint the shape.</returns>
        Brush GetBackBrush(Entity entityObject);

        /// <summary>
        /// Sets the color of the border color.
        /// </summary>
        /// <param name="entityObject">The entity containing the shapes for which the border color has to be changed.</param>
        /// <param name="color">The color of the border of the entity's shapes.</param>
        void SetBorderColor(Entity entityObject, string color);

        /// <summary>
        /// Gets the border color of the given entity
        /// </summary>
        /// <param name="entityObject">The entity.</param>
        /// <returns>The border color as a string.</returns>
        string GetBorderColor(Entity entityObject);

        /// <summary>
        /// Sets the width of the border.
        /// </summary>
        /// <param name="entityObject">The entity containing the shapes for which the border thickness has to be changed.</param>
        /// <param name="thickness">The thickness of the border of the entity's shapes.</param>
        void SetBorderThickness(Entity entityObject, double thickness);

        /// <summary>
        /// Gets the width of the border of the given entity
        /// </summary>
        /// <param name="entityObject">The entity.</param>
        /// <returns>The border thickness.</returns>
        double GetBorderThickness(Entity entityObject);

        /// <summary>
        /// Shapes the coordinates.
        /// </summary>
        /// <param name="entityObject">The entity.</param>
        /// <param name="x">The x-coordinate value to set as offset (x + offset) for moving the containing entity shapes.</param>
        /// <param name="y">The y-coordinate value to set as offset (y + offset) for moving the containing entity shapes.</param>
        /// <returns>A flag indicating whether the shape moved positively within the bounds of the canvas.</returns>
        bool SetShapeCoordinates(Entity entityObject, double x, double y);

        /// <summary>
        /// Gets the ShapeCoordinates of the control in the form x,y
        /// </summary>
        /// <param name="entityObject">The entity object.</param>
        /// <returns>The shape coordinates (X & Y Offsets) of the given entity as a string.</returns>
        string GetShapeCoordinates(Entity entityObject);

        /// <summary>
        /// Sets the partition size of the entity contained within a partitioned entity object.
        /// Pass width and height values as "Auto" to auto size the partition.
        /// </summary>
        /// <param name="entityObject">The entity object which has to be partitioned.</param>
        /// <param name="width">The width of the partition. Pass value as "Auto" to auto size. </param>
        /// <param name="height">The height of the partition. Pass value as "Auto" to auto size.</param>
        void SetPartitionSize(Entity entityObject, double width, double height);

        /// <summary>
        /// Gets the size of the partition rectangle. If -1 is returned for either width or height, it indicates auto sizing is set.
        /// </summary>
        /// <param name="entityOnject">The entity onject.</param>
        /// <returns>The size of the partition rectangle.</returns>
        Size GetPartitionSize(Entity entityOnject);

        /// <summary>
        /// This supports bespoke draw functionality wherein neither Color Dialog nor the Brush Dialog any 
        /// input regarding these properties
        /// </summary>
        /// <param name="entityObject">The entity containing the shapes for which the Back Brush has to be Restrained.</param>
        /// <param name="backBrushDrawing">Set to false to restrain, else set to true to display the original Back Brush.</param>
        /// <returns>if the method successfully restrained the fill color img</returns>
        bool SetBackBrushDrawingVisibility(Entity entityObject, bool backBrushDrawing);

        /// <summary>
        /// This function gets the back brush drawing visibility status.
        /// </summary>
        /// <param name="entityObject">The entity containing the shape for which the back brush visibility status has to be retrieved.</param>
        /// <returns> true, if the method could successfully get the back brush visibility status of the shape. else false</returns>
        bool GetBackBrushDrawingVisibility(Entity entityObject);

        /// <summary>
        /// Rotates the given entity's shapes counter clock wise based on the value got from angle macro.
        /// </summary>
        /// <param name="entityObject">The entity containing the shapes which have to be rotated.</param>
        /// <param name="angle">The angle to rotate the shapes.</param>
        void RotateShape(Entity entityObject, double angle);

        /// <summary>
        /// Locks the shape against certain operations.
        /// </summary>
        /// <param name="entityObject">The entity containing the shape which has to be locked against certain operations.</param>
        /// <param name="lockMode">The lock mode.</param>
        void LockShape(Entity entityObject, LockMode lockMode);

        /// <summary>
        /// Sets the shape visibility
        /// </summary>
        /// <param name="entityObject">The entity containing the shapes for which the visibility status should be set.</param>
        /// <param name="visible">To set visibility to true/false</param>
        void SetShapeVisibility(Entity entityObject, bool visible);

        // This to be called after the entity is removed from the tool's collection
        /// <summary>
        /// Deletes the entity.
        /// </summary>
        /// <param name="entityObject">The entity to be deleted.</param>
        void DeleteEntity(Entity entityObject);

        /// <summary>
        /// Set the decorator on the given shape entity at the given decorator position. If an existing decorator is already present, it will be removed.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="position">The position.</param>
        /// <param name="decorator">The decorator.</param>
        void Decorate(Entity entity, DecoratePosition position, Decorator decorator);

        /// <summary>
        /// Set the decorator on the given connection entity at the given decorator position. If an existing decorator is already present, it will be removed.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="position">The position.</param>
        /// <param name="decorator">The decorator.</param>
        void DecorateConnection(Entity entity, LineDecoratorPosition position, Decorator decorator);

        /// <summary>
        /// This function sets the visibility of the decorator.
        /// </summary>
        /// <param name="entity">The entity containing the decorator shape for which the visibility status should be set.</param>
        /// <param name="visible">To set visibility to true/false</param>
        void SetDecoratorVisibility(Entity entity, bool visible);

        /// <summary>
        /// This function gets the visibility of the decorator.
        /// </summary>
        /// <param name="entity">The entity containing the decorator shape for which the visibility status has to be retrieved.</param>
        /// <returns> true, if the method could successfully get visibility status of the shape.</returns>
        bool GetDecoratorVisibility(Entity entity);

        /// <summary>
        /// Updates the connection using the given line width
        /// </summary>
        /// <param name="connectionEntity">The entity object of the connection. This must be a ConnectionLine object instantiated with the EntityDrawing.CreateConnection() method.</param>
        /// <param name="lineWidth">The width of the line.</param>
        void UpdateConnection(Entity connectionEntity, double lineWidth);

        /// <summary>
        /// Updates the connection using the given color
        /// </summary>
        /// <param name="connectionEntity">The entity object of the connection. This must be a ConnectionLine object instantiated with the EntityDrawing.CreateConnection() method.</param>
        /// <param name="color">The color with which the connection is to be updated.</param>
        void UpdateConnection(Entity connectionEntity, Color color);

        /// <summary>
        /// Deselects all the entitys.
        /// </summary>
        void DeselectAll();

        /// <summary>
        /// Gets the containing entities for image.
        /// </summary>
        /// <param name="imageShapeEntity">The image shape entity.</param>
        /// <returns>Returns the Entities those present in the provided image</returns>
        IEnumerable<Entity> GetContainingEntitiesForImage(Entity imageShapeEntity);

        /// <summary>
        /// Sets the caption visibility based on the provided bool flag visibility of the Caption i.e. the Entity Name shape.
        /// </summary>
        /// <param name="entity">The entity object for which caption has to be set</param>
        /// <param name="visible">The bool for visibility of caption</param>
        void SetCaptionVisibility(Entity entity, bool visible);

        /// <summary>
        /// Returns the visibility of the caption.
        /// </summary>
        /// <param name="entity">The entity object for which the caption visibility to be returned.</param>
        /// <returns>caption visibility</returns>
        bool GetCaptionVisibility(Entity entity);

        /// <summary>
        /// Area visibility should be set when the Property Editor or custom editor is shown for the entity.
        /// This method sets the Visibility status of the <Area> partition shape.
        /// </summary>
        /// <param name="entity">Entity object.</param>
        /// <param name="visible">bool visibility value which is true for visible and false for hide.</param>
        void SetAreaVisibility(Entity entity, bool visible);

        /// <summary>
        /// This method is used to get the Area visibility status of the entity.
        /// </summary>
        /// <param name="entity">Entity object.</param>
        /// <returns>bool visibility value which is true for visible and false for hide.</returns>
        bool GetAreaVisibility(Entity entity);
        
        /// <summary>
        /// Clears the decorators.
        /// </summary>
        /// <param name="entity">The entity.</param>
        void ClearDecorators(Entity entity);

        /// <summary>
        /// This is added for bug fix 343 , this would disable the closing of entity form windows from UI
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="status"></param>
        void EnableCloseFromUI(Entity entity, bool status);

        /// <summary>
        /// Occurs when the autoconnection between two shapes, which are not adjacent to each other fails
        /// </summary>
        event System.Action<AutoConnectPathFailEventArgs> AutoConnectionFailedToFindPath;
    }
}

/*
 * Turns shape events raised on the drawing canvas into writes on the framework entities that back
 * each shape, keeping ShapeEntityCollection and the project tree in step with what the user draws.
 * The add handlers create a new entity, fill its properties from the shape arguments, wrap it in a
 * shape entity, add it to the collection and to EditorEntity, push an undo entry and only then
 * subscribe to its property changes. The resize, lock and move handlers find the existing shape
 * entity by id, sometimes push an undo entry holding the old values, and then write the new
 * values. Those writes happen inside a window bounded by the shared entityChangedFromEditor flag
 * and propertyValueChangedTracker. Any exception is logged as a warning and not rethrown, so one
 * bad event does not stop the caller.
 */
#region namespace reference
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using ToolFramework;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib;
#endregion

namespace PlanningEditor.FrameworkAdapter
{
    public partial class FrameworkEventManger
    {
        #region canvas events handlers

        /// <summary>
        /// Handles a text shape dropped on the canvas. The shape's layout, text and font settings
        /// become string properties plus a serialized TextParams blob on a newly created child
        /// entity of the editor.
        /// </summary>
        private void HandleCanvasTextShapeAdd(ShapeEventArgs eventArgs, EventSequence eventSequence, string projectID, string editorGuid, int shapeCode)
        {
            try
            {
                // The new entity comes from ProjectManager for this project, editor and shape
                // code. It is created before any property is set, so every following write targets
                // it.
                Entity childEntity = ProjectManager.CreateEntity(projectID, editorGuid, shapeCode, true);
                TextShapeArgs textShapeArgs = (TextShapeArgs)eventArgs.ShapeArgs;
                // The shared flag is raised for the whole run of property writes below and lowered
                // only after the undo push.
                entityChangedFromEditor = true;
                // The Lock value the new entity starts with is read before any other write and
                // written back unchanged further down, so the shape keeps that initial lock state.
                string existingLock = childEntity.GetPropertyValue("Lock");
                childEntity.SetPropertyValue("ShapeCategory", PartitionType.Text.ToString());
                // Position and size are both formatted with frameworkCulture, the same culture the
                // resize and move handlers use later, so the stored strings can be compared with
                // the ones those handlers build.
                childEntity.SetPropertyValue("Coordinates", Helper.FormStringFromCoordinates(textShapeArgs.Left, textShapeArgs.Top, frameworkCulture));
                childEntity.SetPropertyValue("Size", Helper.FormStringFromCoordinates(textShapeArgs.Width, textShapeArgs.Height, frameworkCulture));
                // The canvas shape id is stored as the entity's Id. The resize, lock and move
                // handlers match on this id through ShapeEntityCollection.
                childEntity.SetPropertyValue("Id", textShapeArgs.ShapeID);
                childEntity.SetPropertyValue("Lock", existingLock);
                // Visibility is stored as the boolean's string form, because every property on the
                // entity is written as a string.
                childEntity.SetPropertyValue("IsOnVisibleRegion", textShapeArgs.Visible.ToString());
                childEntity.SetPropertyValue("Text", textShapeArgs.Text);
                childEntity.SetPropertyValue("GroupId", textShapeArgs.GroupId);

                // The entity's ForeBrush, BackBrush and BorderBrush are each passed once, in the
                // constructor's order. The shape's Width and Height are passed last in the parameter
                // list, the same fields the resize handler later overwrites as MaxWidth and MaxHeight.
                TextDrawingParams textDrawingParams = new TextDrawingParams(textShapeArgs.FontFamilyName, textShapeArgs.FontStyle, textShapeArgs.FontWeight, textShapeArgs.FontStrech,
                    textShapeArgs.FlowDirection, textShapeArgs.FontSize, textShapeArgs.CultureInfo, textShapeArgs.DrawingArgs.ForeBrush, textShapeArgs.DrawingArgs.BackBrush, textShapeArgs.DrawingArgs.BorderBrush, textShapeArgs.AllowBorder,
                    textShapeArgs.DrawingArgs.BorderThickness, textShapeArgs.Angle, textShapeArgs.Width, textShapeArgs.Height);
                // The drawing parameters are serialized to bytes and stored as an object property.
                // The resize handler later reads the parameters back from ShapeFactory, changes
                // MaxWidth and MaxHeight, and replaces this same TextParams blob.
                byte[] buffer = global::PlanningEditor.DrawLib.Globals.Serializers.TextDrawingParamsSerializer.SerializeToByteArray(textDrawingParams);
                childEntity.SetPropertyValueAsObject<byte[]>("TextParams", buffer);
                // The wrapper is tagged as a Text partition, which matches the ShapeCategory value
                // written above.
                PartitionEntity textShapeEntity = new PartitionEntity(textShapeArgs.ShapeID) { FrameworkEntity = childEntity, PartitionType = PartitionType.Text };
                // The shape entity goes into the local collection before the entity is attached to
                // EditorEntity. Later lookups by shape id depend on this collection, not on the
                // project tree.
                ShapeEntityCollection.Add(textShapeEntity);
                ProjectManager.AddToParent(childEntity, EditorEntity);
                // for undo/redo
                EntityEventArgs entityEventArgs = CreateUndoRedoEventArgsForAddChildEvent(childEntity);
                // The undo entry is built only after the entity has its parent and all of its
                // properties, so it describes the fully formed child.
                MemoryManager.PushToUndoStack(entityEventArgs, true);
                entityChangedFromEditor = false;
                // Subscribing comes last, after the flag is lowered. The property writes made
                // during creation therefore never reach this entity's change handler.
                SubscribePropertyValueChanged(textShapeEntity.FrameworkEntity);
            }
            catch (Exception ex)
            {
                // A failure at any step is logged as a warning and swallowed. Steps that ran
                // before the failure stay in effect.
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasPolygonShapeAdd", "Err: " + ex.Message, enmExceptionType.Warn, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles an image shape added on the canvas. It follows the same create, fill, register,
        /// undo and subscribe order as the text handler, but stores the image source as a string
        /// instead of drawing parameters.
        /// </summary>
        private void HandleCanvasImageShapeAdd(ShapeEventArgs eventArgs, EventSequence eventSequence, string projectID, string editorGuid, int shapeCode)
        {
            try
            {
                Entity childEntity = ProjectManager.CreateEntity(projectID, editorGuid, shapeCode, true);
                var imageArgs = (ImageShapeArgs)eventArgs.ShapeArgs;
                entityChangedFromEditor = true;
                childEntity.SetPropertyValue("Coordinates", Helper.FormStringFromCoordinates(imageArgs.Left, imageArgs.Top, frameworkCulture));
                childEntity.SetPropertyValue("Size", Helper.FormStringFromCoordinates(imageArgs.Width, imageArgs.Height, frameworkCulture));
                childEntity.SetPropertyValue("Id", imageArgs.ShapeID);
                childEntity.SetPropertyValue("IsOnVisibleRegion", imageArgs.Visible.ToString());
                childEntity.SetPropertyValue("GroupId", imageArgs.GroupId);
                // A null image source is stored as an empty string rather than being skipped, so
                // EntityImage is always written.
                string imageSource = imageArgs.ImageShapeSource != null ? imageArgs.ImageShapeSource.ToString() : string.Empty;
                childEntity.SetPropertyValue("EntityImage", imageSource);

                // No partition type is set for images; the dedicated ImageShapeEntity wrapper is
                // used instead.
                ImageShapeEntity imageShapeEntity = new ImageShapeEntity(imageArgs.ShapeID) { FrameworkEntity = childEntity };
                ShapeEntityCollection.Add(imageShapeEntity);
                ProjectManager.AddToParent(childEntity, EditorEntity);
                // for undo/redo
                EntityEventArgs entityEventArgs = CreateUndoRedoEventArgsForAddChildEvent(childEntity);
                MemoryManager.PushToUndoStack(entityEventArgs, true);
                entityChangedFromEditor = false;
                // The entity's Name is read only after it has been added to its parent, and that
                // name is pushed back to the canvas as the shape's caption.
                ShapeFactory.Instance.UpdateShapeCaptionText(imageArgs.ShapeID, childEntity.GetPropertyValue("Name"));
                SubscribePropertyValueChanged(imageShapeEntity.FrameworkEntity);
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasImageShapeAdd", "Err: " + ex.Message, enmExceptionType.Warn, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles a connector drawn between two shapes. The point list, the endpoints with their
        /// corners and the line and text colours are stored on a new child entity.
        /// </summary>
        private void HandleCanvasConnectioneAdd(ShapeEventArgs eventArgs, EventSequence eventSequence, string projectID, string editorGuid, int shapeCode)
        {
            try
            {
                Entity childEntity = ProjectManager.CreateEntity(projectID, editorGuid, shapeCode, true);
                var connectionArgs = (ConnectionShapeArgs)eventArgs.ShapeArgs;

                string source = connectionArgs.Source;
                string destination = connectionArgs.Destination;
                // Both colours default to white. That default is kept whenever the matching brush
                // is null or is not a SolidColorBrush, for example a gradient.
                string bodyColor = Colors.White.ToString();
                string bodyTextColor = Colors.White.ToString();

                // The connector body colour is taken from the border brush, and only its colour
                // value is kept as a string.
                if (connectionArgs.DrawingArgs.BorderBrush is SolidColorBrush)
                {
                    bodyColor = ((SolidColorBrush)connectionArgs.DrawingArgs.BorderBrush).Color.ToString();
                }

                // The connector text colour is taken from the fore brush.
                if (connectionArgs.DrawingArgs.ForeBrush is SolidColorBrush)
                {
                    bodyTextColor = ((SolidColorBrush)connectionArgs.DrawingArgs.ForeBrush).Color.ToString();
                }

                entityChangedFromEditor = true;
                // Coordinates and size are derived from the connector's point list rather than
                // from Left/Top/Width/Height. No culture is passed here, unlike the
                // rectangle-style shapes.
                childEntity.SetPropertyValue("Coordinates", Helper.FormConnectionCoordinatesFromPoint(connectionArgs.Points));
                childEntity.SetPropertyValue("Size", Helper.FormConnectionSizeFromPoint(connectionArgs));
                childEntity.SetPropertyValue("Id", connectionArgs.ShapeID);
                // Each endpoint is stored as the shape id and corner joined by a dot. For example,
                // a source id A with corner C is stored as "A.C".
                childEntity.SetPropertyValue("Source", source + "." + connectionArgs.SourceCorner);
                childEntity.SetPropertyValue("Destination", destination + "." + connectionArgs.DestinationCorner);
                childEntity.SetPropertyValue("BodyColor", bodyColor);
                childEntity.SetPropertyValue("BodyTextColor", bodyTextColor);
                childEntity.SetPropertyValue("IsOnVisibleRegion", connectionArgs.Visible.ToString());
                childEntity.SetPropertyValue("GroupId", connectionArgs.GroupId);
                // The connector is wrapped in its own ConnectionEntity and registered in the same
                // order as the other add handlers.
                ConnectionEntity shapeEntity = new ConnectionEntity(connectionArgs.ShapeID) { FrameworkEntity = childEntity };
                ShapeEntityCollection.Add(shapeEntity);
                ProjectManager.AddToParent(childEntity, EditorEntity);
                // for undo/redo
                EntityEventArgs entityEventArgs = CreateUndoRedoEventArgsForAddChildEvent(childEntity);
                MemoryManager.PushToUndoStack(entityEventArgs, true);
                entityChangedFromEditor = false;
                ShapeFactory.Instance.UpdateShapeCaptionText(connectionArgs.ShapeID, childEntity.GetPropertyValue("Name"));
                SubscribePropertyValueChanged(shapeEntity.FrameworkEntity);
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasConnectionAdd", "Err: " + ex.Message, enmExceptionType.Warn, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles a resize finished on the canvas. It writes the new position and size (or points)
        /// to the matching entity. Only rectangle and text resizes push an undo entry.
        /// </summary>
        private void HandleCanvasShapeResize(ShapeEventArgs eventArgs, EventSequence eventSequence)
        {
            try
            {
                // Only the listed kinds are handled. A resize of any other kind, such as an image,
                // falls through the switch and changes nothing.
                switch (eventArgs.ShapeArgs.ShapeKind)
                {
                    case ShapeKind.Rectangle:
                    case ShapeKind.Text:
                        // Text shapes share this branch and are read through RectShapeArgs, so
                        // only Left, Top, Width and Height are used here.
                        var rectArgs = (RectShapeArgs)eventArgs.ShapeArgs;

                        // The query is lazy. Count() and Single() each run it again over the
                        // collection.
                        IEnumerable<ShapeEntity> selShapeEntity_Rect = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == rectArgs.ShapeID);
                        if (selShapeEntity_Rect.Count() > 0)
                        {
                            // Single() throws if two entities share this id. The catch below then
                            // logs a warning before anything has been pushed or written.
                            ShapeEntity shapeEntity = selShapeEntity_Rect.Single();
                            string newCoordinates = Helper.FormStringFromCoordinates(rectArgs.Left, rectArgs.Top, frameworkCulture);
                            string newSize = Helper.FormStringFromCoordinates(rectArgs.Width, rectArgs.Height, frameworkCulture);

                            string existingCoordinates = shapeEntity.FrameworkEntity.GetPropertyValue("Coordinates");
                            string existingSize = shapeEntity.FrameworkEntity.GetPropertyValue("Size");
                            // A resize dragged from the top or left edge also moves the shape, so
                            // the stored coordinates differ from the new ones. A resize from the
                            // bottom-right corner leaves them equal, and this is then false.
                            bool isShapePositionChanged = (newCoordinates != existingCoordinates);

                            // Here due to Scale View, we are calculating the shape position if it has changed. Then pushing to stack,
                            // which is required to play the shape movment history.
                            var entityEventArgs = CreateUndoRedoEventArgs(shapeEntity.FrameworkEntity);
                            entityEventArgs.EventName = "ResizeShape";
                            // The tag packs three colon-separated parts: whether the position
                            // changed, then the old coordinates string, then the old size string.
                            // A pure bottom-right resize gives a tag starting with "False:".
                            entityEventArgs.Tag = isShapePositionChanged.ToString() + ":" + existingCoordinates + ":" + existingSize;
                            // The push happens before the new values are written, which is why the
                            // old coordinates and size read above are still the current ones.
                            MemoryManager.PushToUndoStack(entityEventArgs, false);
 
                            entityChangedFromEditor = true;
                            // The tracker holds one entry for this shape id, naming the property
                            // being written. Add creates the entry for Coordinates and the indexer
                            // below switches it to Size.
                            propertyValueChangedTracker.Add(shapeEntity.Id, "Coordinates");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", newCoordinates);
                            // The entry is switched to Size before the Size write, so anything
                            // reading the tracker during that write sees the correct property
                            // name.
                            propertyValueChangedTracker[shapeEntity.Id] = "Size";
                            shapeEntity.FrameworkEntity.SetPropertyValue("Size", newSize);
                            // here we need to update the MaxWidth and MaxHeight in TextDrawingParam, incase of TextShape
                            if (eventArgs.ShapeArgs.ShapeKind == ShapeKind.Text)
                            {
                                // The text parameters are fetched from ShapeFactory by the
                                // entity's stored Id, not taken from the event arguments, and only
                                // the two maximum dimensions are replaced before re-serializing.
                                TextDrawingParams textDrawingParams = ShapeFactory.Instance.GetTextDrawingParams(shapeEntity.FrameworkEntity.GetPropertyValue("Id"));
                                textDrawingParams.MaxWidth = rectArgs.Width;
                                textDrawingParams.MaxHeight = rectArgs.Height;
                                byte[] buffer = global::PlanningEditor.DrawLib.Globals.Serializers.TextDrawingParamsSerializer.SerializeToByteArray(textDrawingParams);
                                shapeEntity.FrameworkEntity.SetPropertyValueAsObject<byte[]>("TextParams", buffer);
                            }

                            // The tracker is emptied before the flag is lowered, so the next
                            // handler starts with no entry for this shape.
                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                    // Ellipses write coordinates and size like rectangles, but no undo entry is
                    // pushed for them.
                    case ShapeKind.Ellipse:
                        var ellipseArgs = (EllipseShapeArgs)eventArgs.ShapeArgs;

                        IEnumerable<ShapeEntity> selShapeEntity_Ellipse = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == ellipseArgs.ShapeID);
                        if (selShapeEntity_Ellipse.Count() > 0)
                        {
                            ShapeEntity shapeEntity = selShapeEntity_Ellipse.Single();
                            string newCoordinates = Helper.FormStringFromCoordinates(ellipseArgs.Left, ellipseArgs.Top, frameworkCulture);
                            string newSize = Helper.FormStringFromCoordinates(ellipseArgs.Width, ellipseArgs.Height, frameworkCulture);

                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "Coordinates");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", newCoordinates);
                            propertyValueChangedTracker[shapeEntity.Id] = "Size";
                            shapeEntity.FrameworkEntity.SetPropertyValue("Size", newSize);

                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                    // A polygon has no separate size. Its whole point list becomes the Coordinates
                    // string, and no undo entry is pushed.
                    case ShapeKind.Polygon:
                        var polygonArgs = (PolygonShapeArgs)eventArgs.ShapeArgs;

                        IEnumerable<ShapeEntity> selShapeEntity_Polygon = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == polygonArgs.ShapeID);
                        if (selShapeEntity_Polygon.Count() > 0)
                        {
                            ShapeEntity shapeEntity = selShapeEntity_Polygon.Single();
                            string newCoordinates = Helper.FormStringFromListOfPoints(polygonArgs.Points, frameworkCulture);

                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "Coordinates");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", newCoordinates);

                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                    // A connector resize rewrites only its point-derived coordinates and pushes no
                    // undo entry.
                    case ShapeKind.Connection:
                        var connectionArgs = (ConnectionShapeArgs)eventArgs.ShapeArgs;

                        IEnumerable<ShapeEntity> selShapeEntity_Connection = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == connectionArgs.ShapeID);
                        if (selShapeEntity_Connection.Count() > 0)
                        {
                            ShapeEntity shapeEntity = selShapeEntity_Connection.Single();

                            // With auto-connection enabled, the flag stays lowered during the
                            // write, so the change is not marked as coming from the editor.
                            // Otherwise it is raised as in the other branches.
                            if (Canvas.AllowAutoConnection)
                            {
                                entityChangedFromEditor = false;
                            }
                            else
                            {
                                entityChangedFromEditor = true;
                            }

                            string newCoordinates = Helper.FormConnectionCoordinatesFromPoint(connectionArgs.Points);

                            propertyValueChangedTracker.Add(shapeEntity.Id, "Coordinates");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", newCoordinates);

                            propertyValueChangedTracker.Clear();
                            // The flag is lowered again whichever value it was given above.
                            entityChangedFromEditor = false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasShapeResize", "Err: " + ex.Message, enmExceptionType.Warn, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles a lock mode change on the canvas. All six shape kinds are treated the same way:
        /// the new mode is written to the entity's Lock property, without an undo entry.
        /// </summary>
        private void HandleCanvasShapeLock(ShapeEventArgs eventArgs, EventSequence eventSequence)
        {
            try
            {
                switch (eventArgs.ShapeArgs.ShapeKind)
                {
                    case ShapeKind.Rectangle:
                    case ShapeKind.Ellipse:
                    case ShapeKind.Polygon:
                    case ShapeKind.Image:
                    case ShapeKind.Connection:
                    case ShapeKind.Text:
                        // No cast is needed, because the lock mode and shape id are read from the
                        // base shape arguments.
                        var shapeArgs = eventArgs.ShapeArgs;

                        IEnumerable<ShapeEntity> selShapeEntity_Rect = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == shapeArgs.ShapeID);
                        if (selShapeEntity_Rect.Count() > 0)
                        {
                            ShapeEntity shapeEntity = selShapeEntity_Rect.Single();
                            // The Lock value is stored in the form GetLockModeFromString reads back.
                            string newLockState = GetLockModeString(shapeArgs.LockMode);

                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "Lock");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Lock", newLockState);

                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasShapeLock", "Err: " + ex.Message, enmExceptionType.Warn, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles a shape moved on the canvas. It writes the new position to the matching entity.
        /// Rectangle, text, ellipse and image moves first push an undo entry holding the old
        /// coordinates.
        /// </summary>
        private void HandleCanvasShapeMove(ShapeEventArgs eventArgs, EventSequence eventSequence)
        {
            try
            {
                switch (eventArgs.ShapeArgs.ShapeKind)
                {
                    case ShapeKind.Rectangle:
                    case ShapeKind.Text:
                        var rectArgs = (RectShapeArgs)eventArgs.ShapeArgs;
                        IEnumerable<ShapeEntity> selShapeEntity_Rect = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == rectArgs.ShapeID);
                        if (selShapeEntity_Rect.Count() > 0)
                        {
                            ShapeEntity shapeEntity = selShapeEntity_Rect.Single();

                            // The current coordinates are read before the new ones are written, so
                            // the MoveShape entry's tag holds the position the shape had before
                            // the move.
                            string existingCoordinates = shapeEntity.FrameworkEntity.GetPropertyValue("Coordinates");
                            var entityEventArgs = CreateUndoRedoEventArgs(shapeEntity.FrameworkEntity);
                            entityEventArgs.EventName = "MoveShape";
                            entityEventArgs.Tag = existingCoordinates;
                            MemoryManager.PushToUndoStack(entityEventArgs, false);

                            // Only Left and Top are used. The stored Size is left untouched by a
                            // move.
                            string newCoordinates = Helper.FormStringFromCoordinates(rectArgs.Left, rectArgs.Top, frameworkCulture);
                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "Coordinates");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", newCoordinates);

                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                    case ShapeKind.Ellipse:
                        var ellipseArgs = (EllipseShapeArgs)eventArgs.ShapeArgs;

                        IEnumerable<ShapeEntity> selShapeEntity_Ellipse = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == ellipseArgs.ShapeID);
                        if (selShapeEntity_Ellipse.Count() > 0)
                        {
                            ShapeEntity shapeEntity = selShapeEntity_Ellipse.Single();

                            string existingCoordinates = shapeEntity.FrameworkEntity.GetPropertyValue("Coordinates");
                            var entityEventArgs = CreateUndoRedoEventArgs(shapeEntity.FrameworkEntity);
                            entityEventArgs.EventName = "MoveShape";
                            entityEventArgs.Tag = existingCoordinates;
                            MemoryManager.PushToUndoStack(entityEventArgs, false);

                            string newCoordinates = Helper.FormStringFromCoordinates(ellipseArgs.Left, ellipseArgs.Top, frameworkCulture);
                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "Coordinates");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", newCoordinates);

                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                    // A moved polygon rewrites its whole point list as Coordinates, and no undo
                    // entry is pushed for it.
                    case ShapeKind.Polygon:
                        var polygonArgs = (PolygonShapeArgs)eventArgs.ShapeArgs;

                        IEnumerable<ShapeEntity> selShapeEntity_Polygon = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == polygonArgs.ShapeID);
                        if (selShapeEntity_Polygon.Count() > 0)
                        {
                            ShapeEntity shapeEntity = selShapeEntity_Polygon.Single();
                            string newCoordinates = Helper.FormStringFromListOfPoints(polygonArgs.Points, frameworkCulture);

                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "Coordinates");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", newCoordinates);

                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                    // An image move follows the same undo-then-write order as rectangles and
                    // ellipses.
                    case ShapeKind.Image:
                        var imageArgs = (ImageShapeArgs)eventArgs.ShapeArgs;

                        IEnumerable<ShapeEntity> selShapeEntity_Image = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == imageArgs.ShapeID);
                        if (selShapeEntity_Image.Count() > 0)
                        {
                            ShapeEntity shapeEntity = selShapeEntity_Image.Single();

                            string existingCoordinates = shapeEntity.FrameworkEntity.GetPropertyValue("Coordinates");
                            var entityEventArgs = CreateUndoRedoEventArgs(shapeEntity.FrameworkEntity);
                            entityEventArgs.EventName = "MoveShape";
                            entityEventArgs.Tag = existingCoordinates;
                            MemoryManager.PushToUndoStack(entityEventArgs, false);

                            string newCoordinates = Helper.FormStringFromCoordinates(imageArgs.Left, imageArgs.Top, frameworkCulture);
                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "Coordinates");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", newCoordinates);

                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                    // A moved connector stores its new point-derived coordinates without pushing
                    // an undo entry.
                    case ShapeKind.Connection:
                        var connectionArgs = (ConnectionShapeArgs)eventArgs.ShapeArgs;

                        IEnumerable<ShapeEntity> selShapeEntity_Connection = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == connectionArgs.ShapeID);
                        if (selShapeEntity_Connection.Count() > 0)
                        {
                            ShapeEntity shapeEntity = selShapeEntity_Connection.Single();

                            string newCoordinates = Helper.FormConnectionCoordinatesFromPoint(connectionArgs.Points);

                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "Coordinates");
                            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", newCoordinates);

                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings and swallowed, as in the other handlers.
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasShapeMove", "Err: " + ex.Message, enmExceptionType.Warn, ex.StackTrace);
            }
        }
        #endregion
    }
}

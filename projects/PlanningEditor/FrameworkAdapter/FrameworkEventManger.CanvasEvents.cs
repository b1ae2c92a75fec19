/*
 * Turns canvas events into changes on the framework entities behind the editor.
 * Canvas_PropertyChanged takes property changes from the canvas. Changes that belong to the canvas
 * itself go to HandleCanvasPropertyChnaged, which writes to EditorEntity. Changes to shapes are
 * matched by token against ShapeEntityCollection and written to each matching framework entity.
 * Shape actions pass through the CanvasShapeActionHandlers dictionary, which
 * InitializeShapeAcionsHandlers must fill before ShapeActionTrigger_Event can dispatch anything.
 * The add handlers create a child entity, register it, attach it to its parent and push an undo
 * entry. Every write is wrapped in entityChangedFromEditor set to true and then back to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Media;
using System.Threading;
using ToolFramework;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib;
using System.Runtime.Remoting.Contexts;
using System.Windows.Threading;
using System.Windows.Controls;
using Serializers = PlanningEditor.DrawLib.Globals.Serializers;

namespace PlanningEditor.FrameworkAdapter
{
    public partial class FrameworkEventManger
    {
        #region Eventhandlers

        /// <summary>
        /// Canvas control PropertyChanged Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void Canvas_PropertyChanged(object sender, CanvasPropertyChangedEventArgs e)
        {
            // Both the success path and the catch clear propertyValueChangedTracker and reset
            // entityChangedFromEditor, so a failed update does not leave either one set for the
            // next event.
            try
            {
                
                // During background loading, property events raised while the editor is being
                // built are ignored, so the loaded values are not written back to the entities.
                if (backGroundLoadingInProgress)
                {
                    return; //While the editor is initializing there is no need to perform this
                }

                // Canvas-level properties carry no shape tokens to match, so they take a separate
                // path and never reach the shape switch below.
                if (e.IsCanvasProperty)
                {
                    HandleCanvasPropertyChnaged(e.PropertyName, e.PropertyValue);
                    return;
                }

                // This is a deferred LINQ join on Id. It is evaluated again by Count(), by each
                // First() and by each foreach below. A token that appears twice in e.ShapeTokens
                // yields the same entity twice, so that entity is written twice.
                var selectShapes = from ent in ShapeEntityCollection
                                   from sid in e.ShapeTokens
                                   where ent.Id == sid
                                   select new { SelectedEntity = ent.FrameworkEntity };

                // When no token matches a registered shape, the method returns before setting
                // entityChangedFromEditor, and nothing is written.
                if (selectShapes.Count() <= 0)
                    return;

                // Set before any SetPropertyValue call so that the property-changed handlers on
                // the entities can tell this change came from the editor.
                entityChangedFromEditor = true;

                //Updating the selected shape properties in the framework entity
                switch (e.PropertyName)
                {
                    // BackColor writes the same color string to both BodyColor and BorderColor.
                    // Unlike the next two cases, it pushes no undo entry.
                    case "BackColor":
                        // WPF Color.ToString gives the hex form with alpha first. For example,
                        // opaque red becomes "#FFFF0000", and that is the string stored on the
                        // entity.
                        var bodyColor = ((System.Windows.Media.Color)e.PropertyValue).ToString();
                        foreach (var shapes in selectShapes)
                        {
                            // The tracker records the entity id and property name just before the
                            // write. It is cleared once all shapes have been handled.
                            propertyValueChangedTracker.Add(shapes.SelectedEntity.EntityID, "BodyColor");
                            shapes.SelectedEntity.SetPropertyValue("BodyColor", bodyColor);
                            shapes.SelectedEntity.SetPropertyValue("BorderColor", bodyColor);
                        }
                        break;
                    case "ForeColor":
                        // Only the first matched shape's old value goes into the undo entry, even
                        // when several shapes are changed.
                        var firstSelectedShape = selectShapes.First().SelectedEntity;
                        string oldBodyTextColor = firstSelectedShape.GetPropertyValue("BodyTextColor");
                        // The undo entry keeps the previous value in Tag, so it must be read
                        // before the loop below overwrites it.
                        EntityEventArgs UndoRedoArgs = CreateUndoRedoEventArgs(firstSelectedShape);
                        UndoRedoArgs.EventName = "TextColorChanged";
                        UndoRedoArgs.Tag = oldBodyTextColor;
                        this.MemoryManager.PushToUndoStack(UndoRedoArgs, false);

                        var bodyTextColor = ((System.Windows.Media.Color)e.PropertyValue).ToString();
                        foreach (var shapes in selectShapes)
                        {
                            propertyValueChangedTracker.Add(shapes.SelectedEntity.EntityID, "BodyTextColor");
                            shapes.SelectedEntity.SetPropertyValue("BodyTextColor", bodyTextColor);
                        }
                        break;
                    // A BorderColor change from the canvas is stored as BodyColor, and its undo
                    // entry is named "BGColorChanged" with the old BodyColor in Tag.
                    case "BorderColor":
                        var firstBCSelectedShape = selectShapes.First().SelectedEntity;
                        string oldBCBodyColor = firstBCSelectedShape.GetPropertyValue("BodyColor");
                        EntityEventArgs BCUndoRedoArgs = CreateUndoRedoEventArgs(firstBCSelectedShape);
                        BCUndoRedoArgs.EventName = "BGColorChanged";
                        BCUndoRedoArgs.Tag = oldBCBodyColor;
                        this.MemoryManager.PushToUndoStack(BCUndoRedoArgs, false);

                        var bCBodyColor = ((System.Windows.Media.Color)e.PropertyValue).ToString();
                        foreach (var shapes in selectShapes)
                        {
                            propertyValueChangedTracker.Add(shapes.SelectedEntity.EntityID, "BodyColor");
                            shapes.SelectedEntity.SetPropertyValue("BodyColor", bCBodyColor);
                        }
                        break;
                    // The old text is captured from the first shape for undo before any shape is
                    // written. The new text comes from PropertyValue.ToString(), so a null value
                    // throws and ends in the catch.
                    case "Text":
                        var firstTxtSelectedShape = selectShapes.First().SelectedEntity;
                        string txt = firstTxtSelectedShape.GetPropertyValue("Text");
                        EntityEventArgs textChangedUndoArgs = CreateUndoRedoEventArgs(firstTxtSelectedShape);
                        textChangedUndoArgs.EventName = "TextChanged";
                        textChangedUndoArgs.Tag = txt;
                        this.MemoryManager.PushToUndoStack(textChangedUndoArgs, false);

                        foreach (var shapes in selectShapes)
                        {
                            propertyValueChangedTracker.Add(shapes.SelectedEntity.EntityID, "Text");
                            shapes.SelectedEntity.SetPropertyValue("Text", e.PropertyValue.ToString());
                        }
                        break;
                    // The "as" cast gives null when the value is not a string, and that null is
                    // written as the GroupId. No tracker entry or undo entry is made.
                    case "GroupId":
                        string grpid = e.PropertyValue as string;
                        foreach (var shapes in selectShapes)
                        {
                            shapes.SelectedEntity.SetPropertyValue("GroupId", grpid);
                        }
                        break;
                    // The caption text is stored in the entity's Name property, without undo.
                    case "CaptionText":
                        string capTxt = e.PropertyValue as string;
                        foreach (var shapes in selectShapes)
                        {
                            shapes.SelectedEntity.SetPropertyValue("Name", capTxt);
                        }
                        break;
                }

                //Performing the Same action for TextDrawingParams to affect the Partition text type
                foreach (var shapes in selectShapes)
                {
                    // Text-category shapes also keep their drawing parameters as serialized bytes.
                    // For the three color changes, those bytes are rebuilt from the shape
                    // factory's current parameters.
                    if (IsPartitionTextType(shapes.SelectedEntity))
                    {
                        // Parameters are looked up by the entity's Id property. A null result
                        // means the factory has none, and the shape is skipped.
                        var textParamsInShapeScenario = ShapeFactory.Instance.GetTextDrawingParams(shapes.SelectedEntity.GetPropertyValue("Id"));
                        if (textParamsInShapeScenario != null)
                        {
                            switch (e.PropertyName)
                            {
                                case "BackColor":
                                case "ForeColor":
                                case "BorderColor":
                                    // The whole parameters object is serialized, not only the
                                    // changed color, and stored as a byte array under TextParams.
                                    byte[] serializedTextParams = Serializers.TextDrawingParamsSerializer.SerializeToByteArray(textParamsInShapeScenario);
                                    shapes.SelectedEntity.SetPropertyValueAsObject<byte[]>("TextParams", serializedTextParams);
                                    break;
                            }
                        }
                    }
                }
                propertyValueChangedTracker.Clear();
                entityChangedFromEditor = false;
            }
            catch (Exception exp)
            {
                propertyValueChangedTracker.Clear();
                entityChangedFromEditor = false;
                // Failures are logged at Info level and not rethrown, so the canvas event source
                // never sees the exception.
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "Canvas_PropertyChanged", "Err: " + exp.Message, enmExceptionType.Info, exp.StackTrace);
            }

        }


        /// <summary>
        /// Returns true only when ShapeCategory equals "Text", compared case-insensitively under
        /// the current culture. A missing (null) category gives false.
        /// </summary>
        private bool IsPartitionTextType(Entity entity)
        {
            string category = entity.GetPropertyValue("ShapeCategory");
            if (null != category && category.Equals("Text", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handling the Shape/Background Layer property changed event originated or triggered from within the shape facroty or canvas
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>

        private void HandleCanvasPropertyChnaged(string propertyName, object propertyValue)
        {
            // Each case writes to EditorEntity. A wrong value type fails its cast and is logged by
            // the catch, with nothing written.
            try
            {
                switch (propertyName)
                {
                    case "BackGroundDrawing":
                        // This direct cast throws when propertyValue is not BackGroundDrawingArgs,
                        // so the case never runs with a wrong type.
                        BackGroundDrawingArgs BackGroundDrawingParams = (BackGroundDrawingArgs)propertyValue;
                        entityChangedFromEditor = true;
                        // An image background saves only the image source and clears DXFLayerInfo,
                        // so layer visibility from an earlier DXF does not carry over.
                        if (BackGroundDrawingParams.DrawingType == BackGroundDrawingArgs.BackGroundType.Image)
                        {
                            //Save the background bitmap or dxf file name in the framework entity
                            SaveBackGroundInFramework(BackGroundDrawingParams.Source);
                            EditorEntity.SetPropertyValue("DXFLayerInfo", string.Empty);
                        }
                        else if (BackGroundDrawingParams.DrawingType == BackGroundDrawingArgs.BackGroundType.Drawing)
                        {
                            // The Drawing and DXF cases call the same method with Source and
                            // SourceDxf in swapped order, so the first argument is always the file
                            // that matches the background type.
                            SaveDXFFileInFramework(BackGroundDrawingParams.Source,BackGroundDrawingParams.SourceDxf, BackGroundDrawingArgs.BackGroundType.Drawing);
                        }

                        else if (BackGroundDrawingParams.DrawingType == BackGroundDrawingArgs.BackGroundType.DXF)
                        {
                            SaveDXFFileInFramework(BackGroundDrawingParams.SourceDxf,BackGroundDrawingParams.Source, BackGroundDrawingArgs.BackGroundType.DXF);
                        }
                        else if (BackGroundDrawingParams.DrawingType == BackGroundDrawingArgs.BackGroundType.None)
                        {
                            // A None background stores an empty background through
                            // SaveEmptyBackground.
                            SaveEmptyBackground();
                        }

                        entityChangedFromEditor = false;
                        break;
                    case "RulerMeasurement":
                        // The value is cast to a nullable struct, so a null value is allowed and
                        // simply leaves the case.
                        RulerMeasurementFactor? RulerScaleParams = (RulerMeasurementFactor?)propertyValue;

                        if (RulerScaleParams == null)
                            break;

                        String ScaleFactorString = EditorEntity.GetPropertyValue("ScaleFactor");
                        StringBuilder ScaleFactorBuilder = new StringBuilder();
                        // Builds a string such as "Pixel:2.5|Unit:" followed by the unit name, for
                        // a ScaleFactor of 2.5. AppendFormat uses the current culture, so the
                        // decimal separator can differ between machines.
                        ScaleFactorBuilder.AppendFormat("Pixel:{0}|Unit:{1}", ((RulerMeasurementFactor)RulerScaleParams).ScaleFactor,
                            ((RulerMeasurementFactor)RulerScaleParams).MeasuringUnit.ToString());

                        // The string is compared with the stored ScaleFactor. Re-applying the same
                        // scale pushes no undo entry and writes nothing.
                        if (ScaleFactorString != ScaleFactorBuilder.ToString())
                        {
                            // The undo entry is pushed before the new value is written, so Tag
                            // holds the previous ScaleFactor string.
                            EntityEventArgs UndoRedoArgs = CreateUndoRedoEventArgs(EditorEntity);
                            UndoRedoArgs.EventName = "ScaleChanged";
                            UndoRedoArgs.Tag = ScaleFactorString;
                            this.MemoryManager.PushToUndoStack(UndoRedoArgs, false);

                            entityChangedFromEditor = true;
                            EditorEntity.SetPropertyValue("ScaleFactor", ScaleFactorBuilder.ToString());
                            entityChangedFromEditor = false;
                        }
                        break;
                    case "PoleDirectionInfo":
                        // The "as" cast gives null for any other type, and the case then breaks
                        // without writing.
                        PoleDirectionInfo poleInfo = propertyValue as PoleDirectionInfo;
                        StringBuilder PoleDirectionInfoBuilder = new StringBuilder();

                        if (poleInfo == null)
                            break;

                        // For example, NorthAngle 90 with visibility on gives
                        // "NorthAngle:90|Position:" followed by the position name and
                        // "|IsVisible:True", because bool.ToString gives "True" or "False".
                        PoleDirectionInfoBuilder.AppendFormat("NorthAngle:{0}|Position:{1}|IsVisible:{2}",
                            poleInfo.NorthAngle, poleInfo.PlacementPosition.ToString(), poleInfo.IsVisible.ToString());
                        entityChangedFromEditor = true;

                        EditorEntity.SetPropertyValue("PoleDirection", PoleDirectionInfoBuilder.ToString());
                        entityChangedFromEditor = false;
                        break;
                    // This case always writes an empty string to BodyColor and does not read
                    // propertyValue.
                    case "BodyColor":
                        entityChangedFromEditor = true;
                        string value = string.Empty;
                        EditorEntity.SetPropertyValue("BodyColor", value);
                        entityChangedFromEditor = false;
                        break;
                    // A canvas BackColor change writes BodyColor without an undo entry. The
                    // BorderColor case below writes the same property but does push undo.
                    case "BackColor":
                        entityChangedFromEditor = true;

                        var bodyColor = (System.Windows.Media.Color)propertyValue;
                        EditorEntity.SetPropertyValue("BodyColor", bodyColor.ToString());
                        entityChangedFromEditor = false;
                        break;
                    case "BorderColor":
                        // The current BodyColor is read first and stored in Tag, so undo can
                        // restore the color that was there before this change.
                        string val = EditorEntity.GetPropertyValue("BodyColor");
                        EntityEventArgs bgUndoRedoArgs = CreateUndoRedoEventArgs(EditorEntity);
                        bgUndoRedoArgs.EventName = "BGColorChanged";
                        bgUndoRedoArgs.Tag = val;
                        this.MemoryManager.PushToUndoStack(bgUndoRedoArgs, false);
                        entityChangedFromEditor = true;

                        var borderColor = (System.Windows.Media.Color)propertyValue;
                        EditorEntity.SetPropertyValue("BodyColor", borderColor.ToString());
                        entityChangedFromEditor = false;
                        break;
                    case "BodyTextColor":
                        entityChangedFromEditor = true;

                        var bodyTextColor = (System.Windows.Media.Color)propertyValue;
                        EditorEntity.SetPropertyValue("BodyTextColor", bodyTextColor.ToString());
                        entityChangedFromEditor = false;
                        break;
                    // The canvas size is stored as LayoutSize through the framework helper, using
                    // frameworkCulture so the number format matches the other coordinates.
                    case "Size":
                        entityChangedFromEditor = true;
                        var sz = (System.Windows.Size)propertyValue;
                        string layoutSizes = ToolFramework.Helper.FormStringFromCoordinates(sz.Width, sz.Height, frameworkCulture);
                        EditorEntity.SetPropertyValue("LayoutSize", layoutSizes);
                        entityChangedFromEditor = false;
                        break;
                    case "DXFLayerInfo":
                        // The layer dictionary is flattened to a string before the flag is raised.
                        // The cast throws when the value is not a Dictionary<string, bool>.
                        string layerInfo = GetLayerInfoStringFromList((Dictionary<string, bool>)propertyValue);
                        entityChangedFromEditor = true;
                        EditorEntity.SetPropertyValue("DXFLayerInfo", layerInfo);
                        entityChangedFromEditor = false;
                        break;
                }
            }
            catch (Exception exp)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasPropertyChanged", "Err: " + exp.Message, enmExceptionType.Info, exp.StackTrace);
            }
        }


        /// <summary>
        /// Flattens layer visibility into "name,value" pairs joined by "|". For example, {"Walls":
        /// true, "Doors": false} becomes "Walls,True|Doors,False". An empty dictionary gives an
        /// empty string, and so does a null one, because the exception is caught and truncLayerInfo
        /// is still empty.
        /// </summary>
        private string GetLayerInfoStringFromList(Dictionary<string, bool> layerList)
        {
            string layerInfo = string.Empty;
            string truncLayerInfo = string.Empty;
            try
            {
                if (layerList.Count > 0)
                {
                    foreach (KeyValuePair<string, bool> pair in layerList)
                    {
                        // Each pair ends with "|", so the string always has one separator too many
                        // after the loop.
                        layerInfo = layerInfo + pair.Key + "," + pair.Value.ToString() + "|";
                    }
                    // Removes that final "|". The Count check above ensures the string is not
                    // empty here.
                    truncLayerInfo = layerInfo.Substring(0, layerInfo.Length - 1);
                }
            }
            catch (Exception exp)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "GetLayerInfoStringFromList", "Err: " + exp.Message, enmExceptionType.Info, exp.StackTrace);
            }
            return truncLayerInfo;
        }


        /// <summary>
        /// Canvas control Shape Context changed event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void ShapeFactory_SelectionContextChanged(object sender, SelectionContextChangedEventArgs e)
        {
            //The selection context changed event occurs when a new element is added on the canvas,
            //or right mouse button click or mouse move over shape elements, 

            //Find the entities in the selected context from the collection
            var selectedShapes = from shapeEntity in ShapeEntityCollection
                                 from sid in e.ShapeTokens
                                 where shapeEntity.Id == sid
                                 select shapeEntity;

            //Now reorder the list so that the top hit will appear first always in the shape collection
            //with respect to the shape information passed from the editor
            List<ShapeEntity> orderedList = selectedShapes.ToList();
            // topElement will hold the entity whose Id equals the first shape token, which is the
            // shape hit directly.
            ShapeEntity topElement = null;

            for (int idx = 0; idx < orderedList.Count; idx++)
            {
                // The first token is taken as the top hit. ToList() rebuilds the token list on
                // each iteration.
                if (orderedList[idx].Id == e.ShapeTokens.ToList()[0])
                {
                    topElement = orderedList[idx];
                    orderedList.Remove(orderedList[idx]);
                }
            }

            // Puts the top hit at index 0 so the context receives it first. When no entity matches
            // the first token, the order is left as the join produced it.
            if (topElement != null)
                orderedList.Insert(0, topElement);

            //Update the framework Shape entity context for Contextual menu availability
            UpdateContextMenuDetails(selectedShapes);
            //Pass this Shape context to the framework for Updating the Menu Item status
            UpdateCurrentContext(true, orderedList);

        }

        /// <summary>
        /// Initializing the shape event handlers
        /// </summary>
        private void InitializeShapeAcionsHandlers()
        {
            // Assigning through the indexer replaces any earlier handler for the same mode, so
            // calling this more than once leaves a single handler per mode.
            try
            {
                CanvasShapeActionHandlers[ShapeEventMode.Add] = HandleCanvasShapeAdd;
                CanvasShapeActionHandlers[ShapeEventMode.Resize] = HandleCanvasShapeResize;
                CanvasShapeActionHandlers[ShapeEventMode.Move] = HandleCanvasShapeMove;
                CanvasShapeActionHandlers[ShapeEventMode.Rotate] = HandleCanvasShapeRotate;
                CanvasShapeActionHandlers[ShapeEventMode.DoubleClick] = HandleCanvasDoubleClick;
                CanvasShapeActionHandlers[ShapeEventMode.Lock] = HandleCanvasShapeLock;
                CanvasShapeActionHandlers[ShapeEventMode.Delete] = HandleCanvasShapeDelete;
            }
            catch(Exception e)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "InitializeShapeActionsHandlers", "Err: " + e.Message, enmExceptionType.Info, e.StackTrace);
            }
        }

        /// <summary>
        /// Handling the Shape action event trigger
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <param name="eventMode"></param>
        /// <param name="eventSequence"></param>

        private void ShapeActionTrigger_Event(ShapeEventArgs eventArgs,
           ShapeEventMode eventMode, EventSequence eventSequence)
        {
            try
            {
                // A mode without a registered handler is silently ignored. Handler exceptions are
                // logged here rather than passed back to the shape factory.
                if(CanvasShapeActionHandlers.ContainsKey(eventMode))
                    CanvasShapeActionHandlers[eventMode](eventArgs, eventSequence);
            }
            catch (Exception exp)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "ShapeActionTrigger_Event", "Err: " + exp.Message, enmExceptionType.Info, exp.StackTrace);
            }


        }
        #endregion

        #region Context Methods

        /// <summary>
        /// Checks whether the selected editor instance is still valid in the currently active editor
        /// </summary>
        /// <param name="currentEditorGuid"></param>
        /// <returns></returns>
        private bool HasActiveEditor(string currentEditorGuid)
        {
            // Returns true only when the memory manager's current select context has an entity
            // whose Id equals currentEditorGuid. A missing context, a missing entity or an
            // exception all give false.
            bool retValue = false;

            try
            {
                EntityEventArgs selectedEvent = ToolInfrastructure.GetIMemoryMgr().GetSelectContext();
                if ((selectedEvent != null) && (selectedEvent.EntityOnEvent != null))
                {
                    if (selectedEvent.EntityOnEvent.GetPropertyValue("Id") == currentEditorGuid)
                        retValue = true;
                }
            }
            catch(Exception e)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HasActiveEditor", "Err: " + e.Message, enmExceptionType.Info, e.StackTrace);
            }
            return retValue;
        }

       

        #endregion


        #region ShapeActionHandlers

        /// <summary>
        /// Handling the Adding of a new Entity
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <param name="EventSequenceInfo"></param>

        private void HandleCanvasShapeAdd(ShapeEventArgs eventArgs,
            EventSequence EventSequenceInfo)
        {
            // The project id and editor id are shared by every add handler and come from the
            // editor's own entity, so each new shape is created under this editor.
            try
            {
                //Creating the correspond shape entity in the framework
                string projectID = EditorEntity.GetPropertyValue("ProjectId");
                string editorGuid = EditorEntity.GetPropertyValue("Id");
                // The framework shape code comes from the canvas's active shape type, not from
                // eventArgs. Convert.ToInt32 throws on a non-numeric value, and that exception is
                // caught below.
                int shapeCode = Convert.ToInt32(Canvas.ActiveShapeTypeID);

                // Shape kinds not listed here create no entity.
                switch (eventArgs.ShapeArgs.ShapeKind)
                {
                    case ShapeKind.Rectangle:
                        HandleCanvasRectangleShapeAdd(eventArgs, EventSequenceInfo, projectID, editorGuid, shapeCode);
                        break;
                    case ShapeKind.Ellipse:
                        HandleCanvasEllipseShapeAdd(eventArgs, EventSequenceInfo, projectID, editorGuid, shapeCode);
                        break;
                    case ShapeKind.Polygon:
                        HandleCanvasPolygonShapeAdd(eventArgs, EventSequenceInfo, projectID, editorGuid, shapeCode);
                        break;
                    case ShapeKind.Text:
                        HandleCanvasTextShapeAdd(eventArgs, EventSequenceInfo, projectID, editorGuid, shapeCode);
                        break;
                    case ShapeKind.Image:
                        HandleCanvasImageShapeAdd(eventArgs, EventSequenceInfo, projectID, editorGuid, shapeCode);
                        break;
                    case ShapeKind.Connection:
                        HandleCanvasConnectioneAdd(eventArgs, EventSequenceInfo, projectID, editorGuid, shapeCode);
                        break;
                }
            }
            catch (Exception e)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasShapeAdd", "Err: " + e.Message, enmExceptionType.Info, e.StackTrace);
            }
            
        }

        /// <summary>
        /// Handling the deleteion of a shape from the editor
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <param name="EventSequenceInfo"></param>
        private void HandleCanvasShapeDelete(ShapeEventArgs eventArgs,
            EventSequence EventSequenceInfo)
        {
            // The flag is set before the try and reset after the catch, so it returns to false
            // whether or not the removal throws.
            entityChangedFromEditor = true;
            try
            {
                ShapeArgs shapeArgs = eventArgs.ShapeArgs;
                string shapeID = shapeArgs.ShapeID; //shape uid
                //now find the entity from the editor and remove it
                for (int idx = 0; idx < EditorEntity.EntityCollection.Count; idx++)
                {
                    Entity entity = EditorEntity.EntityCollection[idx];

                    // Entities are matched on their Id property against the canvas ShapeID.
                    if (entity.GetPropertyValue("Id") == shapeID)
                    {
                        EditorEntity.EntityCollection.Remove(entity);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasShapeAdd", "Err: " + e.Message, enmExceptionType.Info, e.StackTrace);
            }
            entityChangedFromEditor = false;
            
        }

        private void HandleCanvasRectangleShapeAdd(ShapeEventArgs eventArgs,
            EventSequence EventSequenceInfo, string projectID, string editorGuid, 
            int shapeCode)
        {
            try
            {
                // Creates the framework entity first. Every later write targets this entity, and
                // it is registered with the parent only after its properties are set.
                Entity newChildEntity = ProjectManager.CreateEntity(projectID, editorGuid, shapeCode, true);

                RectShapeArgs rectShapeArgs = (RectShapeArgs)eventArgs.ShapeArgs;


                // Raised only after creation, so the property writes below are marked as coming
                // from the editor.
                entityChangedFromEditor = true;

                // Lock is read before the other writes and written back after Id is set, so the
                // lock value the new entity started with survives those writes.
                String lockStatus = newChildEntity.GetPropertyValue("Lock");
                newChildEntity.SetPropertyValue("ShapeCategory", PartitionType.Rectangle.ToString());
                // Coordinates hold Left/Top and Size holds Width/Height, both formatted with
                // frameworkCulture so they parse the same way the other stored coordinates do.
                newChildEntity.SetPropertyValue("Coordinates",
                    ToolFramework.Helper.FormStringFromCoordinates(rectShapeArgs.Left, rectShapeArgs.Top, frameworkCulture));
                newChildEntity.SetPropertyValue("Size",
                    ToolFramework.Helper.FormStringFromCoordinates(rectShapeArgs.Width, rectShapeArgs.Height, frameworkCulture));
                // The canvas ShapeID becomes the entity Id. Delete and the property handlers
                // locate entities by this value.
                newChildEntity.SetPropertyValue("Id", ((ShapeArgs)rectShapeArgs).ShapeID);
                newChildEntity.SetPropertyValue("Lock", lockStatus); //to restore setting from drop shape
                newChildEntity.SetPropertyValue("IsOnVisibleRegion", ((ShapeArgs)rectShapeArgs).Visible.ToString());
                newChildEntity.SetPropertyValue("GroupId", ((ShapeArgs)rectShapeArgs).GroupId);

                // The wrapper is keyed by the same ShapeID, so token lookups in
                // Canvas_PropertyChanged and in the selection handler find this shape.
                PartitionEntity addedShapeEntity = new PartitionEntity(((ShapeArgs)rectShapeArgs).ShapeID)
                {
                    FrameworkEntity = newChildEntity, PartitionType = PartitionType.Rectangle
                };
                // After this call the shape takes part in property and selection events.
                ShapeEntityCollection.Add(addedShapeEntity);
                

                //Associating this child entity with the parent entity
                ProjectManager.AddToParent(newChildEntity, EditorEntity);
                // because we use undo and redo for actions and above code is not undoable (its our logic)
                // we have to apply same reverse actions when undo and redo triggured
                EntityEventArgs undoRedoEventArgs = CreateUndoRedoEventArgsForAddChildEvent(newChildEntity);
                // The add is pushed with the flag set to true, unlike the property-change entries,
                // so undo and redo can reverse the creation and parent link made above.
                MemoryManager.PushToUndoStack(undoRedoEventArgs, true);
                
                // Cleared before the caption update, so a change raised by the canvas in response
                // is not treated as one from the editor.
                entityChangedFromEditor = false;

                // Shows the entity's Name, which was not set from the canvas, as the shape's
                // caption.
                ShapeFactory.Instance.UpdateShapeCaptionText(((ShapeArgs)rectShapeArgs).ShapeID, newChildEntity.GetPropertyValue("Name"));

                // Subscribed last, so the initial property writes above do not reach the handler.
                SubscribePropertyValueChanged(addedShapeEntity.FrameworkEntity);
            }
            catch (Exception e)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasRectalngleShapeAdd", "Err: " + e.Message, enmExceptionType.Info, e.StackTrace);
            }
        }

        /// <summary>
        /// Follows the same order as the rectangle add: create, write properties, register, attach
        /// to parent, push undo, update caption, subscribe.
        /// </summary>
        private void HandleCanvasEllipseShapeAdd(ShapeEventArgs eventArgs,
            EventSequence EventSequenceInfo, string projectID, string editorGuid,
            int shapeCode)
        {
            try
            {
                // The entity is created with the shared project, editor and shape code before any
                // ellipse data is read.
                Entity newChildEntity = ProjectManager.CreateEntity(projectID, editorGuid, shapeCode, true);

                EllipseShapeArgs ellipseShapeArgs = (EllipseShapeArgs)eventArgs.ShapeArgs;


                entityChangedFromEditor = true;

                String lockStatus = newChildEntity.GetPropertyValue("Lock");
                // The ellipse is stored with its bounding box: Left/Top in Coordinates and
                // Width/Height in Size.
                newChildEntity.SetPropertyValue("ShapeCategory", PartitionType.Ellipse.ToString());
                newChildEntity.SetPropertyValue("Coordinates",
                    ToolFramework.Helper.FormStringFromCoordinates(ellipseShapeArgs.Left, ellipseShapeArgs.Top, frameworkCulture));
                newChildEntity.SetPropertyValue("Size",
                    ToolFramework.Helper.FormStringFromCoordinates(ellipseShapeArgs.Width, ellipseShapeArgs.Height, frameworkCulture));
                newChildEntity.SetPropertyValue("Id", ((ShapeArgs)ellipseShapeArgs).ShapeID);
                newChildEntity.SetPropertyValue("Lock", lockStatus); //to restore setting from drop shape
                newChildEntity.SetPropertyValue("IsOnVisibleRegion", ((ShapeArgs)ellipseShapeArgs).Visible.ToString());
                newChildEntity.SetPropertyValue("GroupId", ((ShapeArgs)ellipseShapeArgs).GroupId);

                PartitionEntity addedShapeEntity = new PartitionEntity(((ShapeArgs)ellipseShapeArgs).ShapeID)
                {
                    FrameworkEntity = newChildEntity,
                    PartitionType = PartitionType.Ellipse
                };
                ShapeEntityCollection.Add(addedShapeEntity);
                
               
                //Associating this child entity with the parent entity
                ProjectManager.AddToParent(newChildEntity, EditorEntity);

                // The add-child undo entry is pushed only after AddToParent, so it describes the
                // finished parent link.
                EntityEventArgs undoRedoEventArgs = CreateUndoRedoEventArgsForAddChildEvent(newChildEntity);
                MemoryManager.PushToUndoStack(undoRedoEventArgs, true);

                entityChangedFromEditor = false;

                ShapeFactory.Instance.UpdateShapeCaptionText(((ShapeArgs)ellipseShapeArgs).ShapeID, newChildEntity.GetPropertyValue("Name"));
                SubscribePropertyValueChanged(addedShapeEntity.FrameworkEntity);
            }
            catch (Exception e)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasEllipseShapeAdd", "Err: " + e.Message, enmExceptionType.Info, e.StackTrace);
            }
        }

    

        /// <summary>
        /// Follows the rectangle order, but a polygon is stored as FreeHandDrawing with only a
        /// point list and no Size.
        /// </summary>
        private void HandleCanvasPolygonShapeAdd(ShapeEventArgs eventArgs,
            EventSequence EventSequenceInfo, string projectID, string editorGuid,
            int shapeCode)
        {
            try
            {
                Entity newChildEntity = ProjectManager.CreateEntity(projectID, editorGuid, shapeCode, true);

                PolygonShapeArgs polygonShapeArgs = (PolygonShapeArgs)eventArgs.ShapeArgs;


                entityChangedFromEditor = true;
                String lockStatus = newChildEntity.GetPropertyValue("Lock");
                // Every point goes into one Coordinates string, formatted with frameworkCulture
                // like the other shapes' coordinates.
                string coordinates = ToolFramework.Helper.FormStringFromListOfPoints(polygonShapeArgs.Points, frameworkCulture);
                newChildEntity.SetPropertyValue("ShapeCategory", PartitionType.FreeHandDrawing.ToString());
                newChildEntity.SetPropertyValue("Coordinates", coordinates);
                newChildEntity.SetPropertyValue("Id", ((ShapeArgs)polygonShapeArgs).ShapeID);
                newChildEntity.SetPropertyValue("Lock", lockStatus); //to restore setting from drop shape
                newChildEntity.SetPropertyValue("IsOnVisibleRegion", ((ShapeArgs)polygonShapeArgs).Visible.ToString());
                newChildEntity.SetPropertyValue("GroupId", ((ShapeArgs)polygonShapeArgs).GroupId);

                PartitionEntity addedShapeEntity = new PartitionEntity(((ShapeArgs)polygonShapeArgs).ShapeID)
                {
                    FrameworkEntity = newChildEntity,
                    PartitionType = PartitionType.FreeHandDrawing
                };
                // Registered under its ShapeID like the other shapes, so later canvas events can
                // find it.
                ShapeEntityCollection.Add(addedShapeEntity);
                
                //Associating this child entity with the parent entity
                ProjectManager.AddToParent(newChildEntity, EditorEntity);

                EntityEventArgs undoRedoEventArgs = CreateUndoRedoEventArgsForAddChildEvent(newChildEntity);
                // The undo entry is pushed after the entity is attached to the editor, as in the
                // other add handlers.
                MemoryManager.PushToUndoStack(undoRedoEventArgs, true);

                entityChangedFromEditor = false;

                ShapeFactory.Instance.UpdateShapeCaptionText(((ShapeArgs)polygonShapeArgs).ShapeID, newChildEntity.GetPropertyValue("Name"));
                // Subscribed after the caption update, so only later changes reach the
                // property-changed handler.
                SubscribePropertyValueChanged(addedShapeEntity.FrameworkEntity);
            }
            catch (Exception e)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasPolygonShapeAdd", "Err: " + e.Message, enmExceptionType.Info, e.StackTrace);
            }
        }
        #endregion
    }
}

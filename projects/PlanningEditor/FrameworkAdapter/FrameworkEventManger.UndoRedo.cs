/*
 * Builds context-menu data for the current shape selection and replays recorded edits for undo and
 * redo. PushDataToUndoRedoStack snapshots one property of an entity into an EntityEventArgs Tag
 * and pushes it onto MemoryManager's undo or redo stack. Undo and Redo pop an entry for the active
 * view and editor window, push the entity's present value onto the opposite stack, then write the
 * popped value back, so each step can itself be reversed. Structural entries (AddChild, Delete,
 * Cut, paste variants) move the whole entry across, add or remove children and raise completion
 * events. isUndoRedoInProgress is raised while an entry is replayed.
 */
using System;

namespace PlanningEditor.FrameworkAdapter
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using ToolFramework;
    using System.Linq;

    public partial class FrameworkEventManger
    {
        enum SelectionMode { CanvasSelection, SingleSelection, MultipleSelection }
        /// <summary>
        /// Chooses which MemoryManager stack PushDataToUndoRedoStack writes to: Undo while
        /// recording an edit or replaying a redo, Redo while replaying an undo.
        /// </summary>
        enum UndoRedoMode { Undo, Redo }

        /// <summary>
        /// Being static, this flag is shared by every FrameworkEventManger instance rather than
        /// held per editor.
        /// </summary>
        private static bool entityChangedFromEditor = false;

        /// <summary>
        /// Returns null when there is no selection collection at all. Otherwise the menu targets
        /// the framework entities behind the selected shapes, or the editor entity itself when the
        /// selection is empty, so a right-click on bare canvas still yields a one-entity menu
        /// context.
        /// </summary>
        internal ContextMenuUpdatedEventArgs GetContextMenuUpdatedEventArgs()
        {
            if (selectedEntitiesMain == null)
            {
                return null;
            }

            EntityCollection entitesForContextMenu = new EntityCollection();
            // An empty but non-null selection is treated as a canvas click, which is why the
            // editor entity is added in the else branch instead of nothing.
            if (selectedEntitiesMain.Count() > 0)
            {
                // Each ShapeEntity wraps a framework Entity; only the wrapped FrameworkEntity
                // objects go into the menu collection, in selection order.
                selectedEntitiesMain.ToList().ForEach(shapeEntity => entitesForContextMenu.Add(shapeEntity.FrameworkEntity));
            }
            else
            {
                entitesForContextMenu.Add(EditorEntity);
            }
            // The args bundle the view object, the active view name, the collected entities and
            // the current menu items. They are created with Cancel already set to true.
            ContextMenuUpdatedEventArgs contextMenuData = new ContextMenuUpdatedEventArgs(viewObject, ActiveView, entitesForContextMenu, CurrentContextMenuItemsSource) { Cancel = true };
            return contextMenuData;
        }

        /// <summary>
        /// Runs the default menu command as if it had been invoked on the parent of the first
        /// entity in the current context. The precondition is that the stored context holds at
        /// least one entity and that this entity has a parent.
        /// </summary>
        private void PasteOfParentHandler(object sender, EventArgs args)
        {
            Entity tempEntity = currentContextEventArgs.EntitiesOnEvent[0];
            // The context must point at the parent before SetContext, because DefaultMenuHandler
            // reads whatever context was set last.
            currentContextEventArgs.EntityOnEvent = tempEntity.ParentEntity;
            ToolInfrastructure.SetContext(this, currentContextEventArgs);
            ToolInfrastructure.GetIMainFrame().DefaultMenuHandler(sender, args);
            // The original entity is put back and the context set again, so later menu commands
            // act on the clicked entity and not on its parent.
            currentContextEventArgs.EntityOnEvent = tempEntity;
            ToolInfrastructure.SetContext(this, currentContextEventArgs);
        }

        /// <summary>
        /// When every selected shape shares one entity type code, the menu is built for that type
        /// from the first shape. Mixed types, or an empty selection, fall back to the basic menu.
        /// Any exception is logged through ExceptionMgr at Info level and not rethrown, so the menu
        /// source keeps whatever value it had.
        /// </summary>
        private void GetContextMenuDetailsForMultipleSelection(IEnumerable<ShapeEntity> selectedShapes)
        {
            try
            {
                // Sameness is by FrameworkEntity.EntityTypeCode through ShapeEntityComparer, not
                // by identity. Two different partitions therefore count as the same kind.
                bool isSame = AreEntitiesSameInMultiSelection(selectedShapes);
                if (isSame)
                {
                    // The first shape stands for the whole group. The casts below rely on the
                    // graphical code matching the concrete shape class.
                    GraphicalEntityCode entityType = selectedShapes.First().GetGraphicalEntityCode();

                    // Only partitions, image shapes and connections have a type-specific builder.
                    // Any other code skips the switch, and the existing menu source is filtered as
                    // it stands.
                    switch (entityType)
                    {
                        case GraphicalEntityCode.Partition:
                            GetPartitionContextMenuDetails((PartitionEntity)selectedShapes.First());
                            break;
                        case GraphicalEntityCode.ImageShape:
                            GetImageShapeContextMenuDetails((ImageShapeEntity)selectedShapes.First());
                            break;
                        case GraphicalEntityCode.Connection:
                            GetConnectionShapeContextMenuDetails((ConnectionEntity)selectedShapes.First());
                            break;
                    }

                    // ToList makes a List copy so RemoveAll can be used; the filtered list is then
                    // assigned back as the new menu source.
                    var menuItems = CurrentContextMenuItemsSource.ToList();
                    // Removes every item whose Header equals the localized PROPERTIES string, so
                    // the multi-selection menu has no properties entry even when the per-type
                    // builder added one.
                    menuItems.RemoveAll(mi => mi.Header.Equals(frameworkRM.GetString("PROPERTIES")));
                    CurrentContextMenuItemsSource = menuItems;
                }
                else
                {
                    GetBasicContextMenuDetails();
                }
            }
            catch (Exception toolBoxLoadException)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "GetContextMenuDetailsForMultipleSelection", "Err: " + toolBoxLoadException, enmExceptionType.Info, toolBoxLoadException.StackTrace);
            }

        }

        /// <summary>
        /// True only when exactly one distinct type code remains. Example: partition, partition,
        /// connection gives two distinct codes and returns false; three partitions give one and
        /// return true; an empty selection gives zero and returns false.
        /// </summary>
        private bool AreEntitiesSameInMultiSelection(IEnumerable<ShapeEntity> selectedShapes)
        {
            // Distinct uses the comparer's hash and Equals, which both read
            // FrameworkEntity.EntityTypeCode, so every shape must have a non-null FrameworkEntity.
            var distinctEntityCollection = selectedShapes.Distinct(new ShapeEntityComparer());
            int distinctCount = distinctEntityCollection.Count();
            if (distinctCount == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the shape whose Id equals entityID. It returns it only when exactly one shape
        /// matches: no match and duplicate Ids both give null, so callers must handle null in
        /// either case.
        /// </summary>
        internal ShapeEntity GetShapeEntity(string entityID)
        {
            // The Where query is lazy and is enumerated twice, once by Count and once by Single,
            // so the collection must not change between the two calls.
            var shapeEntities = ShapeEntityCollection.Where(shapeEntityItem => shapeEntityItem.Id == entityID);
            if (shapeEntities.Count() == 1)
            {
                return shapeEntities.Single();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the EntityID of the given entity. Undo and Redo use this ID to look entities up
        /// again through ProjectManager.GetEntityByGUID.
        /// </summary>
        internal string GetEntityPropertyID(Entity entityObject)
        {
            return entityObject.EntityID;
        }

        /// <summary>
        /// Snapshots the current value of one property of targetEntity and pushes it onto the
        /// chosen stack. A null entity does nothing. An event name not listed below pushes nothing.
        /// eventValue only matters for ResizeShape, where it carries the child-resize flag as text.
        /// </summary>
        private void PushDataToUndoRedoStack(Entity targetEntity, string eventName, UndoRedoMode undoRedoMode, string eventValue = "")
        {
            if (targetEntity == null)
            {
                return;
            }

            // The base args record the source view and window, the entity and its parent, and the
            // editor entity's ID as ParentId. Each case then adds the EventName and the snapshot
            // in Tag.
            EntityEventArgs entityEventArgsObject = CreateUndoRedoEventArgs(targetEntity);

            bool IsPushRequired = false;

            switch (eventName)
            {
                // The Tag is built as flag:coordinates:size. Example: eventValue "True",
                // Coordinates "10,20" and Size "100,50" give "True:10,20:100,50". Undo and Redo
                // split on ':' and read fields 0 to 2, so these property values must contain no
                // colon.
                case "ResizeShape":
                    bool resizeNeededForChildrenInsideContainer = false;
                    // If eventValue is empty or not a boolean, TryParse fails and the flag stays
                    // false, so the else branch records size only.
                    bool backupStatus = bool.TryParse(eventValue, out resizeNeededForChildrenInsideContainer);
                    string resizeDetails = string.Empty;
                    if (backupStatus && resizeNeededForChildrenInsideContainer)
                    {
                        string coordinatesValue = targetEntity.GetPropertyValue("Coordinates");
                        string size = targetEntity.GetPropertyValue("Size");
                        // Coordinates are stored only when children inside the container also
                        // move, because only then does Undo or Redo restore them.
                        resizeDetails = resizeNeededForChildrenInsideContainer + ":" + coordinatesValue + ":" + size;
                    }
                    else
                    {
                        string size = targetEntity.GetPropertyValue("Size");
                        // The empty middle field keeps three fields. Example: "False::100,50"
                        // splits into "False", "" and "100,50", so the size is still at index 2.
                        resizeDetails = resizeNeededForChildrenInsideContainer + "::" + size;
                    }
                    entityEventArgsObject.EventName = "ResizeShape";
                    entityEventArgsObject.Tag = resizeDetails;
                    IsPushRequired = true;
                    break;
                // Like the cases below, this stores the current value of one named property as the
                // Tag. Replaying the entry writes that value back to the same property.
                case "RotateShape":
                    string angle = targetEntity.GetPropertyValue("RotatedAngle");
                    entityEventArgsObject.EventName = "RotateShape";
                    entityEventArgsObject.Tag = angle;
                    IsPushRequired = true;
                    break;
                case "MoveShape":
                    string coordinates = targetEntity.GetPropertyValue("Coordinates");
                    entityEventArgsObject.EventName = "MoveShape";
                    entityEventArgsObject.Tag = coordinates;
                    IsPushRequired = true;
                    break;
                case "TextColorChanged":
                    string textColor = targetEntity.GetPropertyValue("BodyTextColor");
                    entityEventArgsObject.EventName = "TextColorChanged";
                    entityEventArgsObject.Tag = textColor;
                    IsPushRequired = true;
                    break;
                case "BGColorChanged":
                    string bgColor = targetEntity.GetPropertyValue("BodyColor");
                    entityEventArgsObject.EventName = "BGColorChanged";
                    entityEventArgsObject.Tag = bgColor;
                    IsPushRequired = true;
                    break;
                // The scale is read from whatever entity is passed. Undo and Redo pass the editor
                // entity for this event, because ScaleFactor is kept on the editor entity.
                case "ScaleChanged":
                    string scaleValue = targetEntity.GetPropertyValue("ScaleFactor");
                    entityEventArgsObject.EventName = "ScaleChanged";
                    entityEventArgsObject.Tag = scaleValue;
                    IsPushRequired = true;
                    break;
                case "TextChanged":
                    string textValue = targetEntity.GetPropertyValue("Text");
                    entityEventArgsObject.EventName = "TextChanged";
                    entityEventArgsObject.Tag = textValue;
                    IsPushRequired = true;
                    break;
            }

            // The second argument of PushToUndoStack is always false in this file; the redo stack
            // takes the args alone.
            if (IsPushRequired)
            {
                if (undoRedoMode == UndoRedoMode.Undo)
                {
                    MemoryManager.PushToUndoStack(entityEventArgsObject, false);
                }
                else if (undoRedoMode == UndoRedoMode.Redo)
                {
                    MemoryManager.PushToRedoStack(entityEventArgsObject);
                }
            }
        }

        /// <summary>
        /// Pops the newest undo entry for the active view and editor window, and does nothing if
        /// there is none. Property entries push the present value to the redo stack before
        /// restoring the old one. Structural entries move the whole entry to the redo stack and
        /// re-add or remove the entities involved.
        /// </summary>
        internal void Undo()
        {
            EntityEventArgs entityEventArgsObject = MemoryManager.PopUndoFromStack(ActiveView, EditorWindowName);
            if (entityEventArgsObject != null)
            {
                // The entry is re-stamped with the current view and window, so any events raised
                // below are attributed to this editor.
                entityEventArgsObject.SourceViewName = ActiveView;
                entityEventArgsObject.SourceWindowName = EditorWindowName;
                // Raised for the duration of the switch and cleared after it.
                isUndoRedoInProgress = true;
                switch (entityEventArgsObject.EventName)
                {
                    // The entity is fetched again by GUID, so the restore acts on the live project
                    // entity and not on the object stored in the entry.
                    case "ResizeShape":
                        {
                            // Here and in each case below, an entry whose EntitiesOnEvent is null
                            // is skipped without any change and is not pushed to the redo stack.
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose coordinates and size of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            // Same layout as written by PushDataToUndoRedoStack. Example:
                            // "True:10,20:100,50" gives flag "True", coordinates "10,20" and size
                            // "100,50".
                            string[] resizeDetails = ((string)entityEventArgsObject.Tag).Split(new char[] { ':' });
                            // Backup of current state, before undo.
                            string resizeNeedForChildrenInsideContainerValue = resizeDetails[0];
                            string currentXYValue = resizeDetails[1];
                            string currentSizeValue = resizeDetails[2];
                            // Push current state to redo stack.
                            bool requireChildChangeAlso = resizeNeedForChildrenInsideContainerValue == bool.TrueString;
                            // The current state must be pushed before the Set calls below,
                            // otherwise the redo entry would record the restored values. The same
                            // flag is passed, so redo also captures coordinates exactly when they
                            // are restored here.
                            PushDataToUndoRedoStack(tempEntity, "ResizeShape", UndoRedoMode.Redo, requireChildChangeAlso.ToString());

                            // Do Undo operation.
                            if (requireChildChangeAlso)
                            {
                                // With a false flag, field 1 is empty and is not applied, so the
                                // entity keeps its current position.
                                tempEntity.SetPropertyValue("Coordinates", currentXYValue);
                            }
                            tempEntity.SetPropertyValue("Size", currentSizeValue);
                        }
                        break;
                    case "RotateShape":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose rotation angle of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            string angle = (string)entityEventArgsObject.Tag;
                            // The present angle goes to the redo stack first; the stored angle is
                            // then written back.
                            PushDataToUndoRedoStack(tempEntity, "RotateShape", UndoRedoMode.Redo);
                            tempEntity.SetPropertyValue("RotatedAngle", angle);
                        }
                        break;
                    case "MoveShape":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose coordinates of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            string coordinates = (string)entityEventArgsObject.Tag;
                            // The present coordinates go to the redo stack before the stored
                            // coordinates are applied.
                            PushDataToUndoRedoStack(tempEntity, "MoveShape", UndoRedoMode.Redo);
                            tempEntity.SetPropertyValue("Coordinates", coordinates);
                        }
                        break;
                    case "TextColorChanged":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose colors of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            string textColor = (string)entityEventArgsObject.Tag;
                            // Only BodyTextColor is snapshotted and restored; the background
                            // colour is handled by its own event.
                            PushDataToUndoRedoStack(tempEntity, "TextColorChanged", UndoRedoMode.Redo);
                            tempEntity.SetPropertyValue("BodyTextColor", textColor);
                        }
                        break;
                    case "BGColorChanged":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose colors of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            string bgColor = (string)entityEventArgsObject.Tag;
                            PushDataToUndoRedoStack(tempEntity, "BGColorChanged", UndoRedoMode.Redo);
                            tempEntity.SetPropertyValue("BodyColor", bgColor);
                        }
                        break;
                    case "ScaleChanged":
                        {
                            // Unlike the other property cases, scale acts on the editor entity
                            // directly with no GUID lookup. EntitiesOnEvent must still be non-null
                            // for the entry to be replayed.
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose scale of current state, hence fetching them again.
                            string scaleValue = (string)entityEventArgsObject.Tag;
                            PushDataToUndoRedoStack(EditorEntity, "ScaleChanged", UndoRedoMode.Redo);
                            EditorEntity.SetPropertyValue("ScaleFactor", scaleValue);
                        }
                        break;
                    case "TextChanged":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose text of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            string textValue = (string)entityEventArgsObject.Tag;
                            // The current text is recorded for redo, then the stored text replaces
                            // it.
                            PushDataToUndoRedoStack(tempEntity, "TextChanged", UndoRedoMode.Redo);
                            tempEntity.SetPropertyValue("Text", textValue);
                        }
                        break;
                    // Undoing an add removes each added child from the parent named by ParentId
                    // and raises DeleteCompleted for each one. The entry then goes to the redo
                    // stack with EntitiesOnEvent rebuilt from the looked-up entities, so Redo's
                    // AddChild case can add the same objects back.
                    case "AddChild":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }

                            // Each time we undo we lose children of current state.
                            // Fetch zero level parent entity, whose children are deleted by previous cut operation.
                            string parentID = entityEventArgsObject.ParentId;

                            // Fetch children of zero level parent.
                            ArrayList entityGuidList = entityEventArgsObject.EntitiesGuid;

                            // ParentId was filled by CreateUndoRedoEventArgs with the editor
                            // entity's ID, so the children are removed from the editor entity.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(parentID, ref tempEntity);

                            // EntitiesGuid holds the IDs written by
                            // CreateUndoRedoEventArgsForAddChildEvent; without them there is
                            // nothing to remove and no redo entry is pushed.
                            if (entityGuidList == null) { break; }

                            // The entity collection is replaced, not appended to, so the redo
                            // entry lists exactly the entities removed in this loop.
                            entityEventArgsObject.EntitiesOnEvent = new EntityCollection();
                            entityEventArgsObject.MultipleSelection = true;

                            for (int entityIndex = 0; entityIndex < entityGuidList.Count; entityIndex++)
                            {
                                Entity currentEntityObject = null;

                                // Map planning entity with application Entity[consistent with other stuffs].
                                ProjectManager.GetEntityByGUID(entityGuidList[entityIndex].ToString(), ref currentEntityObject);
                                entityEventArgsObject.EntitiesOnEvent.Add(currentEntityObject);
                                // Remove Entity of current state, for which we did not push any data to stack, since redo will not be performed on this operation.
                                tempEntity.EntityCollection.Remove(currentEntityObject);
                                // Prepare event arg for delete event.
                                EntityEventArgs deleteEntityEventArgsObject = new EntityEventArgs();
                                // The DeleteCompleted args name the parent as EntityOnEvent and
                                // carry no ParentId, one event per removed child. Parameter is
                                // copied from the undo entry.
                                deleteEntityEventArgsObject.EventName = "DeleteCompleted";
                                deleteEntityEventArgsObject.EventCode = (int)FrameworkEventCode.DELETE_COMPLETED;
                                // EntityOnEvent and EntityType are filled only when the parent
                                // lookup left tempEntity non-null.
                                if (tempEntity != null)
                                {
                                    deleteEntityEventArgsObject.EntityOnEvent = tempEntity;
                                    deleteEntityEventArgsObject.EntityType = tempEntity.EntityType;
                                }
                                deleteEntityEventArgsObject.MultipleSelection = false;
                                deleteEntityEventArgsObject.Parent = null;
                                deleteEntityEventArgsObject.ParentId = null;
                                deleteEntityEventArgsObject.SourceViewName = ActiveView;
                                deleteEntityEventArgsObject.SourceWindowName = EditorWindowName;
                                deleteEntityEventArgsObject.SourceWindowType = enmWindowType.VIEW;
                                deleteEntityEventArgsObject.Parameter = entityEventArgsObject.Parameter;
                                // The event context is set to these args before they are raised.
                                MemoryManager.SetEventContext(deleteEntityEventArgsObject);
                                ToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, deleteEntityEventArgsObject);
                            }

                            // Pushed after the loop, so the redo entry holds the resolved entities
                            // and not the empty collection created above.
                            MemoryManager.PushToRedoStack(entityEventArgsObject);
                        }
                        break;
                    // Undoing a delete puts the deleted entities back under the editor entity and
                    // raises a single AddChildCompleted carrying all of them. The entry is pushed
                    // to the redo stack first, so it stays there even when the parent lookup below
                    // returns null.
                    case "Delete":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }

                            //Move the entities back to redo stack for redo operation.
                            MemoryManager.PushToRedoStack(entityEventArgsObject);

                            // Each time we undo we lose children of current state.
                            // Fetch zero level parent entity, whose children are deleted by previous cut operation.
                            string parentID = GetEntityPropertyID(EditorEntity);

                            EntityCollection currentEntityCollection = entityEventArgsObject.EntitiesOnEvent;

                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(parentID, ref tempEntity);

                            if (tempEntity == null) { break; }
                            EntityCollection tempEntityCollection = new EntityCollection();

                            // Each entity is re-attached through ProjectManager.AddToParent and
                            // collected, so the one event reports every restored entity in order.
                            for (int entityIndex = 0; entityIndex < currentEntityCollection.Count; entityIndex++)
                            {
                                var recoverableEntity = currentEntityCollection[entityIndex];

                                // Recover the entity and add it to parent.
                                ProjectManager.AddToParent(recoverableEntity, tempEntity);
                                tempEntityCollection.Add(currentEntityCollection[entityIndex]);

                            }
                            var addChildEventArg = new EntityEventArgs();
                            addChildEventArg.EventName = "AddChildCompleted";
                            addChildEventArg.EventCode = (int)FrameworkEventCode.ADDCHILD_COMPLETED;
                            addChildEventArg.EntitiesOnEvent = tempEntityCollection;
                            addChildEventArg.MultipleSelection = true;
                            addChildEventArg.Parent = tempEntity;
                            addChildEventArg.ParentId = parentID;
                            addChildEventArg.SourceViewName = ActiveView;
                            addChildEventArg.SourceWindowName = EditorWindowName;
                            addChildEventArg.SourceWindowType = enmWindowType.VIEW;
                            // Parameter is carried over from the undone entry to the
                            // AddChildCompleted event.
                            addChildEventArg.Parameter = entityEventArgsObject.Parameter;
                            MemoryManager.SetEventContext(addChildEventArg);
                            ToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, addChildEventArg);
                        }

                        break;
                    // Undoing a cut works like undoing a delete: the entry goes to the redo stack,
                    // the cut entities are re-attached under the editor entity, and one
                    // AddChildCompleted is raised. A null parent skips the restore, but the
                    // clipboard is cleared in both cases, so the cut content can no longer be
                    // pasted after this undo.
                    case "Cut":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }

                            //Move the entities back to redo stack for redo operation.
                            MemoryManager.PushToRedoStack(entityEventArgsObject);

                            // Each time we undo we lose children of current state.
                            // Fetch zero level parent entity, whose children are deleted by previous cut operation.
                            string parentID = GetEntityPropertyID(EditorEntity);

                            EntityCollection currentEntityCollection = entityEventArgsObject.EntitiesOnEvent;

                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(parentID, ref tempEntity);

                            if (tempEntity != null)
                            {
                                EntityCollection tempEntityCollection = new EntityCollection();

                                for (int entityIndex = 0; entityIndex < currentEntityCollection.Count; entityIndex++)
                                {
                                    // Recover the entity and add it to parent.
                                    ProjectManager.AddToParent(currentEntityCollection[entityIndex], tempEntity);
                                    tempEntityCollection.Add(currentEntityCollection[entityIndex]);
                                }
                                var addChildEventArg = new EntityEventArgs();
                                addChildEventArg.EventName = "AddChildCompleted";
                                addChildEventArg.EventCode = (int)FrameworkEventCode.ADDCHILD_COMPLETED;
                                addChildEventArg.EntitiesOnEvent = tempEntityCollection;
                                addChildEventArg.MultipleSelection = true;
                                addChildEventArg.Parent = tempEntity;
                                addChildEventArg.ParentId = parentID;
                                addChildEventArg.SourceViewName = ActiveView;
                                addChildEventArg.SourceWindowName = EditorWindowName;
                                addChildEventArg.SourceWindowType = enmWindowType.VIEW;
                                addChildEventArg.Parameter = entityEventArgsObject.Parameter;
                                MemoryManager.SetEventContext(addChildEventArg);
                                ToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, addChildEventArg);
                            }
                            MemoryManager.ClearClipBoard();
                        }
                        break;
                    // Undoing a paste puts the first pasted entity on the clipboard as a CUT,
                    // pushes the entry to the redo stack, then removes each pasted entity from the
                    // parent named by ParentId and raises DeleteCompleted for each one. The three
                    // paste names share this path.
                    case "Paste":
                    case "PasteSpecial":
                    case "Paste Real":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            ClipBoardData undoData = new ClipBoardData();
                            Entity tempEntity = entityEventArgsObject.EntitiesOnEvent[0];
                            int entityTypeCode = entityEventArgsObject.EntitiesOnEvent[0].EntityTypeCode;
                            // The clipboard needs the parent type code, which RuleManager gives
                            // for the first entity's type code; only that first entity is placed
                            // on the clipboard.
                            string parentTypeCode = RuleManager.GetPropertyValue(entityTypeCode, "ParentTypeCode");
                            undoData.SetData(tempEntity, parentTypeCode, "Tool", enmOperation.CUT, false);
                            MemoryManager.SetClipBoardData(undoData);
                            MemoryManager.PushToRedoStack(entityEventArgsObject);


                            // Fetch zero level parent entity, whose children are deleted by previous paste operation.
                            string parentID = entityEventArgsObject.ParentId;
                            // Fetch children of zero level parent.
                            EntityCollection entityGuidList = entityEventArgsObject.EntitiesOnEvent;

                            Entity currentEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(parentID, ref currentEntity);

                            // entityGuidList is the same EntitiesOnEvent tested at the top of the
                            // case.
                            if (entityGuidList == null) { break; }

                            for (int entityIndex = 0; entityIndex < entityGuidList.Count; entityIndex++)
                            {
                                Entity currentEntityObject = null;
                                // Each pasted entity is found again through its Id property, so
                                // the removal acts on the live object held by the parent's
                                // collection.
                                string pasteId = entityGuidList[entityIndex].GetPropertyValue("Id");
                                // Map planning entity with application Entity[consistent with other stuffs].
                                ProjectManager.GetEntityByGUID(pasteId, ref currentEntityObject);
                                // Remove Entity of current state, for which we did not push any data to stack, since redo will not be performed on this operation.
                                currentEntity.EntityCollection.Remove(currentEntityObject);
                                // Prepare event arg for delete event.
                                EntityEventArgs deleteEntityEventArgsObject = new EntityEventArgs();
                                deleteEntityEventArgsObject.EventName = "DeleteCompleted";
                                deleteEntityEventArgsObject.EventCode = (int)FrameworkEventCode.DELETE_COMPLETED;
                                if (currentEntity != null)
                                {
                                    deleteEntityEventArgsObject.EntityOnEvent = currentEntity;
                                    deleteEntityEventArgsObject.EntityType = currentEntity.EntityType;
                                }
                                deleteEntityEventArgsObject.MultipleSelection = false;
                                deleteEntityEventArgsObject.Parent = null;
                                deleteEntityEventArgsObject.ParentId = null;
                                deleteEntityEventArgsObject.SourceViewName = ActiveView;
                                deleteEntityEventArgsObject.SourceWindowName = EditorWindowName;
                                deleteEntityEventArgsObject.SourceWindowType = enmWindowType.VIEW;
                                // As in the AddChild case, Parameter is copied from the undo entry
                                // onto each DeleteCompleted event.
                                deleteEntityEventArgsObject.Parameter = entityEventArgsObject.Parameter;
                                MemoryManager.SetEventContext(deleteEntityEventArgsObject);
                                ToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, deleteEntityEventArgsObject);
                            }
                        }

                        break;
                }
                isUndoRedoInProgress = false;
            }
        }

        /// <summary>
        /// Mirrors Undo. It pops the newest redo entry for the active view and editor window and
        /// does nothing if there is none. Property entries push the present value to the undo stack
        /// before reapplying the redone value. Structural entries go back to the undo stack and
        /// repeat the add, delete or cut.
        /// </summary>
        internal void Redo()
        {
            EntityEventArgs entityEventArgsObject = new EntityEventArgs();
            // Only the popped value is used; a null result skips the whole method.
            entityEventArgsObject = MemoryManager.PopRedoFromStack(ActiveView, EditorWindowName);
            if (entityEventArgsObject != null)
            {
                entityEventArgsObject.SourceViewName = ActiveView;
                entityEventArgsObject.SourceWindowName = EditorWindowName;
                isUndoRedoInProgress = true;
                switch (entityEventArgsObject.EventName)
                {
                    case "ResizeShape":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose coordinates and size of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            // Redo entries come from the Undo resize case, so the Tag has the same
                            // flag:coordinates:size layout.
                            string[] resizeDetails = ((string)entityEventArgsObject.Tag).Split(new char[] { ':' });
                            // Backup of current state, before undo.
                            string resizeNeedForChildrenInsideContainerValue = resizeDetails[0];
                            string currentXYValue = resizeDetails[1];
                            string currentSizeValue = resizeDetails[2];
                            // Push current state to undo stack.
                            bool requireChildChangeAlso = resizeNeedForChildrenInsideContainerValue == bool.TrueString;
                            // EventName is "ResizeShape" here. The same flag is passed so the undo
                            // snapshot includes coordinates whenever they are reapplied.
                            PushDataToUndoRedoStack(tempEntity, entityEventArgsObject.EventName, UndoRedoMode.Undo, requireChildChangeAlso.ToString());

                            // Do Undo operation.
                            if (requireChildChangeAlso)
                            {
                                tempEntity.SetPropertyValue("Coordinates", currentXYValue);
                            }
                            tempEntity.SetPropertyValue("Size", currentSizeValue);
                        }
                        break;
                    case "RotateShape":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose coordinates and size of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            string angle = (string)entityEventArgsObject.Tag;
                            // Passing the entry's EventName records the same property that is
                            // about to be overwritten.
                            PushDataToUndoRedoStack(tempEntity, entityEventArgsObject.EventName, UndoRedoMode.Undo);
                            tempEntity.SetPropertyValue("RotatedAngle", angle);
                        }
                        break;
                    case "MoveShape":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose coordinates and size of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);

                            string coordinate = (string)entityEventArgsObject.Tag;
                            // The present coordinates are snapshotted for undo before the redone
                            // coordinates replace them.
                            PushDataToUndoRedoStack(tempEntity, entityEventArgsObject.EventName, UndoRedoMode.Undo);
                            tempEntity.SetPropertyValue("Coordinates", coordinate);
                        }
                        break;
                    case "TextColorChanged":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose coordinates and size of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            string textColor = (string)entityEventArgsObject.Tag;
                            // Text colour is recorded to the undo stack, then reapplied from the
                            // Tag.
                            PushDataToUndoRedoStack(tempEntity, entityEventArgsObject.EventName, UndoRedoMode.Undo);
                            tempEntity.SetPropertyValue("BodyTextColor", textColor);
                        }
                        break;
                    case "BGColorChanged":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose coordinates and size of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            string bgColor = (string)entityEventArgsObject.Tag;
                            // Background colour is recorded to the undo stack, then reapplied from
                            // the Tag.
                            PushDataToUndoRedoStack(tempEntity, entityEventArgsObject.EventName, UndoRedoMode.Undo);
                            tempEntity.SetPropertyValue("BodyColor", bgColor);
                        }
                        break;
                    case "TextChanged":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose Text value of current state, hence fetching them again.
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(GetEntityPropertyID(entityEventArgsObject.EntitiesOnEvent[0]), ref tempEntity);
                            string text  = (string)entityEventArgsObject.Tag;
                            // The current text goes to the undo stack before the redone text is
                            // written.
                            PushDataToUndoRedoStack(tempEntity, entityEventArgsObject.EventName, UndoRedoMode.Undo);
                            tempEntity.SetPropertyValue("Text", text);
                        }
                        break;
                    case "ScaleChanged":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }
                            // Each time we undo we lose coordinates and size of current state, hence fetching them again.
                            string scaleValue = (string)entityEventArgsObject.Tag;
                            // As in Undo, scale is read from and written to the editor entity.
                            PushDataToUndoRedoStack(EditorEntity, entityEventArgsObject.EventName, UndoRedoMode.Undo);
                            EditorEntity.SetPropertyValue("ScaleFactor", scaleValue);
                        }
                        break;
                    // Redoing a paste or an add pushes the entry back to the undo stack, then
                    // re-attaches each entity under the parent named by ParentId, raising one
                    // AddChildCompleted per entity. Entries from Undo's AddChild case carry
                    // resolved entities in EntitiesOnEvent, which this loop relies on.
                    case "PasteSpecial":
                    case "Paste":
                    case "AddChild":
                    case "Paste Real":
                        {
                            // This case has no early null check, so the entry is pushed to the
                            // undo stack even when EntitiesOnEvent is null and nothing is
                            // re-added.
                            MemoryManager.PushToUndoStack(entityEventArgsObject, false);

                            // Fetch zero level parent entity, whose children are deleted by previous paste operation.
                            string parentID = entityEventArgsObject.ParentId;
                            // Fetch children of zero level parent.
                            EntityCollection entityGuidList = entityEventArgsObject.EntitiesOnEvent;

                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(parentID, ref tempEntity);

                            if (entityGuidList == null) { break; }
                            for (int entityIndex = 0; entityIndex < entityGuidList.Count; entityIndex++)
                            {
                                // When the parent lookup fails, the loop adds nothing and raises
                                // no events.
                                if (tempEntity != null)
                                {
                                    // Recover the entity and add it to parent.
                                    ProjectManager.AddToParent(entityGuidList[entityIndex], tempEntity);

                                    EntityEventArgs addChildEventArgsObject = new EntityEventArgs();
                                    addChildEventArgsObject.EventName = "AddChildCompleted";
                                    addChildEventArgsObject.EventCode = (int)FrameworkEventCode.ADDCHILD_COMPLETED;
                                    addChildEventArgsObject.EntityOnEvent = entityGuidList[entityIndex];
                                    addChildEventArgsObject.EntityType = entityGuidList[entityIndex].EntityType;
                                    addChildEventArgsObject.MultipleSelection = true;
                                    addChildEventArgsObject.Parent = tempEntity;
                                    addChildEventArgsObject.ParentId = parentID;
                                    addChildEventArgsObject.SourceViewName = ActiveView;
                                    addChildEventArgsObject.SourceWindowName = EditorWindowName;
                                    // These events are marked as coming from the toolbox window
                                    // type, unlike the view-typed delete and cut events.
                                    addChildEventArgsObject.SourceWindowType = enmWindowType.TOOLBOX;
                                    MemoryManager.SetEventContext(addChildEventArgsObject);
                                    ToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, addChildEventArgsObject);
                                }
                            }
                        }
                        break;
                    // Redoing a delete pushes the entry back to the undo stack, then removes each
                    // entity, found again by its Id property, from the editor entity, raising
                    // DeleteCompleted for each one.
                    case "Delete":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }

                            //Move the entities back to undo stack for redo operation.
                            MemoryManager.PushToUndoStack(entityEventArgsObject, false);

                            // Fetch zero level parent entity, whose children are deleted by previous cut operation.
                            string parentTypeCodeId = GetEntityPropertyID(EditorEntity);

                            EntityCollection currentEntityCollection = entityEventArgsObject.EntitiesOnEvent;

                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(parentTypeCodeId, ref tempEntity);

                            // currentEntityCollection is the EntitiesOnEvent already tested at the
                            // top of the case.
                            if (currentEntityCollection == null) { break; }
                            for (int entityIndex = 0; entityIndex < currentEntityCollection.Count; entityIndex++)
                            {
                                string coordinateID = currentEntityCollection[entityIndex].GetPropertyValue("Id");
                                Entity currentEntityObject = null;

                                // Map planning entity with application Entity[consistent with other stuffs].
                                ProjectManager.GetEntityByGUID(coordinateID, ref currentEntityObject);
                                // Remove Entity of current state, for which we did not push any data to stack, since redo will not be performed on this operation.
                                tempEntity.EntityCollection.Remove(currentEntityObject);
                                // Prepare event arg for delete event.
                                EntityEventArgs deleteEntityEventArgsObject = new EntityEventArgs();
                                deleteEntityEventArgsObject.EventName = "DeleteCompleted";
                                deleteEntityEventArgsObject.EventCode = (int)FrameworkEventCode.DELETE_COMPLETED;
                                if (tempEntity != null)
                                {
                                    deleteEntityEventArgsObject.EntityOnEvent = tempEntity;
                                    deleteEntityEventArgsObject.EntityType = tempEntity.EntityType;
                                }
                                deleteEntityEventArgsObject.MultipleSelection = false;
                                deleteEntityEventArgsObject.Parent = null;
                                deleteEntityEventArgsObject.ParentId = null;
                                deleteEntityEventArgsObject.SourceViewName = ActiveView;
                                deleteEntityEventArgsObject.SourceWindowName = EditorWindowName;
                                // Unlike Undo's delete events, these do not copy Parameter from
                                // the entry.
                                deleteEntityEventArgsObject.SourceWindowType = enmWindowType.VIEW;
                                MemoryManager.SetEventContext(deleteEntityEventArgsObject);
                                ToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, deleteEntityEventArgsObject);
                            }
                        }

                        break;
                    // Redoing a cut pushes the entry back to the undo stack, moves the cut
                    // entities out of the editor entity into a placeholder parent, and stores that
                    // parent on the clipboard as a CUT. CutCompleted is raised only if
                    // MemoryManager accepts the clipboard data.
                    case "Cut":
                        {
                            if (entityEventArgsObject.EntitiesOnEvent == null) { break; }

                            //Move the entities back to undo stack for redo operation.
                            MemoryManager.PushToUndoStack(entityEventArgsObject, false);

                            // Fetch zero level parent entity, whose children are deleted by previous cut operation.
                            string parentID = GetEntityPropertyID(EditorEntity);
                            Entity tempEntity = new Entity();
                            // Map planning entity with application Entity[consistent with other stuffs].
                            ProjectManager.GetEntityByGUID(parentID, ref tempEntity);
                            // Create a new Entity to hold physical parent entity[This just acts a place holder, to hold original parent of zero level parent entity].
                            Entity parentEntity = new Entity();
                            // Holds parentId of zero level parent.
                            String parentTypeCode = Constants.EMPTY_STRING;

                            int entityCollectionCount = entityEventArgsObject.EntitiesOnEvent.Count;
                            EntityCollection currentEntityCollection = entityEventArgsObject.EntitiesOnEvent;

                            ClipBoardData undoData = new ClipBoardData();
                            for (int entityIndex = 0; entityIndex < entityCollectionCount; entityIndex++)
                            {
                                // Add back the children to their original zero level parent.
                                parentEntity.EntityCollection.Add(currentEntityCollection[entityIndex]);
                                // Each child is found on the editor entity through GetEntity with
                                // its Id and removed, while the entry's object is kept in the
                                // placeholder.
                                tempEntity.EntityCollection.Remove(tempEntity.GetEntity(currentEntityCollection[entityIndex].GetPropertyValue("Id"), true));
                            }
                            // The parent type code is read from the last entity, so this case
                            // needs at least one entity in EntitiesOnEvent. All entities are
                            // assumed to share that parent type.
                            parentTypeCode = RuleManager.GetPropertyValue(currentEntityCollection[entityCollectionCount - 1].EntityTypeCode, "ParentTypeCode");
                            undoData.SetData(parentEntity, parentTypeCode, ToolInfrastructure.GetToolName(), enmOperation.CUT, true);

                            // To feed undo/redo operation, set clipboard data, which is used when paste operation triggered.

                            if (MemoryManager.SetClipBoardData(undoData))
                            {
                                EntityEventArgs cutEventArgsObject = new EntityEventArgs();
                                cutEventArgsObject.EventName = "CutCompleted";
                                cutEventArgsObject.EventCode = (int)FrameworkEventCode.CUT_COMPLETED;
                                cutEventArgsObject.EntityOnEvent = tempEntity;
                                cutEventArgsObject.MultipleSelection = false;
                                cutEventArgsObject.SourceViewName = ActiveView;
                                cutEventArgsObject.SourceWindowName = EditorWindowName;
                                cutEventArgsObject.SourceWindowType = enmWindowType.VIEW;
                                MemoryManager.SetEventContext(cutEventArgsObject);
                                ToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, cutEventArgsObject);
                            }
                        }
                        break;
                }
                isUndoRedoInProgress = false;
            }
        }

        /// <summary>
        /// Builds the base entry for every property snapshot. ParentId is always the editor
        /// entity's ID, while Parent is the target's own ParentEntity. A null targetEntity would
        /// fail when its ParentEntity is read, which is why PushDataToUndoRedoStack returns early
        /// on null.
        /// </summary>
        private EntityEventArgs CreateUndoRedoEventArgs(Entity targetEntity)
        {
            return new EntityEventArgs()
            {
                SourceViewName = ActiveView,
                SourceWindowName = EditorWindowName,
                SourceWindowType = enmWindowType.TOOLBOX,
                EntityOnEvent = targetEntity,
                Parent = targetEntity.ParentEntity,
                ParentId = GetEntityPropertyID(EditorEntity)
            };
        }

        /// <summary>
        /// Builds an AddChild entry whose EntitiesGuid holds only the added entity's ID. Undo's
        /// AddChild case later looks that ID up and removes the entity from the editor entity named
        /// in ParentId.
        /// </summary>
        private EntityEventArgs CreateUndoRedoEventArgsForAddChildEvent(Entity targetEntity)
        {
            EntityEventArgs entityEventArgsObject = CreateUndoRedoEventArgs(targetEntity);

            entityEventArgsObject.MultipleSelection = false;
            entityEventArgsObject.EventCode = (int)FrameworkEventCode.ADDCHILD;
            entityEventArgsObject.EventName = "AddChild";
            entityEventArgsObject.EntitiesGuid = new ArrayList();
            entityEventArgsObject.EntitiesGuid.Add(targetEntity.EntityID);
            return entityEventArgsObject;
        }
    }

    /// <summary>
    /// Treats two shapes as equal when their framework entities have the same EntityTypeCode.
    /// Equals and GetHashCode both read only that code, which keeps them consistent for Distinct.
    /// Both shapes must be non-null with a FrameworkEntity set.
    /// </summary>
    internal class ShapeEntityComparer : IEqualityComparer<ShapeEntity>
    {
        public bool Equals(ShapeEntity x, ShapeEntity y)
        {
            // Example: two image shapes whose framework entities share a type code compare equal
            // even though they are different objects.
            return x.FrameworkEntity.EntityTypeCode.Equals(y.FrameworkEntity.EntityTypeCode);
        }

        public int GetHashCode(ShapeEntity shapeEntityObject)
        {
            // Equal type codes give equal hashes, so Distinct puts same-type shapes in one bucket.
            return shapeEntityObject.FrameworkEntity.EntityTypeCode.GetHashCode();
        }
    }
}

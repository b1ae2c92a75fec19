using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PlanningEditor.DrawLib;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Globals.Serializers;
using ToolFramework;

namespace PlanningEditor.FrameworkAdapter
{
    /// <summary>
    /// Shapes built from framework entities (partitions, image shapes, connections), the context
    /// menus of the editor and its shapes, and the framework's copy, paste and delete events.
    /// </summary>
    public partial class FrameworkEventManger
    {
        #region Shapes from entities

        /// <summary>
        /// The shape args the entity's type registered on the canvas for this kind, or null when
        /// the type registered none.
        /// </summary>
        private T GetRegisteredShapeArgs<T>(Entity graphicalEntity, ShapeKind shapeKind) where T : ShapeArgs
        {
            ShapeType shapeType;
            ShapeArgs shapeArgs;
            if (Canvas.ShapeTypesSupported.TryGetValue(graphicalEntity.EntityTypeCode.ToString(), out shapeType) &&
                shapeType.SupportedShapes.TryGetValue(shapeKind, out shapeArgs))
            {
                return shapeArgs as T;
            }
            return null;
        }

        /// <summary>
        /// A caption of its own for one shape: the registered caption's look with the entity's
        /// name, and for a primary image the entity's own picture as its icon.
        /// </summary>
        private Caption CreateCaption(Caption registered, Entity graphicalEntity, bool isPrimaryImage)
        {
            Caption caption = new Caption();
            if (registered != null)
            {
                caption.Visible = registered.Visible;
                caption.ImageIconSource = registered.ImageIconSource;
                caption.ImageIconVisiblity = registered.ImageIconVisiblity;
                caption.AllowBorder = registered.AllowBorder;
                caption.TrimDisplayText = registered.TrimDisplayText;
                caption.Position = registered.Position;
            }
            caption.Text = graphicalEntity.GetPropertyValue(Constants.NAME);
            string entityImage = graphicalEntity.GetPropertyValue(EntityPropertyKeyConstants.EntityImage);
            if (isPrimaryImage && !string.IsNullOrWhiteSpace(entityImage))
            {
                caption.ImageIconSource = new Uri(entityImage, UriKind.RelativeOrAbsolute);
            }
            return caption;
        }

        /// <summary>
        /// Copies what the type registered (drawing, caption, info, tooltip, permissions) and the
        /// entity's place, size and turn into the args of a new rectangle-like shape.
        /// </summary>
        private void FillRectShapeArgs(RectShapeArgs shapeArgs, RectShapeArgs registered, string strCoordinates, string strSize, Entity graphicalEntity, bool isPrimaryImage)
        {
            if (registered != null)
            {
                shapeArgs.DrawingArgs = registered.DrawingArgs;
                shapeArgs.AdditionalInfo = new Info { Text = registered.AdditionalInfo.Text, Visible = registered.AdditionalInfo.Visible, Position = registered.AdditionalInfo.Position };
                shapeArgs.ToolTip = registered.ToolTip;
                shapeArgs.AllowConnection = registered.AllowConnection;
                shapeArgs.AllowCloseFromUI = registered.AllowCloseFromUI;
                shapeArgs.AllowMove = registered.AllowMove;
                shapeArgs.AllowResize = registered.AllowResize;
                shapeArgs.AllowRotate = registered.AllowRotate;
                shapeArgs.AllowScale = registered.AllowScale;
                shapeArgs.SupportsSubLevel = registered.SupportsSubLevel;
            }
            shapeArgs.Caption = CreateCaption(registered != null ? registered.Caption : null, graphicalEntity, isPrimaryImage);
            // An entity with no place yet (a new one dropped from the tree gets its place right
            // after it is added) starts at the canvas origin.
            Point location = string.IsNullOrWhiteSpace(strCoordinates) ? new Point() : Helper.PointParse(strCoordinates, frameworkCulture);
            shapeArgs.Left = location.X;
            shapeArgs.Top = location.Y;
            if (!string.IsNullOrWhiteSpace(strSize))
            {
                Size size = Helper.CultureInvariantSizeParse(strSize, frameworkCulture);
                shapeArgs.Width = size.Width;
                shapeArgs.Height = size.Height;
            }
            double angle;
            if (double.TryParse(graphicalEntity.GetPropertyValue(Constants.ROTATED_ANGLE), NumberStyles.Float, CultureInfo.InvariantCulture, out angle))
            {
                shapeArgs.Angle = angle;
            }
            string groupId = graphicalEntity.GetPropertyValue("GroupId");
            if (!string.IsNullOrEmpty(groupId))
            {
                shapeArgs.GroupId = groupId;
                shapeArgs.IsGrouped = true;
            }
            shapeArgs.LockMode = GetLockModeFromString(graphicalEntity.GetPropertyValue("Lock"));
        }

        private void CreateRectanglePartition(string strGUID, string strCoordinates, string strSize, Entity graphicalEntity, bool isPrimaryImage)
        {
            RectShapeArgs rectShapeArgs = new RectShapeArgs(strGUID);
            FillRectShapeArgs(rectShapeArgs, GetRegisteredShapeArgs<RectShapeArgs>(graphicalEntity, ShapeKind.Rectangle), strCoordinates, strSize, graphicalEntity, isPrimaryImage);
            ShapeFactory.Instance.AddShape(rectShapeArgs);
        }

        private void CreateEllipsePartition(string strGUID, string strCoordinates, string strSize, Entity graphicalEntity, bool isPrimaryImage)
        {
            EllipseShapeArgs ellipseShapeArgs = new EllipseShapeArgs(strGUID);
            FillRectShapeArgs(ellipseShapeArgs, GetRegisteredShapeArgs<EllipseShapeArgs>(graphicalEntity, ShapeKind.Ellipse), strCoordinates, strSize, graphicalEntity, isPrimaryImage);
            ShapeFactory.Instance.AddShape(ellipseShapeArgs);
        }

        /// <summary>
        /// The text comes from "Text" and its font, colours and box from the serialized
        /// "TextParams"; without them the registered text args are used.
        /// </summary>
        private void CreateTextPartition(string strGUID, string strCoordinates, string strSize, Entity graphicalEntity, bool isPrimaryImage)
        {
            TextShapeArgs registered = GetRegisteredShapeArgs<TextShapeArgs>(graphicalEntity, ShapeKind.Text);
            TextShapeArgs textShapeArgs = new TextShapeArgs(strGUID);
            FillRectShapeArgs(textShapeArgs, registered, strCoordinates, strSize, graphicalEntity, isPrimaryImage);
            textShapeArgs.Caption.Visible = false;
            textShapeArgs.AdditionalInfo.Visible = false;
            textShapeArgs.Text = graphicalEntity.GetPropertyValue(Constants.TEXT);
            byte[] textParamBytes = graphicalEntity.GetPropertyValueAsObject<byte[]>(Constants.TEXTPARAMS);
            if (textParamBytes != null)
            {
                TextDrawingParams textParams = TextDrawingParamsSerializer.Deserialize(textParamBytes);
                textShapeArgs.FontFamilyName = textParams.FontFamily;
                textShapeArgs.FontSize = textParams.FontSize;
                textShapeArgs.FontStyle = textParams.FontStyle;
                textShapeArgs.FontWeight = textParams.FontWeight;
                textShapeArgs.FontStrech = textParams.FontStrech;
                textShapeArgs.FlowDirection = textParams.FlowDirection;
                textShapeArgs.CultureInfo = textParams.CultureInfo;
                textShapeArgs.AllowBorder = textParams.AllowBorder;
                textShapeArgs.Angle = textParams.RotatedAngle;
                textShapeArgs.Width = textParams.MaxWidth;
                textShapeArgs.Height = textParams.MaxHeight;
            }
            else if (registered != null)
            {
                textShapeArgs.FontFamilyName = registered.FontFamilyName;
                textShapeArgs.FontSize = registered.FontSize;
                textShapeArgs.FontStyle = registered.FontStyle;
                textShapeArgs.FontWeight = registered.FontWeight;
                textShapeArgs.FontStrech = registered.FontStrech;
                textShapeArgs.CultureInfo = registered.CultureInfo;
                textShapeArgs.AllowBorder = registered.AllowBorder;
            }
            ShapeFactory.Instance.AddShape(textShapeArgs);
        }

        /// <summary>
        /// A free-hand partition: its corners are the stored list of points.
        /// </summary>
        private void CreatePolygonPartition(string strGUID, string strCoordinates, string strSize, Entity graphicalEntity, bool isPrimaryImage)
        {
            PolygonShapeArgs registered = GetRegisteredShapeArgs<PolygonShapeArgs>(graphicalEntity, ShapeKind.Polygon);
            PolygonShapeArgs polygonShapeArgs = new PolygonShapeArgs(strGUID);
            if (registered != null)
            {
                polygonShapeArgs.DrawingArgs = registered.DrawingArgs;
                polygonShapeArgs.AdditionalInfo = new Info { Text = registered.AdditionalInfo.Text, Visible = registered.AdditionalInfo.Visible, Position = registered.AdditionalInfo.Position };
                polygonShapeArgs.ToolTip = registered.ToolTip;
                polygonShapeArgs.AllowMove = registered.AllowMove;
            }
            polygonShapeArgs.Caption = CreateCaption(registered != null ? registered.Caption : null, graphicalEntity, isPrimaryImage);
            polygonShapeArgs.Points = Helper.GetPointsFromString(strCoordinates);
            polygonShapeArgs.PolygonComplete = true;
            polygonShapeArgs.LockMode = GetLockModeFromString(graphicalEntity.GetPropertyValue("Lock"));
            ShapeFactory.Instance.AddShape(polygonShapeArgs);
        }

        /// <summary>
        /// An image shape showing the entity's "EntityImage", found as given or under the program's
        /// folder; it is then known to the editor and followed for property changes.
        /// </summary>
        private void CreateCanvasImageShapeObject(string strCoordinates, string strSize, Entity graphicalEntity)
        {
            string strGUID = graphicalEntity.GetPropertyValue(Constants.Id);
            if (string.IsNullOrEmpty(strGUID))
            {
                throw new Exception("Invalid GUID");
            }
            ImageShapeArgs registered = GetRegisteredShapeArgs<ImageShapeArgs>(graphicalEntity, ShapeKind.Image);
            ImageShapeArgs imageShapeArgs = new ImageShapeArgs(strGUID);
            FillRectShapeArgs(imageShapeArgs, registered, strCoordinates, strSize, graphicalEntity, false);
            string imagePath = graphicalEntity.GetPropertyValue(EntityPropertyKeyConstants.EntityImage);
            if (!string.IsNullOrWhiteSpace(imagePath))
            {
                if (!File.Exists(imagePath))
                {
                    imagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, imagePath);
                }
                imageShapeArgs.ImageShapeSource = new Uri(imagePath, UriKind.RelativeOrAbsolute);
            }
            else if (registered != null)
            {
                imageShapeArgs.ImageShapeSource = registered.ImageShapeSource;
            }
            if (registered != null)
            {
                imageShapeArgs.BackBrushDrawingVisible = registered.BackBrushDrawingVisible;
            }
            ShapeFactory.Instance.AddShape(imageShapeArgs);

            ImageShapeEntity imageShapeEntity = new ImageShapeEntity(strGUID) { FrameworkEntity = graphicalEntity };
            ShapeEntityCollection.Add(imageShapeEntity);
            SubscribePropertyValueChanged(imageShapeEntity.FrameworkEntity);
        }

        /// <summary>
        /// A connection along the stored route points between the shapes named in "Source" and
        /// "Destination" ("shapeId.corner"), drawn in the style stored in "Size".
        /// </summary>
        private void CreateCanvasConnectionObject(string strCoordinates, string strSize, Entity graphicalEntity)
        {
            string strGUID = graphicalEntity.GetPropertyValue(Constants.Id);
            if (string.IsNullOrEmpty(strGUID))
            {
                throw new Exception("Invalid GUID");
            }
            ConnectionShapeArgs registered = GetRegisteredShapeArgs<ConnectionShapeArgs>(graphicalEntity, ShapeKind.Connection);
            ConnectionShapeArgs connectionShapeArgs = new ConnectionShapeArgs(strGUID);
            if (registered != null)
            {
                connectionShapeArgs.DrawingArgs = registered.DrawingArgs;
                connectionShapeArgs.ToolTip = registered.ToolTip;
                connectionShapeArgs.ArrowStyle = registered.ArrowStyle;
                connectionShapeArgs.ArrowAlignment = registered.ArrowAlignment;
                connectionShapeArgs.LineStyle = registered.LineStyle;
                connectionShapeArgs.AdditionalInfo = new Info { Text = registered.AdditionalInfo.Text, Visible = registered.AdditionalInfo.Visible, Position = registered.AdditionalInfo.Position };
            }
            connectionShapeArgs.Caption = CreateCaption(registered != null ? registered.Caption : null, graphicalEntity, false);
            IList<Point> routePoints;
            IList<byte> pointKinds;
            Helper.FormConnectionPointsFromString(strCoordinates, out routePoints, out pointKinds, frameworkCulture);
            connectionShapeArgs.Points = routePoints;

            string[] source = (graphicalEntity.GetPropertyValue("Source") ?? string.Empty).Split(GraphicalProperties.CharDot);
            string[] destination = (graphicalEntity.GetPropertyValue("Destination") ?? string.Empty).Split(GraphicalProperties.CharDot);
            ConnectionCorner corner;
            connectionShapeArgs.Source = source[0];
            if (source.Length == 2 && Enum.TryParse(source[1], out corner))
            {
                connectionShapeArgs.SourceCorner = corner;
            }
            connectionShapeArgs.Destination = destination[0];
            if (destination.Length == 2 && Enum.TryParse(destination[1], out corner))
            {
                connectionShapeArgs.DestinationCorner = corner;
            }
            ShapeFactory.Instance.AddShape(connectionShapeArgs);
            if (!string.IsNullOrWhiteSpace(strSize))
            {
                ShapeFactory.Instance.SetConnectionObject(strGUID, Constants.SIZE, strSize);
            }

            ConnectionEntity connectionEntity = new ConnectionEntity(strGUID) { FrameworkEntity = graphicalEntity };
            ShapeEntityCollection.Add(connectionEntity);
            SubscribePropertyValueChanged(connectionEntity.FrameworkEntity);
        }

        /// <summary>
        /// A shape's lock as stored in the "Lock" property: "LockAll", or the single locks joined
        /// by '|' (e.g. "LockMove|LockRotate"), or empty when unlocked.
        /// </summary>
        private static string GetLockModeString(LockMode lockMode)
        {
            if ((lockMode & LockMode.LockAll) == LockMode.LockAll)
            {
                return "LockAll";
            }
            List<string> locks = new List<string>();
            if ((lockMode & LockMode.Move) == LockMode.Move) locks.Add("LockMove");
            if ((lockMode & LockMode.Resize) == LockMode.Resize) locks.Add("LockResize");
            if ((lockMode & LockMode.Rotate) == LockMode.Rotate) locks.Add("LockRotate");
            return string.Join("|", locks);
        }

        /// <summary>
        /// The connections on this plan that start or end at the shape.
        /// </summary>
        private IEnumerable<ConnectionEntity> GetMatchingConnectionsForShapeEntity(string shapeEntityId)
        {
            string endPrefix = shapeEntityId + GraphicalProperties.CharDot;
            return ShapeEntityCollection.OfType<ConnectionEntity>().Where(connection =>
                (connection.FrameworkEntity.GetPropertyValue("Source") ?? string.Empty).StartsWith(endPrefix) ||
                (connection.FrameworkEntity.GetPropertyValue("Destination") ?? string.Empty).StartsWith(endPrefix)).ToList();
        }

        #endregion

        #region Context menus

        /// <summary>
        /// The menu of the plan itself (nothing selected), with its add-child items.
        /// </summary>
        private void GetEditorContextMenuDetails()
        {
            SetContextMenuItems(RuleManager.GetContextMenu(EditorEntity, EditorWindowName, ActiveView, enmWindowType.CustomWindow, true, true, false));
        }

        private void GetPartitionContextMenuDetails(PartitionEntity partitionEntity)
        {
            SetContextMenuItems(RuleManager.GetContextMenu(partitionEntity.FrameworkEntity, EditorWindowName, ActiveView, enmWindowType.CustomWindow, true, true, false));
        }

        private void GetImageShapeContextMenuDetails(ImageShapeEntity imageShapeEntity)
        {
            SetContextMenuItems(RuleManager.GetContextMenu(imageShapeEntity.FrameworkEntity, EditorWindowName, ActiveView, enmWindowType.CustomWindow, true, false, false));
        }

        private void GetConnectionShapeContextMenuDetails(ConnectionEntity connectionEntity)
        {
            SetContextMenuItems(RuleManager.GetContextMenu(connectionEntity.FrameworkEntity, EditorWindowName, ActiveView, enmWindowType.CustomWindow, true, false, false));
        }

        /// <summary>
        /// Shapes of different types selected together: only the menu items every entity has
        /// (edit items, no events and no add child), taken from the first one.
        /// </summary>
        private void GetBasicContextMenuDetails()
        {
            Entity firstEntity = selectedEntitiesMain != null && selectedEntitiesMain.Any() ? selectedEntitiesMain.First().FrameworkEntity : EditorEntity;
            SetContextMenuItems(RuleManager.GetContextMenu(firstEntity, EditorWindowName, ActiveView, enmWindowType.CustomWindow, false, false, false));
        }

        /// <summary>
        /// Keeps the framework's menu list (for the context) and its WPF items; each item carries
        /// its MenuDetails and runs through the main frame's menu handler. Paste on selected
        /// shapes pastes into their parent, the plan (PasteOfParentHandler).
        /// </summary>
        private void SetContextMenuItems(ArrayList menuList)
        {
            tempList = menuList ?? new ArrayList();
            List<MenuItem> menuItems = new List<MenuItem>();
            foreach (object menu in tempList)
            {
                if (menu is MenuDetails)
                {
                    MenuDetails menuDetails = (MenuDetails)menu;
                    MenuItem menuItem = new MenuItem { Header = menuDetails.MenuName, Tag = menuDetails };
                    menuItem.Click += (sender, e) =>
                    {
                        if (menuDetails.MenuCode == Constants.MENU_CODE_PASTE && currentContextEventArgs != null &&
                            currentContextEventArgs.EntitiesOnEvent != null && currentContextEventArgs.EntitiesOnEvent.Count > 0)
                        {
                            PasteOfParentHandler(sender, e);
                        }
                        else
                        {
                            ToolInfrastructure.GetIMainFrame().DefaultMenuHandler(sender, e);
                        }
                    };
                    menuItems.Add(menuItem);
                }
            }
            CurrentContextMenuItemsSource = menuItems;
        }

        /// <summary>
        /// The framework context follows the shapes selected now (or the plan when none is).
        /// </summary>
        internal void UpdateCurrentContext(bool child)
        {
            UpdateCurrentContext(child, selectedEntitiesMain != null ? selectedEntitiesMain.ToList() : null);
        }

        #endregion

        #region Copy, paste and delete

        /// <summary>
        /// Items copied are pasted a step away from where they were, so the copies show.
        /// </summary>
        private void Framework_CopyCompleted(object sender, EntityEventArgs e)
        {
            isOffsetRequired = true;
            OffSet = 0;
        }

        /// <summary>
        /// Draws the entities pasted into this plan (the entity-added event skips pastes). Pasted
        /// where the context menu was opened, the first item goes to that point and the others
        /// keep their distance from it; otherwise each further paste of one copy moves another
        /// step, so the copies do not cover each other.
        /// </summary>
        private void Framework_PasteCompleted(object sender, EntityEventArgs e)
        {
            Point contextPoint = Canvas.ContextPoint;
            try
            {
                if (e.EntitiesOnEvent == null && e.EntityOnEvent != null)
                {
                    e.EntitiesOnEvent = new EntityCollection();
                    e.EntitiesOnEvent.Add(e.EntityOnEvent);
                }
                if (e.EntitiesOnEvent == null)
                {
                    return;
                }
                bool atContextPoint = contextPoint.X != 0 || contextPoint.Y != 0;
                if (isOffsetRequired && !atContextPoint)
                {
                    OffSet += offsetValue;
                }
                isFirstEntity = true;
                // The places are worked out here, so the shapes are built at the stored places.
                Canvas.ContextPoint = new Point();
                for (int index = 0; index < e.EntitiesOnEvent.Count; index++)
                {
                    Entity pastedEntity = e.EntitiesOnEvent[index];
                    if (pastedEntity == null || pastedEntity.ParentEntity != EditorEntity || GetShapeEntity(pastedEntity.GetPropertyValue(Constants.Id)) != null)
                    {
                        continue;
                    }
                    GraphicalEntityCode graphicalEntityCode;
                    if (!Enum.TryParse<GraphicalEntityCode>(RuleManager.GetPropertyValue(pastedEntity.EntityTypeCode, EntityPropertyKeyConstants.Category), out graphicalEntityCode))
                    {
                        continue;
                    }
                    previousCoordinates = pastedEntity.GetPropertyValue(Constants.COORDINATES);
                    if (graphicalEntityCode != GraphicalEntityCode.Connection && !string.IsNullOrWhiteSpace(previousCoordinates))
                    {
                        try
                        {
                            Point location = Helper.PointParse(previousCoordinates, frameworkCulture);
                            if (atContextPoint)
                            {
                                if (isFirstEntity)
                                {
                                    firstEntityCoordinates = previousCoordinates;
                                    isFirstEntity = false;
                                }
                                offsetBetweenEntities = location - Helper.PointParse(firstEntityCoordinates, frameworkCulture);
                                location = contextPoint + offsetBetweenEntities;
                            }
                            else
                            {
                                location.Offset(OffSet, OffSet);
                            }
                            entityChangedFromEditor = true;
                            pastedEntity.SetPropertyValue(Constants.COORDINATES, Helper.FormStringfromPoint(location, frameworkCulture));
                        }
                        catch (FormatException)
                        {
                        }
                        finally
                        {
                            entityChangedFromEditor = false;
                        }
                    }
                    CreateCanvasGraphicalObject(pastedEntity, graphicalEntityCode);
                }
            }
            catch (Exception exception)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "Framework_PasteCompleted", "Err: " + exception.Message, enmExceptionType.Error, exception.StackTrace);
            }
            finally
            {
                Canvas.ContextPoint = contextPoint;
            }
        }

        /// <summary>
        /// Before the framework deletes entities drawn on this plan, the plan's selection is
        /// cleared, so the selection and its context menu keep no shape that is about to go (the
        /// shapes and their connections are removed as each entity-removed event arrives).
        /// </summary>
        private void Framework_DeleteBegin(object sender, EntityEventArgs e)
        {
            if (e.EntitiesOnEvent == null)
            {
                return;
            }
            for (int index = 0; index < e.EntitiesOnEvent.Count; index++)
            {
                Entity entity = e.EntitiesOnEvent[index];
                if (entity != null && GetShapeEntity(entity.GetPropertyValue(Constants.Id)) != null)
                {
                    ShapeFactory.Instance.DeselectAll();
                    return;
                }
            }
        }

        #endregion
    }
}

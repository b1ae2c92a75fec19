/*
 * Builds and maintains the planning editor canvas from a framework editor entity. The constructor
 * takes the rule, project, entity, memory and exception managers from the tool infrastructure,
 * sets the thread culture and subscribes the canvas Drop event. CreateEditorObjects loads the
 * background, ruler and pole-direction settings from entity properties, then draws every child
 * entity, with connections last. The background loader chooses between a byte-blob image, a
 * file-path image and a DXF drawing, and flags the load in backGroundLoadingInProgress. Drops from
 * the toolbox create a new child entity and store the drop point as its coordinates. Every method
 * reads the fields the constructor sets, so it must have run first.
 */
using PlanningEditor.DrawLib;
using PlanningEditor.DrawLib.Globals;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using PlanningEditor.DrawLib.Globals.Serializers;
using ToolFramework;
using Button = System.Windows.Controls.Button;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using DataFormats = System.Windows.Forms.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;
using DragDropKeyStates = System.Windows.DragDropKeyStates;
using DragEventArgs = System.Windows.DragEventArgs;
using Label = System.Windows.Controls.Label;
using Point = System.Windows.Point;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using Vector = System.Windows.Vector;

namespace PlanningEditor.FrameworkAdapter
{
    /// <summary>
    /// Class to handle all the events from framework
    /// </summary>
    public partial class FrameworkEventManger
    {
        #region Private Members

        private const int offsetValue = 10;
        private const string EditorWindowName = "PlanningEditorAdaptor";
        private Entity EditorEntity;
        private IToolInfrastructure ToolInfrastructure;
        private IRuleMgr RuleManager;
        private IExceptionMgr ExceptionMgr;
        private IProjectMgr ProjectManager;
        private IEntityMgr EntityManager;
        private IMemoryMgr MemoryManager;
        private string firstEntityCoordinates = string.Empty;
        private bool isMultipleEntitiesSelected = true;

        /// <summary>
        /// Returns the entity the constructor stored; later loaders read their property strings
        /// from this same object.
        /// </summary>
        internal Entity GetEditorEntity()
        {
            return this.EditorEntity;
        }

        public ResourceManager frameworkRM;
        public CultureInfo frameworkCulture;

        private int dxfFileHeight = 3000;
        private int dxfFileWidth = 3000;

        /// <summary>
        /// Assigned only in the constructor from the sourceView argument and readonly after that.
        /// </summary>
        private readonly String ActiveView;

        private IPlanningEditor PlanningEditor;

        private EditorCanvas Canvas;
        /// <summary>
        /// Maps each shape event mode to the action that handles it; it starts empty when the
        /// instance is built.
        /// </summary>
        private IDictionary<ShapeEventMode, Action<ShapeEventArgs, EventSequence>> CanvasShapeActionHandlers = new Dictionary<ShapeEventMode, Action<ShapeEventArgs, EventSequence>>();
        /// <summary>
        /// Holds the shapes already on the canvas; CreateAddedEditorObjects compares their Id
        /// values with entity IDs to find entities that still need drawing.
        /// </summary>
        internal IList<ShapeEntity> ShapeEntityCollection = new List<ShapeEntity>();

        private int OffSet;
        private Boolean isOffsetRequired;
        private Boolean isFirstEntity;
        private Vector offsetBetweenEntities;
        private string previousCoordinates;
        internal IView viewObject;
        private IEnumerable<ShapeEntity> selectedEntitiesMain;
        /// <summary>
        /// True only while a background image or drawing is being assigned;
        /// LoadCanvasBackgroundDrawing also clears it in its finally block, so an exception cannot
        /// leave it set.
        /// </summary>
        private bool backGroundLoadingInProgress;
        private PlanningEditorSettings planningEditorSettings;
        private IEnumerable<MenuItem> CurrentContextMenuItemsSource;
        private ArrayList tempList;
        private bool isUndoRedoInProgress;
        /// <summary>
        /// Static, so it is shared by every instance, and each constructor call replaces it with a
        /// new empty dictionary.
        /// </summary>
        private static IDictionary<string, string> propertyValueChangedTracker;

        #endregion Private Members

        #region Framework Event Handlers For Editor

        private TFEvent EntityAddedHandler;
        private TFEvent EntityRemovedHandler;
        private TFEvent EditorPropertyValueChangedHandler;
        private TFEvent PropertyValueChangedHandler;
        private TFEvent PasteCompletedHandler;
        private TFEvent CopyCompletedHandler;
        private TFEvent DeleteBeginHandler;

        private Action<ShapeEventArgs, ShapeEventMode, EventSequence> ShapeActionTriggered;
        private EventHandler<SelectionContextChangedEventArgs> SelectionContextChanged;
        private EventHandler<CanvasPropertyChangedEventArgs> CanvasPropertyChanged;

        #endregion Framework Event Handlers For Editor

        #region Framework Event Handler For Toolbar

        public EntityEventArgs currentContextEventArgs;

        #endregion Framework Event Handler For Toolbar

        #region Constructor

        /// <summary>Constructor</summary>
        /// <param name="editorEntity"><see cref="Entity"/> object passed from framework</param>
        /// <param name="toolInfrastructure"><see cref="IToolInfrastructure"/> object instance passed from framework</param>
        /// <param name="planningEditor"><see cref="IPlanningEditor"/> instance</param>
        /// <param name="sourceView"><see cref="string"/> name of opened view</param>
        public FrameworkEventManger(Entity editorEntity, IToolInfrastructure toolInfrastructure,
            IPlanningEditor planningEditor, string sourceView, CultureInfo cultureInfo, ResourceManager resourceManager, PlanningEditorSettings planningEditorSettings)
        {
            // Failures are logged through the exception manager rather than rethrown, so the
            // caller still gets an instance whose later fields may be unset.
            try
            {
                //Set Resource Manager & Culture
                frameworkRM = resourceManager;
                frameworkCulture = cultureInfo;
                Thread.CurrentThread.CurrentCulture = frameworkCulture;
                Thread.CurrentThread.CurrentUICulture = frameworkCulture;

                EditorEntity = editorEntity;
                ToolInfrastructure = toolInfrastructure;
                // The rule, project and entity managers come from the plugin container; the memory
                // and exception managers come straight from the infrastructure.
                RuleManager = toolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
                ProjectManager = toolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
                EntityManager = toolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
                MemoryManager = toolInfrastructure.GetIMemoryMgr();
                ExceptionMgr = toolInfrastructure.GetIExceptionMgr();
                // The canvas comes from the editor passed in, and drops on it from now on are
                // routed to editorCanvas_Drop.
                Canvas = planningEditor.GetActiveEditorCanvas();
                Canvas.Drop += editorCanvas_Drop;
                PlanningEditor = planningEditor;

                ActiveView = sourceView;
                this.planningEditorSettings = planningEditorSettings;

                // Built on every construction, so tracked values do not carry over from an earlier
                // instance.
                propertyValueChangedTracker = new Dictionary<string, string>();

                // These set-up calls run only after every manager, canvas and settings field has
                // been assigned.
                InitializeFrameworkEventHandlers();
                InitializeShapeFactoryEvents();
                Initialize(true);
            }
            catch (Exception exception)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "FrameworkEventManager", "Err: " + exception.Message,
                    enmExceptionType.Error, exception.StackTrace);
            }
        }

        /// <summary>
        /// Only swaps the resource manager and culture and reapplies them to the current thread;
        /// nothing already drawn is rebuilt.
        /// </summary>
        public void Localize(CultureInfo cultureInfo, ResourceManager resourceManager)
        {
            //Set Resource Manager & Culture
            frameworkRM = resourceManager;
            frameworkCulture = cultureInfo;
            Thread.CurrentThread.CurrentCulture = frameworkCulture;
            Thread.CurrentThread.CurrentUICulture = frameworkCulture;
        }

        #endregion Constructor

        #region Framework Event Handlers

        /// <summary>
        /// Creates editor objects based on entity objects and applies graphical properties
        /// </summary>
        internal void CreateEditorObjects()
        {
            // The background, ruler and pole settings are loaded before any shapes are created. An
            // exception anywhere in the loop is logged and stops the remaining entities from being
            // drawn.
            try
            {
                LoadCanvasBackgroundDrawing(); //Load Background
                LoadRulerSettings();
                LoadPoleDirectionSettings();
                var connectionEntities = new List<Entity>();

                //Iterate entities to Draw all objects that is except connection object
                foreach (var graphicalEntity in EditorEntity.EntityCollection)
                {
                    // The category comes from the rule manager by entity type code. Entities whose
                    // category does not parse as a GraphicalEntityCode are skipped without any log
                    // entry; as with any Enum.TryParse, a numeric string also parses.
                    var graphicalCode = RuleManager.GetPropertyValue(graphicalEntity.EntityTypeCode, EntityPropertyKeyConstants.Category);
                    var isSuccessfull = Enum.TryParse(graphicalCode, out GraphicalEntityCode graphicalEntityCode);
                    if (!isSuccessfull)
                    {
                        continue;
                    }
                    // Connections are held back and drawn after the loop, so every non-connection
                    // object is already on the canvas when a connection is created.
                    if (graphicalEntityCode == GraphicalEntityCode.Connection)
                    {
                        connectionEntities.Add(graphicalEntity);
                        continue;
                    }

                    CreateCanvasGraphicalObject(graphicalEntity, graphicalEntityCode);
                }

                // Creates each deferred connection in the order it was collected.
                connectionEntities.ToList().ForEach(entityObject => CreateCanvasGraphicalObject(entityObject, GraphicalEntityCode.Connection));
            }
            catch (Exception exception)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "CreateEditorObject", "Err: " + exception.Message,
                    enmExceptionType.Error, exception.StackTrace);
            }
        }

        /// <summary>
        /// Draws entities that have no shape yet. For example, shape Ids {A, B} and entity IDs {A,
        /// B, C} give a difference of {C}, so only C is created. Connection entities are skipped
        /// here, and an empty difference returns at once.
        /// </summary>
        private void CreateAddedEditorObjects()
        {
            var shapeEntityIds = ShapeEntityCollection.Select(sh => sh.Id);
            var entityIds = EditorEntity.EntityCollection.Select(en => en.EntityID);
            // Except yields distinct IDs, and the query is deferred, so it is evaluated again by
            // Count and by the join below.
            var entityDifferencesResult = entityIds.Except(shapeEntityIds);
            if (entityDifferencesResult.Count() == 0)
            {
                return;
            }
            // Keeps every entity whose ID is in the difference; two entities that share a new ID
            // are both returned.
            var entityCollection = (from entity in EditorEntity.EntityCollection
                                    from eid in entityDifferencesResult
                                    where entity.EntityID == eid
                                    select entity);
            foreach (var entity in entityCollection)
            {
                var graphicalCode = RuleManager.GetPropertyValue(entity.EntityTypeCode, EntityPropertyKeyConstants.Category);
                var isSuccessfull = Enum.TryParse(graphicalCode, out GraphicalEntityCode graphicalEntityCode);
                if (isSuccessfull && graphicalEntityCode != GraphicalEntityCode.Connection)
                {
                    CreateCanvasGraphicalObject(entity, graphicalEntityCode);
                }
            }
        }


        /// <summary>
        /// Executes on Graphical entity drag and drop from toolbox to editor canvas 
        /// This method creates new entity instance for the entity that is dragged from toolbox
        /// and adds it as child for parent editor entity.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="dragEventArgs"><see cref="DragEventArgs"/> DragEventArgs object</param>
        private void editorCanvas_Drop(object sender, DragEventArgs dragEventArgs)
        {
            // The drag data is text of the form "name" or "name:item". For example, "Pole:Item1"
            // gives entityName "Pole" and entityItemName "Item1", and "Pole" gives only the name.
            // With more colons, only the first two pieces are read.
            String entityName = null;
            string entityItemName = null;

            var toolData = dragEventArgs.Data.GetData(DataFormats.Text) as string;
            if (String.IsNullOrWhiteSpace(toolData))
            {
                return;
            }
            if (toolData.IndexOf(":") != -1)
            {
                entityName = toolData.ToString().Split(':')[0];
                entityItemName = toolData.ToString().Split(':')[1];
            }
            else
            {
                entityName = toolData;
            }
            if (String.IsNullOrWhiteSpace(entityName))
            {
                return;
            }

            // Looks up the toolbox entity by name to get its type code; an unknown name ends the
            // drop with no entity created.
            Entity graphicalEntityRecord = EntityManager.GetEntity(entityName);
            if (graphicalEntityRecord == null)
            {
                return;
            }

            // The new entity gets the editor's project ID and the editor's own ID, plus the type
            // code of the looked-up entity.
            Entity createdGraphicalEntityRecord = ProjectManager.CreateEntity(EditorEntity.GetPropertyValue(EntityPropertyKeyConstants.ProjectId),
                    EditorEntity.GetPropertyValue(EntityPropertyKeyConstants.Id),
                    graphicalEntityRecord.EntityTypeCode, true);
            if (createdGraphicalEntityRecord == null)
            {
                return;
            }

            // The entity is attached to the editor before its coordinates are set. The coordinates
            // are the drop point relative to the canvas, stored as Point.ToString text, which
            // follows the thread culture.
            ProjectManager.AddToParent(createdGraphicalEntityRecord, EditorEntity);
            createdGraphicalEntityRecord.SetPropertyValue(EntityPropertyKeyConstants.Coordinates, dragEventArgs.GetPosition((EditorCanvas)sender).ToString());
            if (createdGraphicalEntityRecord != null)
            {
                // Parsing the category raises ArgumentException for a name that is not a
                // GraphicalEntityCode member; that error is logged, and the entity stays added to
                // the editor either way.
                try
                {
                    var category = (GraphicalEntityCode)Enum.Parse(typeof(GraphicalEntityCode), RuleManager.GetPropertyValue(createdGraphicalEntityRecord.EntityTypeCode,
                    EntityPropertyKeyConstants.Category));
                }
                catch (ArgumentException ex)
                {
                    ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "editorCanvas_Drop", "Err: " + ex.Message,
                    enmExceptionType.Error, ex.StackTrace);
                }
            }
        }

        #endregion Framework Event Handlers

        /// <summary>
        /// Setting of Ruler settings based on the Entity data
        /// </summary>
        private void LoadRulerSettings()
        {
            // The property looks like "Scale:1|Measure:Meter", which yields an interval of 1.0 and
            // the unit Meter. Both values are parsed before anything is assigned, so a missing
            // segment or a bad value is logged and changes nothing.
            try
            {
                string rulerSettings = EditorEntity.GetPropertyValue(EntityPropertyKeyConstants.ScaleFactor);
                if (String.IsNullOrEmpty(rulerSettings))
                {
                    return;
                }
                // Each segment is "key:value"; only the part after the colon is used, and the key
                // itself is not checked.
                string[] propertyCollection = rulerSettings.Split(ToolFramework.Constants.CHAR_PIPE);
                string[] scaleSettings = propertyCollection[0].Split(':');
                string[] measure = propertyCollection[1].Split(':');
                double interval = Convert.ToDouble(scaleSettings[1]);
                MeasuringUnit measuringUnit = (MeasuringUnit)Enum.Parse(typeof(MeasuringUnit), measure[1]);
                ((DrawingEditorCanvas)Canvas).RulerMeasurement = new RulerMeasurementFactor()
                {
                    MeasuringUnit = measuringUnit,
                    ScaleFactor = interval
                };
                // Both rulers get the same interval as the canvas scale factor.
                PlanningEditor.GetHorizontalRuler().ScaleInterval = Convert.ToDouble(scaleSettings[1]);
                PlanningEditor.GetVerticalRuler().ScaleInterval = Convert.ToDouble(scaleSettings[1]);
            }
            catch (Exception exception)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "LoadRulerSettings", "Err: " + exception.Message,
                    enmExceptionType.Error, exception.StackTrace);
            }
        }

        /// <summary>
        /// Setting of pole direction settings based on the Entity data
        /// </summary>
        private void LoadPoleDirectionSettings()
        {
            try
            {
                // Expects three pipe-separated "key:value" segments: an angle as a double, a
                // PolePlacementPosition name, and a Boolean for visibility. The angle and position
                // are applied before the visibility is parsed, so a bad third value leaves them
                // applied while the show or hide step is skipped and the error is logged.
                string rulerSettings = EditorEntity.GetPropertyValue(EntityPropertyKeyConstants.PoleDirection);
                if (String.IsNullOrEmpty(rulerSettings))
                {
                    return;
                }
                string[] propertyCollection = rulerSettings.Split(ToolFramework.Constants.CHAR_PIPE);
                string[] angleDirection = propertyCollection[0].Split(':');
                string[] poleDirPosition = propertyCollection[1].Split(':');
                string[] visibility = propertyCollection[2].Split(':');
                PlanningEditor.GetPoleDirectionIndicator().Angle = Convert.ToDouble(angleDirection[1]);
                PlanningEditor.GetPoleDirectionIndicator().SetPosition((PolePlacementPosition)Enum.Parse(typeof(PolePlacementPosition), poleDirPosition[1]));
                if (Boolean.Parse(visibility[1]))
                {
                    PlanningEditor.GetPoleDirectionIndicator().Show();
                }
                else
                {
                    PlanningEditor.GetPoleDirectionIndicator().Hide();
                }
            }
            catch (Exception exception)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "LoadPoleDirectionSettings", "Err: " + exception.Message,
                    enmExceptionType.Error, exception.StackTrace);
            }
        }

        /// <summary>
        /// Sets the back color of the canvas from the serialized string
        /// </summary>
        /// <param name="colorInString">The color in string.</param>
        private void SetCanvasBackColor(string colorInString)
        {
            // ColorConverter accepts named colors or hex text such as "#FF0000"; text it cannot
            // parse throws FormatException, which is not caught here.
            if (String.IsNullOrEmpty(colorInString))
            {
                return;
            }
            Color color = (Color)ColorConverter.ConvertFromString(colorInString);
            var background = new SolidColorBrush(color);
            Canvas.Background = background;
        }


        /// <summary>
        /// Returns false for null or empty input without touching the file system; otherwise
        /// File.Exists also returns false for bad paths or paths that cannot be read.
        /// </summary>
        private Boolean IsValidFilePath(string imagePath)
        {
            if (string.IsNullOrEmpty(imagePath))
            {
                return false;
            }
            return System.IO.File.Exists(imagePath);
        }
        /// <summary>
        /// Loads the canvas background drawing.
        /// </summary>
        private void LoadCanvasBackgroundDrawing()
        {
            // Works out a background mode and then loads it. A blob or a readable image path gives
            // Image, and non-empty DXF layer info switches the mode to ImageCAD whatever image was
            // found. The back brush is applied after the drawing in every mode.
            try
            {
                EditorBackgroundMode graphicalType = EditorBackgroundMode.NotSet;
                string backgroundImagePath = String.Empty;
                Byte[] blobContent = null;
                // When the editor stores its image as data, the property holds bytes; otherwise it
                // holds a file path.
                if (IsImageDataTypeDefinedForEditor()) //Check whether the image is blob or not
                {
                    blobContent = EditorEntity.GetPropertyValueAsObject<Byte[]>(EntityPropertyKeyConstants.EntityImage);
                    if (blobContent != null)
                    {
                        // The bytes are compared as UTF-8 text with two marker values: "NIL" means
                        // no image, and "LOAD" makes the project manager load the real bytes,
                        // which are read and then unloaded again. The local array keeps the bytes
                        // after the unload.
                        if (Encoding.UTF8.GetString(blobContent) == "NIL")
                        {
                            blobContent = null;
                        }
                        else if (Encoding.UTF8.GetString(blobContent) == "LOAD")
                        {
                            ProjectManager.LoadEntityImage(EditorEntity);
                            blobContent = EditorEntity.GetPropertyValueAsObject<Byte[]>(EntityPropertyKeyConstants.EntityImage);
                            ProjectManager.UnloadEntityImage(EditorEntity);
                        }
                    }
                    // A null or zero-length blob leaves the mode as NotSet.
                    if (blobContent != null && blobContent.Count() > 0)
                    {
                        graphicalType = EditorBackgroundMode.Image;
                    }
                }
                else
                {
                    backgroundImagePath = EditorEntity.GetPropertyValue(EntityPropertyKeyConstants.EntityImage);
                    if (IsValidFilePath(backgroundImagePath))
                    {
                        graphicalType = EditorBackgroundMode.Image;
                    }
                }
                string layerInfo = EditorEntity.GetPropertyValue(EntityPropertyKeyConstants.DXFLayerInfo);
                // Layer info that is blank, or that equals the key constant's own text, counts as
                // unset and does not select CAD mode.
                if (!string.IsNullOrWhiteSpace(layerInfo) && layerInfo != EntityPropertyKeyConstants.DXFLayerInfo)
                {
                    graphicalType = EditorBackgroundMode.ImageCAD;
                }
                switch (graphicalType)
                {
                    case EditorBackgroundMode.Image:
                        {
                            // The blob branch leaves the path empty, so the path test chooses
                            // between the two image sources.
                            backGroundLoadingInProgress = true;
                            //Image Load-path as String
                            if (!string.IsNullOrEmpty(backgroundImagePath))
                            {
                                ((DrawingEditorCanvas)Canvas).BackGroundDrawing = LoadBackgroundImage(backgroundImagePath);
                            }
                            //Image-Blob data as Bytes
                            else if (blobContent != null && blobContent.Count() > 0)
                            {
                                ((DrawingEditorCanvas)Canvas).BackGroundDrawing = LoadBackgroundImage(blobContent);
                            }
                            backGroundLoadingInProgress = false;
                            break;
                        }
                    case EditorBackgroundMode.ImageCAD:
                        // CAD mode needs the layer list string and the DXF file path, both read
                        // from the editor entity.
                        var cadImagePath = EditorEntity.GetPropertyValue(EntityPropertyKeyConstants.DXFLayerInfo);
                        var dxfFilePath = EditorEntity.GetPropertyValue(EntityPropertyKeyConstants.DXFFilePath);

                        var toolBar = this.PlanningEditor.GetToolBarControl();
                        var cadParser = toolBar.GetCADDrawingParser();

                        // When the DXF file exists, layer text such as "Walls,true|Text,false"
                        // becomes a map; only layers marked true (here "Walls") are rendered. An
                        // empty map converts the whole drawing. The converter fills Size through
                        // the ref argument.
                        if (!string.IsNullOrEmpty(dxfFilePath) && File.Exists(dxfFilePath))
                        {
                            if (!String.IsNullOrEmpty(cadImagePath))
                            {
                                string stringImageInLayer = null;
                                Size Size = new Size();

                                cadParser.ImageDrawingLayerList = GetLayerInfoFromString(cadImagePath);
                                if (cadParser.ImageDrawingLayerList.Count == 0)
                                {
                                    stringImageInLayer = cadParser.ConvertToJPG(dxfFilePath, ref Size);
                                }
                                else
                                {
                                    ((DrawingEditorCanvas)Canvas).CADLayerList = cadParser.ImageDrawingLayerList;
                                    var allowedLayers = new List<string>();
                                    foreach (var layer in ((DrawingEditorCanvas)Canvas).CADLayerList)
                                    {
                                        if (layer.Value)
                                        {
                                            allowedLayers.Add(layer.Key);
                                        }
                                    }
                                    stringImageInLayer = cadParser.ConvertToJPG(dxfFilePath, ref Size, allowedLayers);
                                }
                                ((DrawingEditorCanvas)Canvas).BackGroundDrawing = new BackGroundDrawingArgs()
                                {
                                    DrawingType = BackGroundDrawingArgs.BackGroundType.ImageCAD,
                                    Parent = Canvas,
                                    Source = stringImageInLayer,
                                    SourceDxf = dxfFilePath,
                                    DrawingSize = Size,
                                    UpdateCanvasSize = false
                                };
                                // The DXF layer button is enabled only when the drawing was built
                                // from an existing DXF file.
                                toolBar.btnDxfLayer.IsEnabled = true;
                            }

                        }
                        else
                        {
                            // Without the DXF file, the blob bytes are used instead; a null blob
                            // makes the MemoryStream constructor throw, and the outer catch logs
                            // it.
                            backGroundLoadingInProgress = true;
                            ((DrawingEditorCanvas)Canvas).BackGroundDrawing = LoadBackgroundImage(blobContent);
                            backGroundLoadingInProgress = false;
                            toolBar.btnDxfLayer.IsEnabled = false;
                        }
                        break;
                    case EditorBackgroundMode.NotSet:
                        break;
                }

                // GetBackBrush can return null, and that null is assigned as the background as it
                // stands.
                Canvas.Background = GetBackBrush(EditorEntity);
            }
            catch (Exception exception)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "LoadCanvasBackgroundDrawing", "Err: " + exception.Message,
                    enmExceptionType.Error, exception.StackTrace);
            }
            finally
            {
                // Runs on success and on failure, so the flag never stays true after this method.
                backGroundLoadingInProgress = false;
            }
        }

        /// <summary>
        /// Returns a brush for the Backbrush property of the graphical property
        /// </summary>
        /// <param name="graphicalEntity">Graphical Entity</param>
        /// <returns>Brush of the BackBrush property</returns>
        public Brush GetBackBrush(Entity graphicalEntity, double opacity = 1)
        {
            // BackBrush wins when it converts to a brush. Otherwise BodyColor is parsed, and only
            // that brush gets the opacity. For example, an empty BackBrush, BodyColor "#FF00FF00"
            // and opacity 0.5 give a green brush at half opacity. An unparseable BodyColor
            // swallows the FormatException and returns null.
            string propertyColorLast = graphicalEntity.GetPropertyValue(EntityPropertyKeyConstants.BackBrush);
            Brush colorBushLast = null;
            if (!string.IsNullOrWhiteSpace(propertyColorLast))
            {
                propertyColorLast.ToBrush(out colorBushLast);
            }
            string propertyBodyColor = graphicalEntity.GetPropertyValue(EntityPropertyKeyConstants.BodyColor);
            if (colorBushLast == null && !string.IsNullOrWhiteSpace(propertyBodyColor))
            {
                try
                {
                    var color = (Color)ColorConverter.ConvertFromString(propertyBodyColor);
                    colorBushLast = new SolidColorBrush(color) { Opacity = opacity };
                }
                catch (FormatException)
                {
                }
            }
            return colorBushLast;
        }

        /// <summary>
        /// Turns the string into a bitmap through GetImageFromString and keeps the canvas size
        /// unchanged.
        /// </summary>
        private BackGroundDrawingArgs LoadBackgroundImageDrawing(string imageStringFormat)
        {
            BitmapImage bitmapImage = GetImageFromString(imageStringFormat);
            return new BackGroundDrawingArgs()
                {
                    DrawingType = BackGroundDrawingArgs.BackGroundType.Image,
                    Parent = Canvas,
                    BitmapImageObject = bitmapImage,
                    UpdateCanvasSize = false
                };
        }

        /// <summary>
        /// Loads the background image.
        /// </summary>
        /// <param name="imagePath">The image path.</param>
        private BackGroundDrawingArgs LoadBackgroundImage(string imagePath)
        {
            // Only records the path as Source, without reading the file here, and is the only
            // loader in this file that sets UpdateCanvasSize to true.
            return new BackGroundDrawingArgs()
                {
                    DrawingType = BackGroundDrawingArgs.BackGroundType.Image,
                    Parent = Canvas,
                    Source = imagePath,
                    UpdateCanvasSize = true
                };
        }

        /// <summary>
        /// Loads the background image.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        private BackGroundDrawingArgs LoadBackgroundImage(Byte[] bytes)
        {
            // Decodes the bytes into a bitmap, saves a JPEG copy to the temp folder and returns
            // drawing arguments that keep the canvas size.
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                var bmpImg = new BitmapImage();
                bmpImg.BeginInit();
                bmpImg.StreamSource = ms;
                bmpImg.EndInit();
                // The copy goes to the user's temp folder, which is writable where the program's
                // own folder may not be.
                var workingDirectory = System.IO.Path.GetTempPath();
                var tempFilePath = System.IO.Path.Combine(workingDirectory, "Temp");
                if (!Directory.Exists(tempFilePath))
                {
                    Directory.CreateDirectory(tempFilePath);
                }
                // Whatever the source format was, the copy is re-encoded as JPEG from the decoded
                // frame.
                var jEncoder = new JpegBitmapEncoder();
                jEncoder.Frames.Add(BitmapFrame.Create(bmpImg));
                // Every call writes to the same fixed file name under the temp folder,
                // overwriting the previous copy.
                tempFilePath = System.IO.Path.Combine(tempFilePath, "Temp.jpg");
                using (var jstream = new FileStream(tempFilePath, FileMode.Create))
                {
                    jEncoder.Save(jstream);
                }
                // BitmapImage Width and Height are in device-independent units, so a
                // 3000-pixel-wide image at 300 DPI gives a width of 960, not 3000.
                return new BackGroundDrawingArgs()
                {
                    DrawingType = BackGroundDrawingArgs.BackGroundType.Image,
                    Parent = Canvas,
                    BitmapImageObject = bmpImg,
                    DrawingSize = new Size(bmpImg.Width, bmpImg.Height),
                    UpdateCanvasSize = false
                };
            }
        }

        /// <summary>
        /// Sets the canvas ruler settings.
        /// </summary>
        /// <param name="scaleSettingsInString">The scale settings in string.</param>
        private void SetCanvasRulerSettings(string scaleSettingsInString)
        {
            // Like LoadRulerSettings, but without a catch, so a missing segment or bad number
            // reaches the caller. The rulers are set before the unit is parsed, so a bad unit
            // leaves the new ruler interval in place. "Scale:2|Measure:Meter" gives interval 2.0
            // on both rulers and the canvas.
            if (String.IsNullOrEmpty(scaleSettingsInString))
            {
                return;
            }
            //Scale:1|Measure:Meter
            string[] propertyCollection = scaleSettingsInString.Split(ToolFramework.Constants.CHAR_PIPE);
            string[] scaleSettings = propertyCollection[0].Split(':');
            string[] measure = propertyCollection[1].Split(':');
            PlanningEditor.GetHorizontalRuler().ScaleInterval = Convert.ToDouble(scaleSettings[1]);
            PlanningEditor.GetVerticalRuler().ScaleInterval = Convert.ToDouble(scaleSettings[1]);

            MeasuringUnit measuringUnit = (MeasuringUnit)Enum.Parse(typeof(MeasuringUnit), measure[1]);
            ((DrawingEditorCanvas)Canvas).RulerMeasurement = new RulerMeasurementFactor()
            {
                MeasuringUnit = measuringUnit,
                ScaleFactor = Convert.ToDouble(scaleSettings[1])
            };
        }

        /// <summary>
        /// Sets the canvas image.
        /// </summary>
        /// <param name="imageinString">The imagein string.</param>
        private void SetCanvasImage(string imageinString)
        {
            // Acts only on text of exactly two pipe pieces whose first piece is "1"; any other
            // input, including image text that contains a pipe itself, is ignored.
            if (string.IsNullOrEmpty(imageinString))
            {
                return;
            }
            string[] source = imageinString.Split('|');
            if (source[0] == "1" && source.Length == 2)
            {
                backGroundLoadingInProgress = true;
                string bitmapImageString = source[1];
                BitmapImage bitmapImage = GetImageFromString(bitmapImageString);
                ((DrawingEditorCanvas)Canvas).BackGroundDrawing = new BackGroundDrawingArgs()
                    {
                        DrawingType = BackGroundDrawingArgs.BackGroundType.Image,
                        Parent = Canvas,
                        BitmapImageObject = bitmapImage,
                        UpdateCanvasSize = false
                    };
                backGroundLoadingInProgress = false;
            }
        }

        /// <summary>
        /// Parses "name,bool" pairs separated by pipes; pieces without exactly two fields are
        /// skipped. For example, "Walls,true|Text,False|x" gives {Walls: true, Text: false}. A
        /// duplicate name, a bad Boolean or null input is logged, and the pairs parsed up to that
        /// point are returned.
        /// </summary>
        private Dictionary<string, bool> GetLayerInfoFromString(string layerInfo)
        {
            var allowedLayers = new Dictionary<string, bool>();
            try
            {
                var layers = layerInfo.Split('|');
                string[] layerSettingsValues;
                foreach (var layer in layers)
                {
                    layerSettingsValues = layer.Split(',');
                    if (layerSettingsValues.Length == 2)
                    {
                        allowedLayers.Add(layerSettingsValues[0], Convert.ToBoolean(layerSettingsValues[1]));
                    }
                }
            }
            catch (Exception ex)
            {
                this.ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "GetLayerInfoFromString", "Err: " + ex.Message,
                    enmExceptionType.Error, ex.StackTrace);
            }
            return allowedLayers;
        }

        /// <summary>
        /// Returns an empty Size with 0 width and 0 height when the layout property is missing, and
        /// also when parsing fails, after logging the failure.
        /// </summary>
        private Size GetEditorLayoutSize()
        {
            Size size = new Size();
            try
            {
                string layoutSizeString = this.EditorEntity.GetPropertyValue(EntityPropertyKeyConstants.LayoutSize);
                if (!String.IsNullOrEmpty(layoutSizeString))
                {
                    size = layoutSizeString.CultureInvariantSizeParse(this.frameworkCulture);
                }
            }
            catch (Exception exception)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "GetEditorLayoutSize", "Err: " + exception.Message,
                    enmExceptionType.Error, exception.StackTrace);
            }
            return size;
        }
    }
}

/*
 * Connects the editor's toolbar buttons and combo boxes to the parent control's active canvas, and
 * loads background images or DXF drawings onto that canvas. Initialize must run first: it stores
 * the parent, creates the CAD parser and subscribes every handler. LoadShapeTypes then sorts the
 * available shape types into three combo boxes. A combo selection enables the buttons for the
 * kinds that type supports, and a button click copies the matching ShapeArgs into the canvas and
 * sets its drawing mode. Import, the layer dialog and reimport share the fileSource,
 * isImageDrawing and cadDrawingParser fields. ApplyBackgroundForSelectedItem keeps one toolbar
 * button highlighted as the current tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib;

namespace PlanningEditor
{
    /// <summary>
    /// Interaction logic for PlanToolBarTray.xaml
    /// </summary>
    public partial class PlanToolBarTray : UserControl, IControl
    {
        /// <summary>
        /// Upper bounds handed to ConstructBackGroundDrawingArgs as maxBgWidth and maxBgHeight.
        /// Only the DynamicDXF branch passes them on, to GetDrawingGroupObject; the image and
        /// JPG-conversion paths do not read them.
        /// </summary>
        private const int maxWidth = 3000;
        private const int maxHeight = 3000;

         /// <summary>
        /// Gets or sets the parent control
        /// </summary>
        /// <value>The parent control.</value>
        protected PlanningEditorControl parentControl;

        /// <summary>
        /// Path of the last background, written by both ConstructBackGroundDrawingArgs overloads.
        /// It is empty until the first import. When those methods get a blank path, it falls back
        /// to the parser's DxfFilePath. The layer button and reimport read it to rebuild the same
        /// background.
        /// </summary>
        private string fileSource = string.Empty;

        /// <summary>
        /// True when the user chose the first filter entry (the raster image group) in the open
        /// dialog. The layer button reuses it when it rebuilds a dynamic DXF background.
        /// </summary>
        private bool isImageDrawing;

        /// <summary>
        /// Created once in Initialize with CADDrawingType.ImageDrawing. Every DXF conversion, layer
        /// window and layer list in this class goes through this one instance.
        /// </summary>
        private CADDrawing cadDrawingParser;

        /// <summary>
        /// Only builds the XAML tree. parentControl and cadDrawingParser stay null until Initialize
        /// is called, so no handler works before then.
        /// </summary>
        public PlanToolBarTray()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the CAD drawing parser.
        /// </summary>
        /// <returns> Returns the CAD drawing object.</returns>
        public CADDrawing GetCADDrawingParser()
        {
            // Returns null if Initialize has not run yet.
            return cadDrawingParser;
        }

        /// <summary>
        /// Initializes the specified parent control.
        /// </summary>
        /// <param name="parentControl">The parent control.</param>
        /// <returns></returns>
        public Boolean Initialize(PlanningEditorControl parentControl)
        {
            //Initializations
            this.parentControl = parentControl;
            // Runs before the search handlers are attached. It puts the ENTER_SEARCH_STRING text
            // into txtSearch, and the GotFocus handler below compares against that text to know
            // when to clear it.
            Localize();
            // Stays disabled until a DXF branch of ConstructBackGroundDrawingArgs enables it; the
            // image branch turns it off again.
            btnDxfLayer.IsEnabled = false;
            // The type given here decides the DXF path. With ImageDrawing,
            // ConstructBackGroundDrawingArgs converts a DXF to JPG rather than building a
            // DrawingGroup, and the reimport overload accepts the parser instead of throwing.
            cadDrawingParser = new CADDrawing(parentControl, CADDrawingType.ImageDrawing);

            //Button Click events
            btnImportDxf.Click += ImportBackGround_Click;
            btnDxfLayer.Click += btnDxfLayer_Click;
            btnClearBackground.Click += btnClearBackground_Click;
            btnExportDxf.Click += btnExportDxf_Click;
            // Only switches the canvas to Select. The button highlight is applied in
            // activeCanvas_CanvasPropertyChanged when the canvas reports DrawingMode as Select.
            btnMode.Click += (sender, e) =>
            {
              
                parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Select;
            };
            btnHandMode.Click += (sender, e) =>
            {
                // The highlight is moved first, then the mode and cursor change; ScrollAll is the
                // cursor shown while panning.
                ApplyBackgroundForSelectedItem(btnHandMode);
                parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Panning;
                parentControl.activeCanvas.Cursor = Cursors.ScrollAll;
            };
            btnRulerVisibility.Click += (sender, e) =>
            {
                // Each ruler is toggled from its own current visibility, not from a shared flag.
                // If the vertical ruler is collapsed and the horizontal one is visible, one click
                // shows the vertical ruler and hides the horizontal one.
                if (parentControl.vRuler.Visibility == Visibility.Collapsed)
                {
                    parentControl.vRuler.Show();
                }
                else
                {
                    parentControl.vRuler.Hide();
                }
                if (parentControl.hRuler.Visibility == Visibility.Collapsed)
                {
                    parentControl.hRuler.Show();
                }
                else
                {
                    parentControl.hRuler.Hide();
                }
            };

            btnCalibration.Click += (sender, e) =>
                {
                    ApplyBackgroundForSelectedItem(btnCalibration);
                    // A fresh PolylineShapeArgs is built with no shape type. Caption and
                    // AdditionalInfo are hidden so the calibration line is drawn without labels.
                    // Mode = Calibration tells the canvas how to treat the finished line.
                    PolylineShapeArgs polylineShape = new PolylineShapeArgs(null);
                    polylineShape.Caption.Visible = false;
                    polylineShape.AdditionalInfo.Visible = false;
                    polylineShape.Mode = PolylineShapeArgs.LineMode.Calibration;
                    parentControl.activeCanvas.ShapeArgs = polylineShape;
                    parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Calibration;
                };

            // Uses the same canvas mode as calibration (DrawingMode.Calibration); only the args'
            // Mode value, Measurement, tells the two tools apart.
            btnMeasurement.Click += (sender, e) =>
            {
                ApplyBackgroundForSelectedItem(btnMeasurement);

                PolylineShapeArgs polylineShape = new PolylineShapeArgs(null);
                polylineShape.Caption.Visible = false;
                polylineShape.AdditionalInfo.Visible = false;
                polylineShape.Mode = PolylineShapeArgs.LineMode.Measurement;
                parentControl.activeCanvas.ShapeArgs = polylineShape;
                parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Calibration;
            };

            #region Drawing

            //Combo box events
            cmbDrawingShapeObjects.SelectionChanged += cmbDrawingShapeObjects_SelectionChanged;

            //Button events
            btnRect.Click += (sender, e) =>
            {
                ApplyBackgroundForSelectedItem(btnRect);

                // Acts only when the drawing combo holds a ShapeType; otherwise the click just
                // moves the highlight. The button is enabled through EnableButton only when that
                // type lists Rectangle in SupportedShapes, so the dictionary lookup below expects
                // that key to be present.
                if (cmbDrawingShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
                {
                    ShapeType shapeType = cmbDrawingShapeObjects.SelectedItem as ShapeType;
                    parentControl.activeCanvas.ShapeArgs = (cmbDrawingShapeObjects.SelectedItem as DrawLib.Globals.ShapeType).SupportedShapes[DrawLib.Globals.ShapeKind.Rectangle];
                    parentControl.activeCanvas.ActiveShapeTypeID = (cmbDrawingShapeObjects.SelectedItem as ShapeType).TypeID;
                    parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Rectangle;
                    // Clears any current selection, so the new drawing mode starts with nothing
                    // selected on the canvas.
                    ShapeFactory.Instance.DeselectAll();
                }
            };

            // Same sequence as the rectangle button, but it reads the Ellipse entry of the
            // selected type and sets Ellipse mode.
            btnEllipse.Click += (sender, e) =>
            {
                ApplyBackgroundForSelectedItem(btnEllipse);

                if (cmbDrawingShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
                {
                    parentControl.activeCanvas.ShapeArgs = (cmbDrawingShapeObjects.SelectedItem as DrawLib.Globals.ShapeType).SupportedShapes[ShapeKind.Ellipse];
                    parentControl.activeCanvas.ActiveShapeTypeID = (cmbDrawingShapeObjects.SelectedItem as ShapeType).TypeID;
                    parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Ellipse;
                    ShapeFactory.Instance.DeselectAll();
                }
            };

            // Same sequence with the FreeHand entry; the button is enabled only for types listing
            // FreeHand.
            btnFreeHand.Click += (sender, e) =>
            {
                ApplyBackgroundForSelectedItem(btnFreeHand);

                if (cmbDrawingShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
                {
                    parentControl.activeCanvas.ShapeArgs = (cmbDrawingShapeObjects.SelectedItem as DrawLib.Globals.ShapeType).SupportedShapes[ShapeKind.FreeHand];
                    parentControl.activeCanvas.ActiveShapeTypeID = (cmbDrawingShapeObjects.SelectedItem as ShapeType).TypeID;
                    parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.FreeHand;
                    ShapeFactory.Instance.DeselectAll();
                }
            };

            // Same sequence with the Text entry and Text mode.
            btnText.Click += (sender, e) =>
            {
                ApplyBackgroundForSelectedItem(btnText);

                if (cmbDrawingShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
                {
                    parentControl.activeCanvas.ShapeArgs = (cmbDrawingShapeObjects.SelectedItem as DrawLib.Globals.ShapeType).SupportedShapes[ShapeKind.Text];
                    parentControl.activeCanvas.ActiveShapeTypeID = (cmbDrawingShapeObjects.SelectedItem as ShapeType).TypeID;
                    parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Text;
                    ShapeFactory.Instance.DeselectAll();
                }
            };

            // Same sequence with the Polyline entry and Polyline mode.
            btnPolyline.Click += (sender, e) =>
            {
                ApplyBackgroundForSelectedItem(btnPolyline);

                if (cmbDrawingShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
                {
                    parentControl.activeCanvas.ShapeArgs = (cmbDrawingShapeObjects.SelectedItem as DrawLib.Globals.ShapeType).SupportedShapes[ShapeKind.Polyline];
                    parentControl.activeCanvas.ActiveShapeTypeID = (cmbDrawingShapeObjects.SelectedItem as ShapeType).TypeID;
                    parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Polyline;
                    ShapeFactory.Instance.DeselectAll();
                }
            };

            #endregion

            #region Image

            //Combo box events
            cmbImageShapeObjects.SelectionChanged += cmbImageShapeObjects_SelectionChanged;

            //Button events
            btnImage.Click += (sender, e) =>
            {
                // Reads from the separate image combo, so the image tool can use a different shape
                // type from the drawing tools.
                ApplyBackgroundForSelectedItem(btnImage);

                if (cmbImageShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
                {
                    parentControl.activeCanvas.ShapeArgs = ((ShapeType)cmbImageShapeObjects.SelectedItem).SupportedShapes[ShapeKind.Image];
                    parentControl.activeCanvas.ActiveShapeTypeID = (cmbImageShapeObjects.SelectedItem as ShapeType).TypeID;
                    parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Image;
                    ShapeFactory.Instance.DeselectAll();
                }
            };

            #endregion

            #region Connection

            //Combo box events
            cmbConnectionShapeObjects.SelectionChanged += cmbConnectionShapeObjects_SelectionChanged;

            //Button events
            btnConnectionMode.Click += (sender, e) =>
            {
                ApplyBackgroundForSelectedItem(btnConnectionMode);

                if (cmbConnectionShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
                {
                    // The args come from the connection combo's ConnectionShape entry.
                    parentControl.activeCanvas.ShapeArgs = (cmbConnectionShapeObjects.SelectedItem as DrawLib.Globals.ShapeType).SupportedShapes[ShapeKind.ConnectionShape];
                    parentControl.activeCanvas.ActiveShapeTypeID = (cmbConnectionShapeObjects.SelectedItem as ShapeType).TypeID;

                    // The canvas's AllowAutoConnection flag picks between automatic connection and
                    // manual ConnectionShape drawing; both use the same ShapeArgs and type ID.
                    if (parentControl.activeCanvas.AllowAutoConnection)
                    {
                        parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.AutoConnection;
                    }
                    else
                    {
                        parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.ConnectionShape;
                    }

                    ShapeFactory.Instance.DeselectAll();
                }
            };

            #endregion

            #region Color

            // The color buttons only open their picker by checking its ColorButton. The
            // ColorChanged handlers below uncheck it again once a color is chosen.
            btnForeColor.Click += (sender, e) =>
            {
                foreColorPicker.ColorButton.IsChecked = true;
            };

            btnBackColor.Click += (sender, e) =>
            {
                backColorPicker.ColorButton.IsChecked = true;
            };

            // A fore color choice becomes the default fore color for new shapes on the canvas.
            foreColorPicker.ColorChanged += (sender) =>
                {
                    foreColorPicker.ColorButton.IsChecked = false;
                    parentControl.activeCanvas.ActiveShapeForeColor = foreColorPicker.SelectedColor;
                };

            // One back color choice sets both the border and the fill of new shapes. The fill
            // opacity is fixed at 0.3 just before the back color is applied, so fills come out
            // translucent.
            backColorPicker.ColorChanged += (sender) =>
              {
                  backColorPicker.ColorButton.IsChecked = false;
                  parentControl.activeCanvas.ActiveShapeBorderColor = backColorPicker.SelectedColor;
                  parentControl.activeCanvas.ActiveShapeBackOpacity = 0.3;
                  parentControl.activeCanvas.ActiveShapeBackColor = backColorPicker.SelectedColor;
              };
            #endregion

            #region Search

            // txtSearch works as a placeholder box: the prompt text is cleared on focus only if it
            // is still the prompt, so text the user typed is kept.
            txtSearch.GotFocus += (sender, e) =>
                {
                    if (txtSearch.Text == StringResourcesLibrary.ENTER_SEARCH_STRING)
                    {
                        txtSearch.Text = string.Empty;
                    }
                };
            // Whitespace-only or empty text counts as no input and brings the prompt back.
            txtSearch.LostFocus += (sender, e) =>
            {
                if (String.IsNullOrWhiteSpace(txtSearch.Text))
                {
                    txtSearch.Text = StringResourcesLibrary.ENTER_SEARCH_STRING;
                }
            };

            #endregion

            #region Rotate

            // Preset angles in degrees. The box is made editable below, so other values can be
            // typed.
            cmbRotateAngle.Items.Add(0);
            cmbRotateAngle.Items.Add(45);
            cmbRotateAngle.Items.Add(90);
            cmbRotateAngle.Items.Add(180);
            cmbRotateAngle.Items.Add(270);
            cmbRotateAngle.SelectedIndex = 0;

            cmbRotateAngle.LostFocus += cmbRotateAngle_LostFocus;
            cmbRotateAngle.IsEditable = true;
            // Text search is turned off, so typed digits are not auto-completed to one of the
            // preset items.
            cmbRotateAngle.IsTextSearchEnabled = false;
            // Checks after each key. A lone "-" is left in place so a negative number can be
            // typed. A value that parses and lies in [-359, 360] is kept; anything else clears the
            // box. For example "270" stays, while "400" parses but is out of range and "12a" fails
            // to parse, so both are cleared.
            cmbRotateAngle.PreviewKeyUp += (sender, e) =>
                {
                    if (cmbRotateAngle.Text == "-")
                    {
                        return;
                    }
                    double temp;
                    if (double.TryParse(cmbRotateAngle.Text, out temp) && temp >= -359 && temp <= 360)
                    {
                        return;
                    }
                    cmbRotateAngle.Text = string.Empty;
                };

            #endregion

            // Lets the toolbar highlight follow mode changes made on the canvas itself. This needs
            // parentControl.activeCanvas to exist when Initialize is called.
            parentControl.activeCanvas.CanvasPropertyChanged += new EventHandler<CanvasPropertyChangedEventArgs>(activeCanvas_CanvasPropertyChanged);
            return true;
        }

        /// <summary>
        /// Reacts only to canvas-level DrawingMode changes whose new value is Select, and moves the
        /// highlight to btnMode. Other properties and modes leave the toolbar as it is.
        /// </summary>
        void activeCanvas_CanvasPropertyChanged(object sender, CanvasPropertyChangedEventArgs e)
        {
            if (e.IsCanvasProperty)
            {
                if (e.PropertyName == "DrawingMode")
                {
                    DrawLib.DrawingMode activeDrawingMode = (DrawLib.DrawingMode)e.PropertyValue;
                    if (activeDrawingMode == DrawLib.DrawingMode.Select)
                    {
                        ApplyBackgroundForSelectedItem(btnMode);
                    }
                }
            }
        }

        /// <summary>
        /// Localize strings according to culture.
        /// </summary>
        public void Localize()
        {
            btnImportDxf.ToolTip = StringResourcesLibrary.OPEN_JPEG_DXF_FILE;
            btnDxfLayer.ToolTip = StringResourcesLibrary.SHOW_CAD_LAYERS;
            btnClearBackground.ToolTip = StringResourcesLibrary.CLEAR_BACKGROUND;
            btnExportDxf.ToolTip = StringResourcesLibrary.EXPORT_TO_JPEG;
            btnRulerVisibility.ToolTip = StringResourcesLibrary.SHOW_HIDE_RULER;
            btnCalibration.ToolTip = StringResourcesLibrary.RULER_CALIBRATION;
            btnMode.ToolTip = StringResourcesLibrary.DEFAULT_MODE;
            btnHandMode.ToolTip = StringResourcesLibrary.HAND_MODE;
            cmbDrawingShapeObjects.ToolTip = StringResourcesLibrary.SELECT_DRAWING_OBJECT;
            btnRect.ToolTip = StringResourcesLibrary.DRAW_RECTANGLE;
            btnEllipse.ToolTip = StringResourcesLibrary.DRAW_ELLIPSE;
            btnFreeHand.ToolTip = StringResourcesLibrary.FREE_HAND_DRAWING;
            btnText.ToolTip = StringResourcesLibrary.TEXT_DRAWING;
            btnPolyline.ToolTip = StringResourcesLibrary.LINE_POLYLINE;
            cmbImageShapeObjects.ToolTip = StringResourcesLibrary.SELECT_IMAGE_OBJECT;
            btnImage.ToolTip = StringResourcesLibrary.IMPORT_IMAGE;
            cmbConnectionShapeObjects.ToolTip = StringResourcesLibrary.SELECT_CONNECTION_OBJECT;
            btnConnectionMode.ToolTip = StringResourcesLibrary.CONNECTION_MODE;
            btnForeColor.ToolTip = StringResourcesLibrary.FORE_COLOR_PICKER;
            btnBackColor.ToolTip = StringResourcesLibrary.BACK_COLOR_PICKER;
            cmbSearchBy.ToolTip = StringResourcesLibrary.SELECT_DRAWING_OBJECT;
            btnSearch.ToolTip = StringResourcesLibrary.SEARCH_BY;
            cmbRotateAngle.ToolTip = StringResourcesLibrary.ROTATE_ANGLE;
            lblSearchBy.Content = StringResourcesLibrary.SEARCH_BY;
            txtSearch.Text = StringResourcesLibrary.ENTER_SEARCH_STRING;
            txtSearch.ToolTip = StringResourcesLibrary.ENTER_SEARCH_STRING;
            lblRotateAngle.Content = StringResourcesLibrary.ROTATE_ANGLE;
            btnMeasurement.ToolTip = StringResourcesLibrary.MEASUREMENT_TOOL;
        }

        #region Interface IControl implementation

        /// <summary>
        /// Show view control.
        /// </summary>
        public void Show()
        {
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hide view control.
        /// </summary>
        public void Hide()
        {
            this.Visibility = Visibility.Hidden;
        }

        public void Uninitialize()
        {
            
        }

        #endregion

        #region Events

        /// <summary>
        /// On focus loss, text that does not parse as a double is cleared. The range is not checked
        /// here; the PreviewKeyUp handler in Initialize does that.
        /// </summary>
        private void cmbRotateAngle_LostFocus(object sender, RoutedEventArgs e)
        {
            double value;
            if (!double.TryParse(cmbRotateAngle.Text, out value))
            {
                cmbRotateAngle.Text = string.Empty;
            }
        }

        /// <summary>
        /// Replaces text that does not parse as a double with "0.0" instead of clearing it.
        /// </summary>
        private void cmbRotateAngle_KeyUp(object sender, KeyEventArgs e)
        {
            double value;
            if (!double.TryParse(cmbRotateAngle.Text, out value))
            {
                cmbRotateAngle.Text = "0.0";
            }
        }

        /// <summary>
        /// Choosing a drawing type returns the canvas to Select mode and makes that type the active
        /// one. The five drawing buttons are reset, then re-enabled from the type's SupportedShapes
        /// keys. For example, a type listing only Rectangle and Text leaves only btnRect and
        /// btnText enabled.
        /// </summary>
        private void cmbDrawingShapeObjects_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbDrawingShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
            {
                parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Select;

                DrawLib.Globals.ShapeType selectedShapeType = cmbDrawingShapeObjects.SelectedItem as DrawLib.Globals.ShapeType;
                parentControl.activeCanvas.ActiveShapeTypeID = selectedShapeType.TypeID;

                IDictionary<ShapeKind, ShapeArgs> supportedShapes = (cmbDrawingShapeObjects.SelectedItem as DrawLib.Globals.ShapeType).SupportedShapes;

                // Every drawing button, text included, is reset here before the supported kinds
                // are re-enabled.
                btnRect.IsEnabled = false;
                btnEllipse.IsEnabled = false;
                btnFreeHand.IsEnabled = false;
                btnText.IsEnabled = false;
                btnPolyline.IsEnabled = false;

                // Every key is passed to EnableButton, including Image and ConnectionShape, so a
                // drawing type that also supports Image turns btnImage on as well.
                foreach (KeyValuePair<ShapeKind, ShapeArgs> item in supportedShapes)
                {
                    EnableButton(item.Key);
                }
            }
        }

        /// <summary>
        /// Same pattern as the drawing combo, but only the Image key is acted on, so the only
        /// button this changes is btnImage.
        /// </summary>
        private void cmbImageShapeObjects_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbImageShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
            {
                parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Select;

                DrawLib.Globals.ShapeType selectedShapeType = cmbImageShapeObjects.SelectedItem as DrawLib.Globals.ShapeType;
                parentControl.activeCanvas.ActiveShapeTypeID = selectedShapeType.TypeID;

                IDictionary<ShapeKind, ShapeArgs> supportedShapes = (cmbImageShapeObjects.SelectedItem as DrawLib.Globals.ShapeType).SupportedShapes;

                btnImage.IsEnabled = false;

                foreach (KeyValuePair<ShapeKind, ShapeArgs> item in supportedShapes)
                {
                    if (item.Key == ShapeKind.Image)
                    {
                        EnableButton(item.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for connections: only btnConnectionMode is reset and then enabled, and only
        /// when the type lists ConnectionShape.
        /// </summary>
        private void cmbConnectionShapeObjects_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbConnectionShapeObjects.SelectedItem is DrawLib.Globals.ShapeType)
            {
                parentControl.activeCanvas.ActiveDrawingMode = DrawLib.DrawingMode.Select;

                DrawLib.Globals.ShapeType selectedShapeType = cmbConnectionShapeObjects.SelectedItem as DrawLib.Globals.ShapeType;
                parentControl.activeCanvas.ActiveShapeTypeID = selectedShapeType.TypeID;

                IDictionary<ShapeKind, ShapeArgs> supportedShapes = (cmbConnectionShapeObjects.SelectedItem as DrawLib.Globals.ShapeType).SupportedShapes;

                btnConnectionMode.IsEnabled = false;

                foreach (KeyValuePair<ShapeKind, ShapeArgs> item in supportedShapes)
                {
                    if (item.Key == ShapeKind.ConnectionShape)
                    {
                        EnableButton(item.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a shape kind to its toolbar button and enables it. Kinds without a case here change
        /// nothing, and no case disables a button.
        /// </summary>
        private void EnableButton(PlanningEditor.DrawLib.Globals.ShapeKind shapeKind)
        {
            switch (shapeKind)
            {
                case ShapeKind.Rectangle:
                    btnRect.IsEnabled = true;
                    break;
                case ShapeKind.Ellipse:
                    btnEllipse.IsEnabled = true;
                    break;
                case ShapeKind.FreeHand:
                    btnFreeHand.IsEnabled = true;
                    break;
                case ShapeKind.Text:
                    btnText.IsEnabled = true;
                    break;
                case ShapeKind.Polyline:
                    btnPolyline.IsEnabled = true;
                    break;
                case ShapeKind.Image:
                    btnImage.IsEnabled = true;
                    break;
                case ShapeKind.ConnectionShape:
                    btnConnectionMode.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Runs on the STA worker thread started by import and reimport. ShowDialog runs the
        /// dialog's modal loop on that thread, so the dialog stays responsive while the UI thread
        /// builds the background. The caller ends it by aborting the thread.
        /// </summary>
        private void ShowWaitDialog()
        {
           
            WaitDialog wait=new WaitDialog();
            wait.ShowDialog();
            wait.Closed += (sender, e) => wait.Dispatcher.InvokeShutdown();
         }

        private void ImportBackGround_Click(object sender, RoutedEventArgs e)
        {
            ApplyBackgroundForSelectedItem(btnImportDxf);
            
            // The thread is created before the try so the catch block can reach it. It is started
            // only after a file has been chosen and passed the in-use check.
            Thread t1 = new Thread(new ThreadStart(ShowWaitDialog));
                       

            try
            {
                // Saved so the working directory can be put back on the in-use path; the file
                // dialog may change Environment.CurrentDirectory.
                String currentDir = Environment.CurrentDirectory;
                BackGroundDrawingArgs bgDrawingArgs = new BackGroundDrawingArgs();

                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                // The filter has two entries: a raster image group and DXF. FilterIndex is
                // 1-based, so isImageDrawing below is true only when the image group is selected.
                openFileDialog1.Filter = " JPEG,GIF,BMP,PNG|*.jpg;*.jpeg;*.gif;*.bmp;*.png|DXF (.dxf)|*.dxf";
                openFileDialog1.DefaultExt = ".jpg";
                if (openFileDialog1.ShowDialog() == true)
                {
                    //if file is in use then do not import
                    if (FileInUse(openFileDialog1.FileName))
                    {
                        // A file that cannot be opened for shared reading is not imported. The
                        // finally block still resets the cursor and moves the highlight to
                        // btnMode.
                        Environment.CurrentDirectory = currentDir;

                        MessageBox.Show(StringResourcesLibrary.IMPORT_IS_FAILED_FILE_IN_USE, StringResourcesLibrary.ERROR);
                        return;
                    }
                    else
                    {
                        isImageDrawing = openFileDialog1.FilterIndex == 1;
                    }

                    Mouse.SetCursor(Cursors.Wait);
                    
                        // WPF windows need an STA thread. IsBackground keeps the wait thread from
                        // holding the process open.
                        t1.SetApartmentState(ApartmentState.STA);
                        t1.IsBackground = true;
                        t1.Start();

                      
                        // The background is built on the UI thread while the wait dialog runs on
                        // the other thread. Any exception here reaches the catch below, which
                        // shows the generic import error.
                        bgDrawingArgs = ConstructBackGroundDrawingArgs(isImageDrawing, openFileDialog1.FileName, maxWidth, maxHeight);
                        parentControl.activeCanvas.BackGroundDrawing = bgDrawingArgs;

                        // The extension is lower-cased before comparing, so ".DXF" also refreshes
                        // the canvas's CAD layer list; image files skip this step.
                        if (Path.GetExtension(openFileDialog1.FileName).ToLower() == ".dxf")
                        {
                            parentControl.activeCanvas.CADLayerList = cadDrawingParser.GetCurrentLayerList();
                        }
                     Mouse.SetCursor(Cursors.Arrow);
                    // Aborting the worker thread is how the wait dialog is closed once the new
                    // background is in place.
                    t1.Abort();
                }
            }
            catch
            {
                // Any failure, in the dialog, FileInUse or construction, ends the wait thread and
                // shows a single generic import error.
                t1.Abort();
                MessageBox.Show(StringResourcesLibrary.IMPORT_FAILED, StringResourcesLibrary.ERROR);
            }
            finally
            {
                // Runs on every exit, including cancel and the in-use return, so the cursor is
                // reset and the highlight returns to btnMode.
                Mouse.SetCursor(Cursors.Arrow);
                ApplyBackgroundForSelectedItem(btnMode);
            }
        }

        /// <summary>
        /// Builds the background description in one of three ways: a raster image, a dynamic DXF
        /// DrawingGroup, or a DXF converted to JPG. It also records the path in the field. The
        /// image and DynamicDXF branches use the fileSource parameter, while JPG conversion uses
        /// the field, which holds the parser's DxfFilePath when the parameter is blank.
        /// </summary>
        private BackGroundDrawingArgs ConstructBackGroundDrawingArgs(bool isImageDrawing, string fileSource, int maxBgWidth, int maxBgHeight)
        {
            if (String.IsNullOrWhiteSpace(fileSource))
            {
                this.fileSource = cadDrawingParser.DxfFilePath;
            }
            else
            {
                this.fileSource = fileSource;
            }

            // The image frame is created lazily and only its Width and Height are read. These are
            // WPF device-independent units, 1/96 inch each, so a 2000-pixel-wide image saved at
            // 192 dpi gives a drawing width of 1000.
            if (isImageDrawing)
            {
                btnDxfLayer.IsEnabled = false;

                    Uri uri = new Uri(fileSource, UriKind.RelativeOrAbsolute);
                    BitmapFrame frame = BitmapFrame.Create(uri, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                    Size imgFileSize = new Size(frame.Width, frame.Height);
                    return new BackGroundDrawingArgs()
                    {
                        DrawingType = BackGroundDrawingArgs.BackGroundType.DynamicAJPEG,
                        Source = fileSource,
                        Parent = parentControl.activeCanvas,
                        UpdateCanvasSize = true,
                        DrawingSize = imgFileSize
                    };
                
            }
            else
            {
                // For a dynamic DXF, the parser renders a DrawingGroup at the canvas's current
                // Scale, within the max bounds. Its size comes from GetCADSize, and the layer
                // button is enabled.
                if (cadDrawingParser.CADDrawingType == CADDrawingType.DynamicDXF)
                {
                    DrawingGroup drwgrp = cadDrawingParser.GetDrawingGroupObject(parentControl.activeCanvas.Scale, fileSource, maxBgWidth, maxBgHeight);
                    Size drawingSize = cadDrawingParser.GetCADSize();
                    btnDxfLayer.IsEnabled = true;
                    return new BackGroundDrawingArgs
                    {
                        DrawingType = BackGroundDrawingArgs.BackGroundType.DynamicADXF,
                        Parent = parentControl.activeCanvas,
                        Source = fileSource,
                        CADdrawingGroup = drwgrp,
                        DrawingSize = drawingSize,
                        UpdateCanvasSize = true
                    };
                }
                else
                {
                    // Otherwise the DXF is converted to a JPG; size is filled in through the ref
                    // argument. Source points to the converted image and SourceDxf keeps the DXF
                    // path, so both stay available to the canvas.
                    Size size = new Size();
                    string convertedImageSource = cadDrawingParser.ConvertToJPG(this.fileSource, ref size);
                    btnDxfLayer.IsEnabled = true;
                    return new BackGroundDrawingArgs()
                    {
                        DrawingType = BackGroundDrawingArgs.BackGroundType.DynamicDXFToJPEG,
                        Source = convertedImageSource,
                        SourceDxf = fileSource,
                        Parent = parentControl.activeCanvas,
                        DrawingSize = size,
                        UpdateCanvasSize = true
                    };
                }
            }
        }

        /// <summary>
        /// Reimport overload: it re-renders the DXF to JPG using only selectedCadLayers. It throws
        /// ApplicationException unless the parser is in ImageDrawing mode, and btnReimport_Click's
        /// catch turns that into the import error.
        /// </summary>
        private BackGroundDrawingArgs ConstructBackGroundDrawingArgs(string fileSource, IList<string> selectedCadLayers)
        {
            if (String.IsNullOrWhiteSpace(fileSource))
            {
                this.fileSource = cadDrawingParser.DxfFilePath;
            }
            else
            {
                this.fileSource = fileSource;
            }

            if (cadDrawingParser.CADDrawingType != CADDrawingType.ImageDrawing)
            {
                throw new ApplicationException("Invalid DrawingType");
            }

            Size size = new Size();
            string convertedImageSource = cadDrawingParser.ConvertToJPG(this.fileSource, ref size, selectedCadLayers);
            btnDxfLayer.IsEnabled = true;
            return new BackGroundDrawingArgs()
            {
                DrawingType = BackGroundDrawingArgs.BackGroundType.DynamicDXFToJPEG,
                Source = convertedImageSource,
                SourceDxf = this.fileSource,
                Parent = parentControl.activeCanvas,
                DrawingSize = size,
                UpdateCanvasSize = true
            };
        }

        /// <summary>
        /// Opens the parser's layer window, anchored to the button that raised the event. If no
        /// window is returned, nothing more happens. In ImageDrawing mode the window's reimport
        /// button is wired to btnReimport_Click. In DynamicDXF mode the background is rebuilt here
        /// after ShowLayerList returns.
        /// </summary>
        private void btnDxfLayer_Click(object sender, RoutedEventArgs e)
        {

            ApplyBackgroundForSelectedItem(btnDxfLayer);

            try
            {
                FrameworkElement parent = sender as FrameworkElement;
                Layerlistwindow layerlistwindow = null;
                if (parent != null)
                {
                    layerlistwindow = cadDrawingParser.InitializeLayerListWindow(parent);
                }

                if (layerlistwindow == null)
                    return;

                if (cadDrawingParser.CADDrawingType == CADDrawingType.ImageDrawing)
                {
                    // A new handler is attached to each window this method gets from
                    // InitializeLayerListWindow.
                    layerlistwindow.btnReimport.Click +=new RoutedEventHandler(btnReimport_Click);
                }

                cadDrawingParser.ShowLayerList(layerlistwindow);

                BackGroundDrawingArgs bgDrawingArgs = new BackGroundDrawingArgs();

                Mouse.SetCursor(Cursors.Wait);

                if (cadDrawingParser.CADDrawingType == CADDrawingType.DynamicDXF)
                {
                    // Rebuilds from the path and image flag saved by the last import, then
                    // refreshes the canvas's layer list.
                    bgDrawingArgs = ConstructBackGroundDrawingArgs(isImageDrawing, fileSource, maxWidth, maxHeight);
                    parentControl.activeCanvas.BackGroundDrawing = bgDrawingArgs;
                    parentControl.activeCanvas.CADLayerList = cadDrawingParser.GetCurrentLayerList();
                }
            }
            finally
            {
                // There is no catch here, so an exception from the layer window or the rebuild
                // reaches the caller once the cursor is reset.
                Mouse.SetCursor(Cursors.Arrow);
            }
        }

        /// <summary>
        /// Re-renders the background from the layers picked in the list. Like import, it aborts
        /// the wait thread and shows an import error if construction throws.
        /// </summary>
        void btnReimport_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor is set and the wait thread started before the try, so the catch and
            // finally blocks can undo both.
            Mouse.SetCursor(Cursors.Wait);

            Thread t1 = new Thread(new ThreadStart(ShowWaitDialog));
            t1.SetApartmentState(ApartmentState.STA);
            t1.IsBackground = true;
            t1.Start();
      
            try
            {
                // Uses the layers picked in the layer window, as exposed by the parser's
                // ImageDrawingSelectedLayerList, and the path saved by the last import.
                BackGroundDrawingArgs bgDrawingArgs = ConstructBackGroundDrawingArgs(fileSource, cadDrawingParser.ImageDrawingSelectedLayerList);

                parentControl.activeCanvas.BackGroundDrawing = bgDrawingArgs;
                // The layer list is read again after the rebuild, so the canvas shows the layers
                // of the new render.
                parentControl.activeCanvas.CADLayerList = cadDrawingParser.GetCurrentLayerList();

                Mouse.SetCursor(Cursors.Arrow);
                t1.Abort();
            }
            catch
            {
                t1.Abort();
                MessageBox.Show(StringResourcesLibrary.IMPORT_FAILED, StringResourcesLibrary.ERROR);
            }
            finally
            {
                Mouse.SetCursor(Cursors.Arrow);
            }
        }

        private void btnClearBackground_Click(object sender, RoutedEventArgs e)
        {
            // Goes through the ShapeFactory singleton rather than the canvas. The current tool
            // highlight is left unchanged.
            ShapeFactory.Instance.ClearBackgroundDrawing();
        }

        private void btnExportDxf_Click(object sender, RoutedEventArgs e)
        {
            // The highlight is on the export button while the save dialog is open and returns to
            // btnMode afterwards, whether the user saves or cancels.
            ApplyBackgroundForSelectedItem(btnExportDxf);
            String currentDir = Environment.CurrentDirectory;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = " JPEG|*.jpg;*.jpeg;";
            saveFileDialog1.DefaultExt = ".jpg";
            if (saveFileDialog1.ShowDialog() == true)
            {
                // Zoom is set to 100 percent through the bird's-eye view before export.
                // ExportToJpeg gets a Uri built from the full path the dialog returns.
                parentControl.birdsEyeView.CanvasZoomPercentage = 100;
                parentControl.activeCanvas.ExportToJpeg(new Uri(saveFileDialog1.FileName));
            }
            ApplyBackgroundForSelectedItem(btnMode);
        }

        /// <summary>
        /// Opens the file for reading while allowing others to read. An IOException, such as from
        /// another process holding write access, counts as in use and returns true.
        /// FileNotFoundException derives from IOException, so a missing file also returns true.
        /// Other exceptions, such as UnauthorizedAccessException, go to the caller's catch.
        /// </summary>
        private bool FileInUse(string path)
        {
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    fs.Close();
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Sorts the shape types into the combos by the kinds each one supports. A type listing
        /// Rectangle and Image appears in both the drawing and the image combo. Contains checks
        /// keep each type, and the ALL entry, from being added twice across repeated calls. Null or
        /// empty input adds nothing and disables the empty combos below.
        /// </summary>
        internal void LoadShapeTypes(IList<ShapeType> shapeTypes)
        {
            string all = StringResourcesLibrary.ALL;

            if (shapeTypes != null)
            {
                foreach (var shapeType in shapeTypes)
                {
                    // The ALL entry is added inside the loop, so it appears only when at least one
                    // shape type is given, and always as the first search item.
                    if (!cmbSearchBy.Items.Contains(all))
                    {
                        cmbSearchBy.Items.Add(all);
                    }

                    // A type that lists no kinds at all is added to no combo, not even the search
                    // combo.
                    foreach (KeyValuePair<ShapeKind, ShapeArgs> item in shapeType.SupportedShapes)
                    {
                        if (!cmbSearchBy.Items.Contains(shapeType))
                        {
                            cmbSearchBy.Items.Add(shapeType);
                        }

                        switch (item.Key)
                        {
                            case ShapeKind.Rectangle:
                            case ShapeKind.Ellipse:
                            case ShapeKind.FreeHand:
                            case ShapeKind.Polyline:
                            case ShapeKind.Text:
                                if (!cmbDrawingShapeObjects.Items.Contains(shapeType))
                                {
                                    cmbDrawingShapeObjects.Items.Add(shapeType);
                                }
                                break;
                            case ShapeKind.Image:
                                if (!cmbImageShapeObjects.Items.Contains(shapeType))
                                {
                                    cmbImageShapeObjects.Items.Add(shapeType);
                                }
                                break;
                            case ShapeKind.ConnectionShape:
                                if (!cmbConnectionShapeObjects.Items.Contains(shapeType))
                                {
                                    cmbConnectionShapeObjects.Items.Add(shapeType);
                                }
                                break;
                        }
                    }
                }
            }

            // With no drawing types, the combo and the rectangle, ellipse, freehand and polyline
            // buttons are turned off.
            if (cmbDrawingShapeObjects.Items.Count == 0)
            {
                cmbDrawingShapeObjects.IsEnabled = false;
                btnRect.IsEnabled = false;
                btnEllipse.IsEnabled = false;
                btnFreeHand.IsEnabled = false;
                btnPolyline.IsEnabled = false;
            }
            else
            {
                // Choosing the first item raises SelectionChanged when the index actually changes,
                // for example from -1. Its handler then sets Select mode and enables that type's
                // buttons.
                cmbDrawingShapeObjects.SelectedIndex = 0;
            }

            if (cmbImageShapeObjects.Items.Count == 0)
            {
                cmbImageShapeObjects.IsEnabled = false;
                btnImage.IsEnabled = false;
            }
            else
            {
                // Same for images: selecting the first item runs
                // cmbImageShapeObjects_SelectionChanged, which decides whether btnImage is
                // enabled.
                cmbImageShapeObjects.SelectedIndex = 0;
            }

            if (cmbConnectionShapeObjects.Items.Count == 0)
            {
                cmbConnectionShapeObjects.IsEnabled = false;
                btnConnectionMode.IsEnabled = false;
            }
            else
            {
                // Same for connections; the selection handler enables btnConnectionMode when the
                // first type lists ConnectionShape.
                cmbConnectionShapeObjects.SelectedIndex = 0;
            }

            // The search combo is empty only when no shape type was given, because ALL is added
            // together with the first type.
            if (cmbSearchBy.Items.Count == 0)
            {
                cmbSearchBy.IsEnabled = false;
            }
            else
            {
                cmbSearchBy.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Applies the background for selected item. 
        /// </summary>
        /// <param name="current">The current.</param>
        private void ApplyBackgroundForSelectedItem(Button current)
        {
            // Marks current with an OrangeRed border, then clears the border and background of
            // every other Button in DefaultToolBar. Buttons held in other containers are not reset
            // by this loop.
            current.Background = Brushes.Transparent;
            current.BorderBrush = Brushes.OrangeRed;
            foreach (object item in DefaultToolBar.Items)
            {
                if (item is Button)
                {
                    // Compared by reference, so the button just marked keeps its border.
                    if (item != current)
                    {
                        ((Button)item).Background = Brushes.Transparent;
                        ((Button)item).BorderBrush = Brushes.Transparent;
                    }
                }
            }
        }
    }
}

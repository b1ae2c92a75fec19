using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using CADWPFAdapter;

namespace PlanningEditor
{
    public partial class Layerlistwindow : Window
    {
        #region Memeber
        /// <summary>
        /// the layers from CAD files
        /// </summary>
        public Dictionary<string, CADLayerInfo> displayCADLayers;
        /// <summary>
        /// the kind of drawing whose layers are shown
        /// </summary>
        private CADDrawingType drawingTypeSelected;
        /// <summary>
        /// the layers from image files, key for layer name, value for layer visibility
        /// </summary>
        private Dictionary<string, bool> imageDrawingLayerList;
        /// <summary>
        /// to record the list of which one will be used for updating
        /// </summary>
        private List<UpdateLayerStatus> list = new List<UpdateLayerStatus>();
        /// <summary>
        /// to indicate if "selectall" checkbox should be checked or not
        /// </summary>
        private bool SelectAllStatus = true;
        /// <summary>
        /// contains the layer name and visibility status for that single layer
        /// </summary>
        private CADLayerArgs args = new CADLayerArgs();
        #endregion Memeber

        #region Event
        /// <summary>
        /// Event that is fired when the user toggles the visibility of a layer
        /// </summary>
        public event EventHandler<CADLayerArgs> LayerStateChanged;
        #endregion Event

        #region Constructor

        /// <summary>
        /// Constructor for VectorDrawing
        /// </summary>
        /// <param name="cadLayers"></param>
        public Layerlistwindow(Dictionary<string, CADLayerInfo> cadLayers)
        {
            // InitializeComponent has to run first, because Localize and the btnReimport line
            // below use the named controls it creates.
            this.InitializeComponent();
            drawingTypeSelected = CADDrawingType.VectorDrawing;
            displayCADLayers = new Dictionary<string, CADLayerInfo>();
            // The caller's dictionary is stored by reference, so the LayerStatus changes made by
            // the handlers here land in the caller's CADLayerInfo objects.
            displayCADLayers = cadLayers;
            Localize();

            // The re-import button is only shown for image drawings.
            this.btnReimport.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Constructor for ImageDrawing
        /// </summary>
        /// <param name="imageDrawingLayerList"></param>
        public Layerlistwindow(Dictionary<string, bool> imageDrawingLayerList)
        {
            this.InitializeComponent();
            drawingTypeSelected = CADDrawingType.ImageDrawing;
            // Held by reference, so the visibility changes written here are seen by the caller's
            // dictionary.
            this.imageDrawingLayerList = imageDrawingLayerList;
            Localize();

            this.btnReimport.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Changes the control descriptions to Culture specific string
        /// </summary>
        void Localize()
        {
            selectAll.Content = StringResourcesLibrary.SELECTALL;
            btnReimport.Content = StringResourcesLibrary.RE_IMPORT;
        }

        #endregion Constructor

        #region Methods


        #region EventFiring
        /// <summary>
        /// Fires the event - LayerStateChanged
        /// </summary>
        /// <param name="e"></param>
        void FireEvent(CADLayerArgs e)
        {
            // Nothing is raised when no one subscribes, so a layer toggle then only changes the
            // stored status.
            if (LayerStateChanged != null)
            {
                LayerStateChanged(this, e);
            }
        }
        #endregion EventFiring

        #region EventHandlers
        /// <summary>
        /// get the layer names from the list passed in , and bind the layer names
        /// to the ListView -- checkedListView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (drawingTypeSelected == CADDrawingType.VectorDrawing)
            {
                // The list is only filled here, so a second Loaded would add every layer again.
                foreach (KeyValuePair<string, CADLayerInfo> keyValuePair in displayCADLayers)
                {
                    list.Add(new UpdateLayerStatus()
                    {
                        Name = keyValuePair.Value.LayerName,
                        Active = keyValuePair.Value.LayerStatus
                    });

                    // One hidden layer is enough to leave "select all" unchecked. An empty
                    // dictionary leaves it checked.
                    if (keyValuePair.Value.LayerStatus == false)
                    {
                        SelectAllStatus = false;
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<string, bool> keyValuePair in imageDrawingLayerList)
                {
                    list.Add(new UpdateLayerStatus()
                    {
                        Name = keyValuePair.Key,
                        Active = keyValuePair.Value
                    });

                    // Update CheckAll checkbox based on the list. If any one layer is false, all should be unchecked/false
                    if (keyValuePair.Value == false)
                    {
                        SelectAllStatus = false;
                    }
                }
            }
            // The ListView binds to this list through ItemsSource="{Binding}", so the items must
            // be in the list before it becomes the DataContext.
            this.DataContext = list;

            selectAll.IsChecked = SelectAllStatus;
        }

        /// <summary>
        /// uncheck the selectAll check box when one item is unchecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUncheckItem(object sender, RoutedEventArgs e)
        {
            // Any CheckBox unchecked inside the ListView bubbles up to here and clears "select
            // all". The list entries themselves are not changed.
            this.selectAll.IsChecked = false;
            this.SelectAllStatus = false;
        }

        /// <summary>
        /// select all or unselect all
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectAllChanged(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so the null (indeterminate) state falls into the
            // "unselect all" branch.
            if (this.selectAll.IsChecked != null && this.selectAll.IsChecked.Value == true)
            {
                // Selecting every row also raises SelectionChanged for the newly added rows, so
                // those handlers run before the loop below.
                this.checkedListView.SelectAll();
                this.SelectAllStatus = true;

                // update status
                if (drawingTypeSelected == CADDrawingType.VectorDrawing)
                {
                    // One event is raised per layer, using the dictionary key as the layer name.
                    // The same args object is reused, so a subscriber that keeps a reference sees
                    // only the last layer.
                    foreach (KeyValuePair<string, CADLayerInfo> keyValuePair in displayCADLayers)
                    {
                        /// assign the value of the layer name and layer visibility before calling FireEvent
                        this.args.LayerName = keyValuePair.Key;
                        this.args.Visible = true;

                        FireEvent(this.args);
                    }
                }
                // Only rows that are currently selected are switched on here.
                foreach (var item in checkedListView.SelectedItems)
                {
                    (item as UpdateLayerStatus).Active = true;
                }
            }
            else
            {
                // After UnselectAll the SelectedItems collection is empty, so the loop below
                // goes over every row instead.
                this.checkedListView.UnselectAll();
                this.SelectAllStatus = false;

                // update status
                if (drawingTypeSelected == CADDrawingType.VectorDrawing)
                {
                    foreach (KeyValuePair<string, CADLayerInfo> keyValuePair in displayCADLayers)
                    {
                        /// assign the value of the layer name and layer visibility before calling FireEvent
                        this.args.LayerName = keyValuePair.Key;
                        this.args.Visible = false;

                        FireEvent(this.args);
                    }
                }
                foreach (var item in checkedListView.Items)
                {
                    (item as UpdateLayerStatus).Active = false;
                }
            }
        }

        /// <summary>
        /// close windows when pressing "Esc"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        ///  hide window when moving the mouse out
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// get the removed item or added item , then update their status
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Removals are checked before additions. If one change both removes and adds rows,
            // only the removed rows are handled. The event is still raised at the end, even
            // when both lists are empty.
            if (e.RemovedItems != null && e.RemovedItems.Count > 0)
            {
                for (int i = 0; i < e.RemovedItems.Count; i++)
                {
                this.args.LayerName = ((UpdateLayerStatus)e.RemovedItems[i]).Name;
                this.args.Visible = false;

                this.SelectAllStatus = false;

                if (drawingTypeSelected == CADDrawingType.VectorDrawing)
                {
                    // For vector drawings the dictionary key is compared with the row's Name,
                    // which was filled from LayerName in Window_Loaded. When the two differ, no
                    // entry changes.
                    foreach (KeyValuePair<string, CADLayerInfo> keyValuePair in displayCADLayers)
                    {
                        if (keyValuePair.Key == this.args.LayerName)
                        {
                            keyValuePair.Value.LayerStatus = this.args.Visible;
                        }
                    }
                }
                else if (drawingTypeSelected == CADDrawingType.ImageDrawing)
                {
                    // The key is only written after the loop ends. Changing a Dictionary while it
                    // is being enumerated throws InvalidOperationException.
                    string tmpKey = null;
                    foreach (KeyValuePair<string, bool> item in imageDrawingLayerList)
                    {
                        if (item.Key == args.LayerName)
                        {
                            tmpKey = item.Key;
                            break;
                        }
                    }

                    // change it when found
                    if (tmpKey != null)
                    {
                        imageDrawingLayerList[tmpKey] = args.Visible;
                    }
                }

                // Every removed row but the last is reported here; the last is reported below.
                if (i < e.RemovedItems.Count - 1)
                {
                    FireEvent(args);
                }
                }
            }
            else if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                for (int i = 0; i < e.AddedItems.Count; i++)
                {
                this.args.LayerName = ((UpdateLayerStatus)e.AddedItems[i]).Name;
                this.args.Visible = true;

                this.SelectAllStatus = true;

                // update status
                if (drawingTypeSelected == CADDrawingType.VectorDrawing)
                {
                    foreach (KeyValuePair<string, CADLayerInfo> keyValuePair in displayCADLayers)
                    {
                        if (keyValuePair.Key == this.args.LayerName)
                        {
                            keyValuePair.Value.LayerStatus = this.args.Visible;
                        }
                    }
                }
                else if (drawingTypeSelected == CADDrawingType.ImageDrawing)
                {
                    string tmpKey = null;
                    foreach (KeyValuePair<string, bool> item in imageDrawingLayerList)
                    {
                        if (item.Key == args.LayerName)
                        {
                            tmpKey = item.Key;
                            break;
                        }
                    }

                    // change it when found
                    if (tmpKey != null)
                    {
                        imageDrawingLayerList[tmpKey] = args.Visible;
                    }
                }

                // Every added row but the last is reported here; the last is reported below.
                if (i < e.AddedItems.Count - 1)
                {
                    FireEvent(args);
                }
                }
            }

            // This also runs when neither branch matched, and it then raises again whatever the
            // shared args object last held.
            FireEvent(args);
        }

        private void checkbox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;

            // The layer name is taken from the CheckBox's displayed content, which is bound to the
            // row's Name.
            if (box.Content != null)
            {
                this.args.LayerName = box.Content.ToString();
                this.args.Visible = true;

                this.SelectAllStatus = true;

                if (drawingTypeSelected == CADDrawingType.VectorDrawing)
                {
                    foreach (KeyValuePair<string, CADLayerInfo> keyValuePair in displayCADLayers)
                    {
                        if (keyValuePair.Key == this.args.LayerName)
                        {
                            keyValuePair.Value.LayerStatus = this.args.Visible;
                        }
                    }
                }
                else if (drawingTypeSelected == CADDrawingType.ImageDrawing)
                {
                    string tmpKey = null;
                    foreach (KeyValuePair<string, bool> item in imageDrawingLayerList)
                    {
                        if (item.Key == args.LayerName)
                        {
                            tmpKey = item.Key;
                            break;
                        }
                    }

                    // change it when found
                    if (tmpKey != null)
                    {
                        imageDrawingLayerList[tmpKey] = args.Visible;
                    }
                }

                // The IsChecked binding on Active can raise Checked/Unchecked when Active changes.
                // In that case this fires a layer event as well.
                FireEvent(args);
            }
        }

        private void checkbox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;

            if (box.Content != null)
            {
                this.args.LayerName = box.Content.ToString();
                this.args.Visible = false;

                this.SelectAllStatus = false;

                if (drawingTypeSelected == CADDrawingType.VectorDrawing)
                {
                    foreach (KeyValuePair<string, CADLayerInfo> keyValuePair in displayCADLayers)
                    {
                        if (keyValuePair.Key == this.args.LayerName)
                        {
                            keyValuePair.Value.LayerStatus = this.args.Visible;
                        }
                    }
                }
                else if (drawingTypeSelected == CADDrawingType.ImageDrawing)
                {
                    string tmpKey = null;
                    foreach (KeyValuePair<string, bool> item in imageDrawingLayerList)
                    {
                        if (item.Key == args.LayerName)
                        {
                            tmpKey = item.Key;
                            break;
                        }
                    }

                    // change it when found
                    if (tmpKey != null)
                    {
                        imageDrawingLayerList[tmpKey] = args.Visible;
                    }
                }

                FireEvent(args);
            }
        }
        /// <summary>
        /// The window is only hidden, not closed, so the same instance and its list can be shown
        /// again. No re-import happens in this window.
        /// </summary>
        private void btnReimport_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }
        #endregion EventHandlers

        #endregion Methods


    }

    /// <summary>
    /// Event arguements containing the layer information and visibility/loading status
    /// </summary>
    public class CADLayerArgs : EventArgs
    {
        /// <summary>
        /// name of the CAD layer
        /// </summary>
        public string LayerName = string.Empty;
        /// <summary>
        /// visibility/loading status
        /// </summary>
        public bool Visible = false;

    }
}

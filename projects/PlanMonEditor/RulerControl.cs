/*
 * Builds the plan editor's WinForms host around one EditorControl. The constructor creates the
 * tool strip, two 20-pixel rulers and the editor, and wires each button to a mode change, a zoom
 * step, a fit or the background dialog. The framework then calls Connect, Localize and Initialize,
 * and forwards entity events, selection, colour and toolbar requests, most of which pass straight
 * to the editor. Zooming, fitting and loading a background all end in Zoom or LoadBackground,
 * which resize or repaint the editor and then repaint the rulers. Each ruler paint reads the
 * editor's zoom level and scroll position and the custom scale fields, so those values are shared
 * state between the rulers and the editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using DXFImport;

namespace ToolFramework
{
    /// <summary>
    /// Host of the plan editor: a tool strip and the rulers around the EditorControl. It holds
    /// the settings the editor reads (lock mode, shown layers, ruler scale), loads the plan's
    /// background, a picture or a DXF drawing, and is the editor the framework opens
    /// (IPlanMonEditor).
    /// </summary>
    public class RulerControl : UserControl, IPlanMonEditor
    {
        /// <summary>
        /// Created in the constructor and never replaced, so every member below uses it without a
        /// null check.
        /// </summary>
        public EditorControl m_objEditorCtrl;
        internal ToolStrip m_objToolStrip;
        private Panel m_objHorizontalRuler;
        private Panel m_objVerticalRuler;

        /// <summary>
        /// Set by LoadBackground once either kind of file has loaded; nothing in this class clears
        /// it.
        /// </summary>
        public bool m_blnIsImageLoaded;
        /// <summary>
        /// Filled from the rule given to Connect; stays empty when Connect gets no rule, and is
        /// passed on to the editor's Connect either way.
        /// </summary>
        public string m_strViewName = string.Empty;
        /// <summary>Ruler scale: m_fltCustomPx pixels are m_fltCustomStep units of m_strCustomUnit.</summary>
        public float m_fltCustomPx = 100;
        /// <summary>
        /// With the defaults, 100 pixels at zoom 1 make one step of 1 m, so DrawRuler puts a tick
        /// every 100 pixels and labels them 0, 1, 2 and so on.
        /// </summary>
        public float m_fltCustomStep = 1;
        public string m_strCustomUnit = "m";
        /// <summary>Paths of the DXF background, one per layer, at zoom 1.</summary>
        public IList<Utilities.GraphicsPathObject> _graphicsPathList;

        /// <summary>
        /// Entity given to Connect; GetParentEntity returns it unchanged.
        /// </summary>
        private Entity m_objEditorEntity;
        /// <summary>
        /// Set by Localize; while it is null, Find uses the literal "ALL".
        /// </summary>
        private ResourceManager m_objRM;
        /// <summary>
        /// Unit names used only by GetUnits, AddUnit and RemoveUnit; AddUnit keeps them free of
        /// empty names and duplicates, in the order they were added.
        /// </summary>
        private List<string> m_lstUnits = new List<string>();
        /// <summary>
        /// Only stored: setting LockMode, unlike ShowEditorLayers, triggers no repaint.
        /// </summary>
        private EntityLockMode m_enmLockMode = EntityLockMode.None;
        private EditorLayers m_enmShowEditorLayers = EditorLayers.All;

        public RulerControl()
        {
            // Every item gets a Name because GetToolbarItems, Hide/ShowToolbarItem and the name
            // searches in EnableDisableColorToolBar and EnableDisableRotate find items by that
            // name.
            m_objToolStrip = new ToolStrip();
            m_objToolStrip.Name = "m_objToolStrip";
            AddTool("m_tsBtnSelect", "Select", delegate { SetToDefaultMode(); });
            AddTool("m_tsBtnShape", "Zone", delegate { m_objEditorCtrl.CurrentMode = EditorControl.enmMode.SectionMode; });
            AddTool("m_tsBtnConnection", "Connect", delegate { m_objEditorCtrl.CurrentMode = EditorControl.enmMode.ConnectionMode; });
            AddTool("m_tsBtnRotate", "Rotate", delegate { m_objEditorCtrl.CurrentMode = EditorControl.enmMode.RotationMode; });
            // Each press multiplies or divides the current zoom by 1.25, e.g. 1 becomes 1.25 and
            // then 1.5625, and one Zoom - from 1.25 returns to 1.
            AddTool("m_tsBtnZoomIn", "Zoom +", delegate { Zoom(m_objEditorCtrl.Fzoomlevel * 1.25f); });
            AddTool("m_tsBtnZoomOut", "Zoom -", delegate { Zoom(m_objEditorCtrl.Fzoomlevel / 1.25f); });
            AddTool("m_tsBtnFit", "Fit", delegate { AutoFit(); });
            AddTool("m_tsBtnBackground", "Background...", delegate { ImportBackground(); });
            ToolStripLabel objSearchLabel = new ToolStripLabel("Search:");
            objSearchLabel.Name = "m_lblSearchMessage";
            m_objToolStrip.Items.Add(objSearchLabel);
            ToolStripTextBox objSearchBox = new ToolStripTextBox();
            objSearchBox.Name = "m_tsTxtSearch";
            // Only the Enter key starts a search; the box is captured by the handler, so its text
            // is read at that moment.
            objSearchBox.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) Find(objSearchBox.Text); };
            m_objToolStrip.Items.Add(objSearchBox);
            m_objHorizontalRuler = new Panel();
            m_objHorizontalRuler.Height = 20;
            m_objHorizontalRuler.Dock = DockStyle.Top;
            m_objHorizontalRuler.Paint += new PaintEventHandler(HorizontalRuler_Paint);
            m_objVerticalRuler = new Panel();
            m_objVerticalRuler.Width = 20;
            m_objVerticalRuler.Dock = DockStyle.Left;
            m_objVerticalRuler.Paint += new PaintEventHandler(VerticalRuler_Paint);
            // The editor gets a back-reference to this host before it is added to the controls.
            m_objEditorCtrl = new EditorControl();
            m_objEditorCtrl.Dock = DockStyle.Fill;
            m_objEditorCtrl.m_objRulerCtrl = this;
            // The rulers draw from the scroll position, so they must repaint whenever the editor
            // scrolls.
            m_objEditorCtrl.Scroll += delegate { RefreshRulers(); };
            // WinForms docks the last added control first, so adding the Fill editor first and the
            // tool strip last puts the tool strip on top, the horizontal ruler under it across the
            // full width, the vertical ruler at the left below that, and the editor in the rest.
            this.Controls.Add(m_objEditorCtrl);
            this.Controls.Add(m_objVerticalRuler);
            this.Controls.Add(m_objHorizontalRuler);
            this.Controls.Add(m_objToolStrip);
            this.Name = "RulerControl";
            this.Size = new Size(800, 600);
        }

        /// <summary>
        /// Appends a named button with the given click handler, so buttons appear in the order of
        /// the constructor's calls.
        /// </summary>
        private void AddTool(string strName, string strText, System.EventHandler objClick)
        {
            ToolStripButton objButton = new ToolStripButton(strText);
            objButton.Name = strName;
            objButton.Click += objClick;
            m_objToolStrip.Items.Add(objButton);
        }

        /// <summary>
        /// Stores the zoom and sizes the scroll area to m_objBmpEditor times the zoom, e.g. 1000 by
        /// 800 at zoom 1.25 gives 1250 by 1000; with no bitmap, only the zoom changes before the
        /// repaint.
        /// </summary>
        private void Zoom(float fltZoom)
        {
            m_objEditorCtrl.Fzoomlevel = fltZoom;
            if (m_objEditorCtrl.m_objBmpEditor != null)
                m_objEditorCtrl.AutoScrollMinSize = new Size((int)(m_objEditorCtrl.m_objBmpEditor.Width * fltZoom), (int)(m_objEditorCtrl.m_objBmpEditor.Height * fltZoom));
            m_objEditorCtrl.Invalidate();
            RefreshRulers();
        }

        /// <summary>
        /// The dialog filter only limits what is offered; LoadBackground chooses the loader by the
        /// .dxf extension alone.
        /// </summary>
        private void ImportBackground()
        {
            using (OpenFileDialog objDialog = new OpenFileDialog())
            {
                objDialog.Filter = "Plan (*.dxf;*.jpg;*.bmp;*.png)|*.dxf;*.jpg;*.jpeg;*.bmp;*.png";
                if (objDialog.ShowDialog(this) == DialogResult.OK)
                    LoadBackground(objDialog.FileName);
            }
        }

        public EntityLockMode LockMode
        {
            get { return m_enmLockMode; }
            set { m_enmLockMode = value; }
        }

        public EditorLayers ShowEditorLayers
        {
            get { return m_enmShowEditorLayers; }
            // A change of shown layers repaints the editor at once.
            set { m_enmShowEditorLayers = value; m_objEditorCtrl.Invalidate(); }
        }

        public bool RulerVisible
        {
            get { return m_objHorizontalRuler.Visible; }
            // Both rulers share one visibility, and the getter reports the horizontal one's.
            set { m_objHorizontalRuler.Visible = value; m_objVerticalRuler.Visible = value; }
        }

        /// <summary>
        /// Draws the plan's zones, devices and connections once the editor is connected.
        /// </summary>
        public bool Initialize()
        {
            m_objEditorCtrl.LoadEditorEntities();
            return true;
        }

        public void SetToDefaultMode()
        {
            m_objEditorCtrl.CurrentMode = EditorControl.enmMode.DefaultMode;
            m_objEditorCtrl.SetCursor(Cursors.Default);
        }

        /// <summary>
        /// The colour tools act on a selection: they are enabled while something is selected.
        /// </summary>
        public void EnableDisableColorToolBar()
        {
            // Items are matched by a case-insensitive "Color" anywhere in their Name, so items
            // added later through AddToolbarItem with such a name are switched too.
            bool blnSelected = m_objEditorCtrl.m_arlstListOfSelectedEntities.Count > 0;
            foreach (ToolStripItem objItem in m_objToolStrip.Items)
                if (objItem.Name.IndexOf("Color", StringComparison.OrdinalIgnoreCase) != -1)
                    objItem.Enabled = blnSelected;
        }

        /// <summary>
        /// Rotation applies to one selected zone at a time.
        /// </summary>
        public void EnableDisableRotate()
        {
            // True only for exactly one selected entity that is a Partition; a single device or a
            // multiple selection disables the matched items. Matching "Rotat" catches
            // m_tsBtnRotate and any added item named that way.
            bool blnOneZone = m_objEditorCtrl.m_arlstListOfSelectedEntities.Count == 1 && m_objEditorCtrl.m_arlstListOfSelectedEntities[0] is Partition;
            foreach (ToolStripItem objItem in m_objToolStrip.Items)
                if (objItem.Name.IndexOf("Rotat", StringComparison.OrdinalIgnoreCase) != -1)
                    objItem.Enabled = blnOneZone;
        }

        #region IPlanMonEditor

        public void Connect(Entity objEntity, IToolInfrastructure objIToolInfrastructure, EditorRules objRule)
        {
            m_objEditorEntity = objEntity;
            if (objRule != null)
            {
                // With a rule, its source view replaces the view name; without one, the current
                // value, initially empty, is passed on.
                m_strViewName = objRule.m_strSourceView;
                // the rule's features switch the editor's abilities on, as for the graphical editor
                if (!string.IsNullOrEmpty(objRule.m_strFeatures))
                {
                    // Entries are lowered but not trimmed, so a space next to a comma leaves that
                    // entry unmatched; unknown entries are ignored, and nothing here switches a
                    // feature off.
                    foreach (string strFeature in objRule.m_strFeatures.Split(','))
                    {
                        switch (strFeature.ToLower())
                        {
                            case "allowdragdrop":
                                m_objEditorCtrl.m_objFeatures.m_bAllowDragDrop = true;
                                break;
                            case "allowcanvasfreeze":
                                m_objEditorCtrl.m_objFeatures.m_bAllowCanvasFreeze = true;
                                break;
                        }
                    }
                }
            }
            // The feature flags are set before this call, so they are already in place when the
            // editor's Connect runs.
            m_objEditorCtrl.Connect(objIToolInfrastructure, objEntity, m_strViewName);
            // the zone tool draws entities of the type the rules name Partition
            int intPartitionTypeCode;
            // The rules manager gives the code as a string; when it is not an integer, the
            // editor's partition type code keeps its current value.
            if (int.TryParse(objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr().GetEntityNameCode("Partition"), out intPartitionTypeCode))
                m_objEditorCtrl.m_intPartitionEntityTypeCode = intPartitionTypeCode;
        }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // Kept so that Find can look up the localized "ALL" label.
            m_objRM = objRM;
            m_objEditorCtrl.Localize(objCultureInfo, objRM);
        }

        public bool Uninitialize()
        {
            m_objEditorCtrl.UnSubscribeShowProperties();
            return true;
        }

        /// <summary>
        /// Framework events on the plan entity's children reach the editor's handlers.
        /// </summary>
        public void EventHandler(object sender, EntityEventArgs args)
        {
            // A null args is ignored; event names not listed fall through the switch and do
            // nothing.
            if (args == null)
                return;
            switch (args.EventName)
            {
                case "EntityAddedBegin": m_objEditorCtrl.EntityAddedBeginEvent(sender, args); break;
                case "EntityAdded": m_objEditorCtrl.EntityAdded_Editor(sender, args); break;
                case "EntityRemovedBegin": m_objEditorCtrl.EntityRemovedBeginEvent(sender, args); break;
                case "EntityRemoved": m_objEditorCtrl.EntityRemoved_Editor(sender, args); break;
                case "EntityReplaced": m_objEditorCtrl.EntityReplaced_Editor(sender, args); break;
                case "PasteCompleted": m_objEditorCtrl.PasteCompleted(sender, args); break;
                case "PropertyValueChanged": m_objEditorCtrl.PropertyValueChanged(sender, args); break;
            }
        }

        public EntityEventArgs GetContext()
        {
            return m_objEditorCtrl.CurrentContext;
        }

        public string GetCurrentEvent()
        {
            // Empty string when the editor has no current context.
            return m_objEditorCtrl.CurrentContext != null ? m_objEditorCtrl.CurrentContext.EventName : string.Empty;
        }

        public void SelectEntity(Entity objEntity, enmSelectInfoType enmInfoType)
        {
            m_objEditorCtrl.SelectEntity(objEntity, enmInfoType);
        }

        public void SelectAll()
        {
            m_objEditorCtrl.SelectAll();
        }

        public void Rename(Entity objEntity)
        {
            m_objEditorCtrl.DoRefresh();
        }

        /// <summary>
        /// Finds and selects the plan objects whose name (or search property) matches, among all
        /// entity types.
        /// </summary>
        public void Find(string strValue)
        {
            // The entity-type filter is the resource string for "ALL", or the literal "ALL" before
            // Localize has run.
            m_objEditorCtrl.Search(strValue, m_objRM != null ? m_objRM.GetString("ALL") : "ALL");
        }

        public void Replace(string strOldValue, string strNewValue)
        {
        }

        public void RefreshView()
        {
            m_objEditorCtrl.DoRefresh();
        }

        public bool SetEntityBackColor(string strEntityGUID, string strBackColor)
        {
            // Returns false when no shape has this GUID, and nothing is changed.
            BaseShape objShape = m_objEditorCtrl.GetShape(strEntityGUID);
            if (objShape == null)
                return false;
            // The back colour goes to the border colour, and for a Partition also to its body
            // colour; the string is read as a known colour name by Color.FromName.
            objShape.m_cBorderColor = Color.FromName(strBackColor);
            if (objShape is Partition)
                ((Partition)objShape).m_cBodyColor = objShape.m_cBorderColor;
            m_objEditorCtrl.Invalidate();
            return true;
        }

        public bool SetEntityForeColor(string strEntityGUID, string strForeColor)
        {
            BaseShape objShape = m_objEditorCtrl.GetShape(strEntityGUID);
            if (objShape == null)
                return false;
            objShape.m_cTextColor = Color.FromName(strForeColor);
            m_objEditorCtrl.Invalidate();
            return true;
        }

        public Entity GetParentEntity()
        {
            return m_objEditorEntity;
        }

        public void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails)
        {
            m_objEditorCtrl.ContextMenuItem(Sender, objMenuDetails);
        }

        public void Locate(EntityCollection objEntityCollection, Entity objParentEntity)
        {
            m_objEditorCtrl.Search(objEntityCollection, objParentEntity);
        }

        public Bitmap GetBitMap()
        {
            return m_objEditorCtrl.GetPlanBitmap();
        }

        public bool AddCircleToEditor(string strUniqueName, RectangleF objRectF, Color objBorderColor, Color objFillColor)
        {
            // Circles and rectangles live in separate lists, so one unique name can be used once
            // in each.
            return AddPluginShape(m_objEditorCtrl.m_objHtPlugInCircles, strUniqueName, objRectF, objBorderColor, objFillColor);
        }

        public bool RemoveCircleFromEditor(string strUniqueName)
        {
            return RemovePluginShape(m_objEditorCtrl.m_objHtPlugInCircles, strUniqueName);
        }

        public bool ClearCircles()
        {
            m_objEditorCtrl.m_objHtPlugInCircles.Clear();
            m_objEditorCtrl.Invalidate();
            return true;
        }

        public bool AddRectangleToEditor(string strUniqueName, RectangleF objRectF, Color objBorderColor, Color objFillColor)
        {
            return AddPluginShape(m_objEditorCtrl.m_objHtPlugInRectangles, strUniqueName, objRectF, objBorderColor, objFillColor);
        }

        public bool RemoveRectangleFromEditor(string strUniqueName)
        {
            return RemovePluginShape(m_objEditorCtrl.m_objHtPlugInRectangles, strUniqueName);
        }

        public bool ClearRectangles()
        {
            m_objEditorCtrl.m_objHtPlugInRectangles.Clear();
            m_objEditorCtrl.Invalidate();
            return true;
        }

        /// <summary>
        /// Add-or-replace by unique name: an existing entry with the name is removed first, so a
        /// name appears at most once per list and the new shape goes to the end. Always returns
        /// true.
        /// </summary>
        private bool AddPluginShape(System.Collections.ArrayList objList, string strUniqueName, RectangleF objRectF, Color objBorderColor, Color objFillColor)
        {
            RemovePluginShape(objList, strUniqueName);
            PluginShape objShape = new PluginShape();
            objShape.m_strUniqueName = strUniqueName;
            objShape.m_objRectF = objRectF;
            objShape.m_objBorderColor = objBorderColor;
            objShape.m_objFillColor = objFillColor;
            objList.Add(objShape);
            m_objEditorCtrl.Invalidate();
            return true;
        }

        /// <summary>
        /// Linear, case-sensitive search by exact name. It removes the first match only, which
        /// under AddPluginShape's rule is the only one, and repaints only when something was
        /// removed.
        /// </summary>
        private bool RemovePluginShape(System.Collections.ArrayList objList, string strUniqueName)
        {
            for (int intIndex = 0; intIndex < objList.Count; intIndex++)
            {
                if (((PluginShape)objList[intIndex]).m_strUniqueName == strUniqueName)
                {
                    objList.RemoveAt(intIndex);
                    m_objEditorCtrl.Invalidate();
                    return true;
                }
            }
            return false;
        }

        public string[] GetToolbarItems()
        {
            // Names are returned in toolbar order, including items added through AddToolbarItem.
            string[] strItems = new string[m_objToolStrip.Items.Count];
            for (int intIndex = 0; intIndex < strItems.Length; intIndex++)
                strItems[intIndex] = m_objToolStrip.Items[intIndex].Name;
            return strItems;
        }

        public bool AddToolbarItem(ToolStripItem objToolStripItem)
        {
            m_objToolStrip.Items.Add(objToolStripItem);
            return true;
        }

        public bool AddToolbarItem(ToolStripItem objToolStripItem, int intItemIndex)
        {
            // The index is clamped to 0..Count, e.g. -3 inserts first and 99 on a strip of 10
            // items appends at the end.
            m_objToolStrip.Items.Insert(Math.Min(Math.Max(0, intItemIndex), m_objToolStrip.Items.Count), objToolStripItem);
            return true;
        }

        public bool HideToolbarItem(string strToolItemName)
        {
            return SetToolbarItemVisible(strToolItemName, false);
        }

        public bool ShowToolbarItem(string strToolItemName)
        {
            return SetToolbarItemVisible(strToolItemName, true);
        }

        private bool SetToolbarItemVisible(string strToolItemName, bool blnVisible)
        {
            // With searchAllChildren set to true, Find also searches drop-down items; every match
            // is changed, and false means none was found.
            ToolStripItem[] arrItems = m_objToolStrip.Items.Find(strToolItemName, true);
            foreach (ToolStripItem objItem in arrItems)
                objItem.Visible = blnVisible;
            return arrItems.Length > 0;
        }

        public bool FreezeEditor()
        {
            // Only the feature flag changes; nothing is repainted here.
            m_objEditorCtrl.m_objFeatures.m_bAllowCanvasFreeze = true;
            return true;
        }

        public bool UnFreezeEditor()
        {
            m_objEditorCtrl.m_objFeatures.m_bAllowCanvasFreeze = false;
            return true;
        }

        public string[] GetUnits()
        {
            return m_lstUnits.ToArray();
        }

        public bool AddUnit(string strUnitName)
        {
            // Null, empty or already present names are refused with false; Contains compares
            // strings ordinally and case-sensitively.
            if (string.IsNullOrEmpty(strUnitName) || m_lstUnits.Contains(strUnitName))
                return false;
            m_lstUnits.Add(strUnitName);
            return true;
        }

        public bool RemoveUnit(string strUnitName)
        {
            // False when the name was not in the list.
            return m_lstUnits.Remove(strUnitName);
        }

        public bool SendToBack(Entity objEntity)
        {
            return m_objEditorCtrl.SendToBack(objEntity);
        }

        public bool BringToFront(Entity objEntity)
        {
            return m_objEditorCtrl.BringToFront(objEntity);
        }

        /// <summary>
        /// Comma-separated DXF layer names to show; an empty string shows every layer.
        /// </summary>
        public bool SetDefaultCADLayers(string strDefaultLayers)
        {
            // An empty string stores null rather than an empty array; names are split on commas as
            // given, without trimming.
            m_objEditorCtrl.m_strSelectedLayers = string.IsNullOrEmpty(strDefaultLayers) ? null : strDefaultLayers.Split(',');
            m_objEditorCtrl.Invalidate();
            return true;
        }

        public void AutoFitToWidth()
        {
            // Zoom is the client width over the bitmap width, e.g. 800 / 1600 = 0.5; with no
            // bitmap, nothing changes.
            if (m_objEditorCtrl.m_objBmpEditor != null)
                Zoom((float)m_objEditorCtrl.ClientSize.Width / m_objEditorCtrl.m_objBmpEditor.Width);
        }

        public void AutoFitToHeight()
        {
            if (m_objEditorCtrl.m_objBmpEditor != null)
                Zoom((float)m_objEditorCtrl.ClientSize.Height / m_objEditorCtrl.m_objBmpEditor.Height);
        }

        public void AutoFit()
        {
            // The smaller ratio keeps the whole plan in view: a 1600 by 800 bitmap in an 800 by
            // 600 client gives min(0.5, 0.75) = 0.5.
            if (m_objEditorCtrl.m_objBmpEditor != null)
                Zoom(Math.Min((float)m_objEditorCtrl.ClientSize.Width / m_objEditorCtrl.m_objBmpEditor.Width,
                              (float)m_objEditorCtrl.ClientSize.Height / m_objEditorCtrl.m_objBmpEditor.Height));
        }

        public void SetCanvasBackColor(Color color)
        {
            m_objEditorCtrl.BackColor = color;
        }

        #endregion

        /// <summary>
        /// Loads the plan's background: a DXF file is parsed and kept as one path per layer, any
        /// other file is read as a picture. The editor takes the size of the plan.
        /// </summary>
        public bool LoadBackground(string strFileName)
        {
            // The extension alone, ignoring case, picks the loader.
            if (strFileName.EndsWith(".dxf", StringComparison.OrdinalIgnoreCase))
            {
                ICADReader objReader = new DrawingGenerator(strFileName, 1500, 1500);
                // A failed parse returns false before any field or editor state is touched.
                if (!objReader.IsParseSuccess)
                    return false;
                _graphicsPathList = objReader.GetDrawingObject(1);
                // the drawing as a picture of the plan's size, for the overview and the export
                Bitmap objDrawing = new Bitmap(Math.Max(1, objReader.Width), Math.Max(1, objReader.Height));
                using (Graphics objGraphics = Graphics.FromImage(objDrawing))
                {
                    // A new bitmap starts transparent, so it is filled white; then every path is
                    // drawn with its own pen, whatever layers are selected.
                    objGraphics.Clear(Color.White);
                    foreach (Utilities.GraphicsPathObject objPath in _graphicsPathList)
                        objGraphics.DrawPath(objPath.pen, objPath.gp);
                }
                m_objEditorCtrl.m_objBmpImage = objDrawing;
                m_objEditorCtrl.ImportedFile = EditorControl.ImportedFileType.Dxf;
                m_objEditorCtrl.SetEditorSize(objReader.Width, objReader.Height);
            }
            else
            {
                // Any other file goes to the Bitmap constructor, which throws on a missing or
                // unreadable image, so the lines after it do not run and the method returns
                // nothing.
                m_objEditorCtrl.m_objBmpImage = new Bitmap(strFileName);
                // Cleared so that no DXF paths from an earlier load remain with a picture
                // background.
                _graphicsPathList = null;
                m_objEditorCtrl.ImportedFile = EditorControl.ImportedFileType.Image;
                m_objEditorCtrl.SetEditorSize(m_objEditorCtrl.m_objBmpImage.Width, m_objEditorCtrl.m_objBmpImage.Height);
            }
            // Reached only after either kind of background has loaded.
            m_blnIsImageLoaded = true;
            m_objEditorCtrl.Invalidate();
            RefreshRulers();
            return true;
        }

        private void RefreshRulers()
        {
            m_objHorizontalRuler.Invalidate();
            m_objVerticalRuler.Invalidate();
        }

        private void HorizontalRuler_Paint(object sender, PaintEventArgs e)
        {
            // The offset is the scroll X minus the vertical ruler's width, and DrawRuler adds that
            // width back, so ticks sit at step times the zoomed step plus scroll X. Example:
            // scrolled 150 px (X = -150), zoom 1, 100 px step, 20 px ruler: the offset is -170,
            // ticks 0 and 1 fall at -150 and -50 and are skipped, then "2" is drawn at 50 and "3"
            // at 150.
            DrawRuler(e.Graphics, m_objHorizontalRuler.Width, m_objEditorCtrl.AutoScrollPosition.X - m_objVerticalRuler.Width, true);
        }

        private void VerticalRuler_Paint(object sender, PaintEventArgs e)
        {
            // Vertical ticks use the scroll Y as it is; unscrolled, tick 0 sits at the ruler's
            // top.
            DrawRuler(e.Graphics, m_objVerticalRuler.Height, m_objEditorCtrl.AutoScrollPosition.Y, false);
        }

        /// <summary>
        /// One tick per ruler step, numbered in the ruler's unit.
        /// </summary>
        private void DrawRuler(Graphics objGraphics, int intLength, int intOffset, bool blnHorizontal)
        {
            // One step in screen pixels, e.g. 100 custom pixels at zoom 0.5 give 50. Under 1 px
            // nothing is drawn, which also keeps a zero step from making the loop below endless.
            float fltStepPx = m_fltCustomPx * m_objEditorCtrl.Fzoomlevel;
            if (fltStepPx < 1)
                return;
            using (Font objFont = new Font(FontFamily.GenericSansSerif, 7))
            {
                // Counting starts at step 0 and stops once a tick would pass the ruler's length;
                // steps scrolled out of view are skipped by the check below, not by a later start.
                for (int intStep = 0; intStep * fltStepPx + intOffset < intLength; intStep++)
                {
                    float fltAt = intStep * fltStepPx + intOffset + (blnHorizontal ? m_objVerticalRuler.Width : 0);
                    if (fltAt < 0)
                        continue;
                    // The label is the step number times m_fltCustomStep, formatted in the current
                    // culture, e.g. step 3 with a step of 0.5 reads 1.5.
                    string strLabel = (intStep * m_fltCustomStep).ToString();
                    if (blnHorizontal)
                    {
                        // The tick fills the lower half (10 to 20) of the 20 px ruler, and its
                        // label is drawn just right of it at the top.
                        objGraphics.DrawLine(Pens.Black, fltAt, 10, fltAt, 20);
                        objGraphics.DrawString(strLabel, objFont, Brushes.Black, fltAt + 1, 0);
                    }
                    else
                    {
                        // The tick fills the right half of the ruler, and its label is drawn just
                        // below it at the left edge.
                        objGraphics.DrawLine(Pens.Black, 10, fltAt, 20, fltAt);
                        objGraphics.DrawString(strLabel, objFont, Brushes.Black, 0, fltAt + 1);
                    }
                }
            }
        }
    }
}

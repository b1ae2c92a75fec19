using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DXFImport;

namespace ToolFramework
{
    /// <summary>
    /// Host of the plan editor: a tool strip and the rulers around the EditorControl. It holds
    /// the settings the editor reads (lock mode, shown layers, ruler scale) and loads the plan's
    /// background, a picture or a DXF drawing.
    /// </summary>
    public class RulerControl : UserControl
    {
        public EditorControl m_objEditorCtrl;
        internal ToolStrip m_objToolStrip;
        private Panel m_objHorizontalRuler;
        private Panel m_objVerticalRuler;

        public bool m_blnIsImageLoaded;
        public string m_strViewName = string.Empty;
        /// <summary>Ruler scale: m_fltCustomPx pixels are m_fltCustomStep units of m_strCustomUnit.</summary>
        public float m_fltCustomPx = 100;
        public float m_fltCustomStep = 1;
        public string m_strCustomUnit = "m";
        /// <summary>Paths of the DXF background, one per layer, at zoom 1.</summary>
        public IList<Utilities.GraphicsPathObject> _graphicsPathList;

        private EntityLockMode m_enmLockMode = EntityLockMode.None;
        private EditorLayers m_enmShowEditorLayers = EditorLayers.All;

        public RulerControl()
        {
            m_objToolStrip = new ToolStrip();
            m_objToolStrip.Name = "m_objToolStrip";
            m_objHorizontalRuler = new Panel();
            m_objHorizontalRuler.Height = 20;
            m_objHorizontalRuler.Dock = DockStyle.Top;
            m_objHorizontalRuler.Paint += new PaintEventHandler(HorizontalRuler_Paint);
            m_objVerticalRuler = new Panel();
            m_objVerticalRuler.Width = 20;
            m_objVerticalRuler.Dock = DockStyle.Left;
            m_objVerticalRuler.Paint += new PaintEventHandler(VerticalRuler_Paint);
            m_objEditorCtrl = new EditorControl();
            m_objEditorCtrl.Dock = DockStyle.Fill;
            m_objEditorCtrl.m_objRulerCtrl = this;
            m_objEditorCtrl.Scroll += delegate { RefreshRulers(); };
            this.Controls.Add(m_objEditorCtrl);
            this.Controls.Add(m_objVerticalRuler);
            this.Controls.Add(m_objHorizontalRuler);
            this.Controls.Add(m_objToolStrip);
            this.Name = "RulerControl";
            this.Size = new Size(800, 600);
        }

        public EntityLockMode LockMode
        {
            get { return m_enmLockMode; }
            set { m_enmLockMode = value; }
        }

        public EditorLayers ShowEditorLayers
        {
            get { return m_enmShowEditorLayers; }
            set { m_enmShowEditorLayers = value; m_objEditorCtrl.Invalidate(); }
        }

        public bool RulerVisible
        {
            get { return m_objHorizontalRuler.Visible; }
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
            bool blnOneZone = m_objEditorCtrl.m_arlstListOfSelectedEntities.Count == 1 && m_objEditorCtrl.m_arlstListOfSelectedEntities[0] is Partition;
            foreach (ToolStripItem objItem in m_objToolStrip.Items)
                if (objItem.Name.IndexOf("Rotat", StringComparison.OrdinalIgnoreCase) != -1)
                    objItem.Enabled = blnOneZone;
        }

        /// <summary>
        /// Loads the plan's background: a DXF file is parsed and kept as one path per layer, any
        /// other file is read as a picture. The editor takes the size of the plan.
        /// </summary>
        public bool LoadBackground(string strFileName)
        {
            if (strFileName.EndsWith(".dxf", StringComparison.OrdinalIgnoreCase))
            {
                ICADReader objReader = new DrawingGenerator(strFileName, 1500, 1500);
                if (!objReader.IsParseSuccess)
                    return false;
                _graphicsPathList = objReader.GetDrawingObject(1);
                // the drawing as a picture of the plan's size, for the overview and the export
                Bitmap objDrawing = new Bitmap(Math.Max(1, objReader.Width), Math.Max(1, objReader.Height));
                using (Graphics objGraphics = Graphics.FromImage(objDrawing))
                {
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
                m_objEditorCtrl.m_objBmpImage = new Bitmap(strFileName);
                _graphicsPathList = null;
                m_objEditorCtrl.ImportedFile = EditorControl.ImportedFileType.Image;
                m_objEditorCtrl.SetEditorSize(m_objEditorCtrl.m_objBmpImage.Width, m_objEditorCtrl.m_objBmpImage.Height);
            }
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
            DrawRuler(e.Graphics, m_objHorizontalRuler.Width, m_objEditorCtrl.AutoScrollPosition.X - m_objVerticalRuler.Width, true);
        }

        private void VerticalRuler_Paint(object sender, PaintEventArgs e)
        {
            DrawRuler(e.Graphics, m_objVerticalRuler.Height, m_objEditorCtrl.AutoScrollPosition.Y, false);
        }

        /// <summary>
        /// One tick per ruler step, numbered in the ruler's unit.
        /// </summary>
        private void DrawRuler(Graphics objGraphics, int intLength, int intOffset, bool blnHorizontal)
        {
            float fltStepPx = m_fltCustomPx * m_objEditorCtrl.Fzoomlevel;
            if (fltStepPx < 1)
                return;
            using (Font objFont = new Font(FontFamily.GenericSansSerif, 7))
            {
                for (int intStep = 0; intStep * fltStepPx + intOffset < intLength; intStep++)
                {
                    float fltAt = intStep * fltStepPx + intOffset + (blnHorizontal ? m_objVerticalRuler.Width : 0);
                    if (fltAt < 0)
                        continue;
                    string strLabel = (intStep * m_fltCustomStep).ToString();
                    if (blnHorizontal)
                    {
                        objGraphics.DrawLine(Pens.Black, fltAt, 10, fltAt, 20);
                        objGraphics.DrawString(strLabel, objFont, Brushes.Black, fltAt + 1, 0);
                    }
                    else
                    {
                        objGraphics.DrawLine(Pens.Black, 10, fltAt, 20, fltAt);
                        objGraphics.DrawString(strLabel, objFont, Brushes.Black, 0, fltAt + 1);
                    }
                }
            }
        }
    }
}

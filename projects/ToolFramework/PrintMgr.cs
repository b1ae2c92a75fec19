/*
 * Prints or previews an entity tree as indented text lines. Connect must come before Initialize,
 * which subscribes the three handlers through the infrastructure's event manager. Each print or
 * preview builds a fresh PrintDocument from lines flattened up front. BeginPrint moves those lines
 * into shared fields, and PrintPage consumes them page by page. Page Setup edits one long-lived
 * settings object that each new document clones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// File Print, Print Preview and Page Setup: the main frame raises them as the events
    /// "Print", "PrintPreview" and "PageSetup"; the print manager, subscribed to them, prints the
    /// entity of the event (else the active project) with its descendants, one line each
    /// ("name (type)", indented by level), on the pages the page setup gives.
    /// </summary>
    public class PrintMgr : IPrintMgr
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        /// <summary>
        /// Lives as long as the manager, so Page Setup choices carry over to later jobs. Documents
        /// get a clone, so changes made on a document do not alter these settings.
        /// </summary>
        private readonly PageSettings m_objPageSettings = new PageSettings();
        /// <summary>
        /// Shared by BeginPrint and PrintPage of the document being rendered; m_iNextLine is the
        /// index of the next line to draw.
        /// </summary>
        private List<string> m_lstLines;
        private int m_iNextLine;

        public void Connect(IToolInfrastructure objIToolInfrastructure) { m_objIToolInfrastructure = objIToolInfrastructure; }

        public bool Initialize()
        {
            IToolEventMgr objIToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();
            objIToolEventMgr.SubscribeEvent("Print", new TFEvent(PrintProject));
            objIToolEventMgr.SubscribeEvent("PrintPreview", new TFEvent(PreviewProject));
            objIToolEventMgr.SubscribeEvent("PageSetup", new TFEvent(PageSetup));
            return true;
        }

        public bool Uninitialize() { return true; }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        public void EventHandler(object sender, EntityEventArgs args) { }

        public void PreviewProject(object sender, EntityEventArgs args)
        {
            PrintDocument objDocument = CreateDocument(args);
            if (objDocument == null) return;
            using (PrintPreviewDialog objPreview = new PrintPreviewDialog())
            {
                objPreview.Document = objDocument;
                objPreview.ShowDialog();
            }
        }

        public void PrintProject(object sender, EntityEventArgs args)
        {
            PrintDocument objDocument = CreateDocument(args);
            if (objDocument == null) return;
            using (PrintDialog objPrintDialog = new PrintDialog())
            {
                objPrintDialog.Document = objDocument;
                if (objPrintDialog.ShowDialog() != DialogResult.OK) return;
                try
                {
                    objDocument.Print();
                }
                catch (Exception ex)
                {
                    m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo("PrintMgr", "PrintProject", ex.Message, enmExceptionType.Warning);
                }
            }
        }

        public void PageSetup(object sender, EntityEventArgs args)
        {
            using (PageSetupDialog objPageSetup = new PageSetupDialog())
            {
                objPageSetup.PageSettings = m_objPageSettings;
                objPageSetup.ShowDialog();
            }
        }

        private PrintDocument CreateDocument(EntityEventArgs args)
        {
            // The entity carried by the event wins. Without one, the active project is printed,
            // and with neither nothing is shown.
            Entity objEntity = args != null && args.EntityOnEvent != null ? args.EntityOnEvent : m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr().GetActiveProject();
            if (objEntity == null) return null;
            List<string> lstLines = new List<string>();
            AddLines(objEntity, 0, lstLines);
            PrintDocument objDocument = new PrintDocument();
            objDocument.DocumentName = objEntity.Name;
            objDocument.DefaultPageSettings = (PageSettings)m_objPageSettings.Clone();
            objDocument.BeginPrint += delegate { m_lstLines = lstLines; m_iNextLine = 0; };
            objDocument.PrintPage += PrintPage;
            return objDocument;
        }

        private static void AddLines(Entity objEntity, int iLevel, List<string> lstLines)
        {
            // Four spaces per level, so a grandchild of the root gets 8 spaces before "name
            // (type)".
            lstLines.Add(new string(' ', iLevel * 4) + objEntity.Name + " (" + objEntity.EntityType + ")");
            foreach (Entity objChild in objEntity.EntityCollection)
            {
                AddLines(objChild, iLevel + 1, lstLines);
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            using (Font objFont = new Font(FontFamily.GenericSansSerif, 10))
            {
                float fY = e.MarginBounds.Top;
                while (m_iNextLine < m_lstLines.Count && fY + objFont.GetHeight(e.Graphics) <= e.MarginBounds.Bottom)
                {
                    e.Graphics.DrawString(m_lstLines[m_iNextLine++], objFont, Brushes.Black, e.MarginBounds.Left, fY);
                    fY += objFont.GetHeight(e.Graphics);
                }
            }
            // More pages are requested while lines remain, and the next PrintPage call resumes
            // from m_iNextLine.
            e.HasMorePages = m_iNextLine < m_lstLines.Count;
        }
    }
}

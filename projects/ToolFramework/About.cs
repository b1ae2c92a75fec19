using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The About box: the product name, version and copyright of the configuration's About
    /// settings, and its image when the file exists.
    /// </summary>
    public class About : Form
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private CultureInfo m_objCultureInfo;
        /// <summary>
        /// Set only by Localize; while it is null, Initialize builds the title from the plain text
        /// About instead of the ABOUT resource.
        /// </summary>
        private ResourceManager m_objRM;
        private readonly PictureBox m_objPicture = new PictureBox();
        private readonly Label m_objInfo = new Label();
        private readonly Button m_objOK = new Button();

        public About()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 220);

            m_objPicture.Dock = DockStyle.Left;
            m_objPicture.Width = 120;
            m_objPicture.SizeMode = PictureBoxSizeMode.Zoom;

            m_objInfo.Dock = DockStyle.Fill;
            m_objInfo.Padding = new Padding(10);

            m_objOK.Text = "OK";
            m_objOK.DialogResult = DialogResult.OK;
            m_objOK.Dock = DockStyle.Bottom;

            // Controls added later dock first, so the OK button takes the bottom and the picture
            // the left before the Fill label takes the space that remains.
            Controls.Add(m_objInfo);
            Controls.Add(m_objPicture);
            Controls.Add(m_objOK);
            // Enter presses OK, whose DialogResult closes the dialog.
            AcceptButton = m_objOK;
        }

        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
        }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // Both arguments must be given; a call with either one null keeps the values set
            // earlier.
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        /// <summary>Fills the box from the configuration's About settings.</summary>
        public bool Initialize()
        {
            bool bRet = false;
            if (m_objIToolInfrastructure != null && m_objIToolInfrastructure.GetIConfigMgr() != null)
            {
                AboutBoxInfo objAboutInfo = m_objIToolInfrastructure.GetIConfigMgr().GetAboutBoxInfo();
                // The title is the ABOUT resource or the text About, then a space and the tool
                // name, e.g. "About MyTool" when no resource manager was set.
                Text = (m_objRM != null ? m_objRM.GetString("ABOUT") : "About") + " " + m_objIToolInfrastructure.GetToolName();
                m_objInfo.Text = objAboutInfo.strProductName + Environment.NewLine + Environment.NewLine
                    + objAboutInfo.strVersionInfo + Environment.NewLine + Environment.NewLine
                    + objAboutInfo.strCopyrightInfo;
                // A null or missing image path leaves the picture as it was; the texts are still
                // set and the call still returns true.
                if (objAboutInfo.strAboutImage != null && File.Exists(objAboutInfo.strAboutImage))
                {
                    // Read through a stream: the configured path is Windows-style, which GDI+
                    // under Mono cannot open by name.
                    m_objPicture.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(objAboutInfo.strAboutImage)));
                }
                bRet = true;
            }
            return bRet;
        }

        public void ShowAbout()
        {
            // Blocks until the dialog closes; pressing OK sets DialogResult.OK, which closes it.
            ShowDialog();
        }
    }
}

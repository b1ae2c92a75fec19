using System;
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The busy indicator the main frame shows on its own thread while it works: a small
    /// borderless window with a spinner in the configured busy colour.
    /// </summary>
    public class Spin : Form
    {
        private readonly SpinControl.SpinControl m_objSpinControl = new SpinControl.SpinControl();

        public Spin(IConfigMgr objIConfigMgr)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(200, 30);
            m_objSpinControl.Dock = DockStyle.Fill;
            m_objSpinControl.color = Color.FromName(objIConfigMgr.GetSplashInfo().strBusySpinColor);
            m_objSpinControl.Speed = 50;
            Controls.Add(m_objSpinControl);
        }

        public void MakeBusy()
        {
            m_objSpinControl.Initialize();
            m_objSpinControl.StartRunning();
        }

        public void UnMakeBusy(object sender, EventArgs e)
        {
            m_objSpinControl.StopRunning();
            Close();
        }
    }
}

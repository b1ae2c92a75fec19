using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using SpinControl;
using System.Globalization;
using System.Text;
using System.IO;
using System.Drawing.Imaging;


namespace ToolFramework
{
    public class Splash : Form
    {
        #region Data Members

        private System.ComponentModel.Container components;
        private IExceptionMgr m_objIExceptionMgr;
        private IConfigMgr m_objIConfigMgr;

        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
            private string m_strFileName;
        /// <summary>
        /// Starting empty rather than null lets ValidateSplashData call Equals on the image path
        /// without a null check.
        /// </summary>
        private string m_strLocImagePath = Constants.EMPTY_STRING;
        private string m_strLocVerNo = Constants.EMPTY_STRING;
        private string m_strLocProdName = Constants.EMPTY_STRING;
        private string m_strLocCopyRtInfo = Constants.EMPTY_STRING;
        private bool m_bClose;
        /// <summary>
        /// The same font objects are passed to ConstructProperString, so wrapping is measured with
        /// exactly the fonts the labels draw with.
        /// </summary>
        private Font m_FnProductName = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        private Font m_FnVerNo = new Font("Verdana", 9.0F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        private Font m_FnCopyRight = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

        private Image img = null;
        private int m_intLocScreenHt;
        private int m_intLocTxtX;
        private int m_intLocTxtY;
        private int m_intLocScreenWth;
        /// <summary>
        /// Set only in ValidateSplashData and read by InitializeComponent and Initialize as the
        /// top-left corner of the text block.
        /// </summary>
        private Point m_objDrawTxtLoc;

        private Label lblProductName;
        private Label lblVerNo;
        private Label lblCopyRight;
        private Label lblStatus;

        private Color SpinColor;
        /// <summary>
        /// When false, m_objSpinControl stays null, which is why Initialize and FormClose test it
        /// before use.
        /// </summary>
        private bool m_bSpinNeeded;

        private SpinControl.SpinControl m_objSpinControl;
        #endregion

        #region Constructor
        public Splash()
        {
                // Passed to the exception manager as the source name in every HandleInfo call.
                m_strFileName = "Splash";
        }
        #endregion

        #region Member Functions

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblProductName = new Label();
            this.lblVerNo = new Label();
            this.lblCopyRight = new Label();
            this.lblStatus = new Label();
                if(m_bSpinNeeded)
					m_objSpinControl = new SpinControl.SpinControl();
            this.SuspendLayout();

                lblProductName.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
                lblProductName.AutoSize = true;
                lblProductName.BackColor = System.Drawing.Color.Transparent;
                lblProductName.Font = m_FnProductName;
                lblProductName.ForeColor = System.Drawing.Color.Cyan;
                lblProductName.Location = new System.Drawing.Point(m_objDrawTxtLoc.X, m_objDrawTxtLoc.Y);
                lblProductName.Name = "lblProductName";
                lblProductName.Text = m_strLocProdName;
                lblProductName.Size = new System.Drawing.Size(0, 16);
                lblProductName.TabIndex = 0;

                lblVerNo.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
                lblVerNo.AutoSize = true;
                lblVerNo.BackColor = System.Drawing.Color.Transparent;
                lblVerNo.Font = m_FnVerNo;
                lblVerNo.ForeColor = System.Drawing.Color.Aqua;
                lblVerNo.Location = new System.Drawing.Point(m_objDrawTxtLoc.X, m_objDrawTxtLoc.Y+19);
                lblVerNo.Name = "lblVerNo";
                lblVerNo.Text = m_strLocVerNo;
                lblVerNo.Size = new System.Drawing.Size(0, 14);
                lblVerNo.TabIndex = 1;

                lblCopyRight.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
                lblCopyRight.AutoSize = true;
                lblCopyRight.BackColor = System.Drawing.Color.Transparent;
                lblCopyRight.Font = m_FnCopyRight;
                lblCopyRight.ForeColor = System.Drawing.Color.Silver;
                lblCopyRight.Location = new System.Drawing.Point(m_objDrawTxtLoc.X, m_objDrawTxtLoc.Y+45);
                lblCopyRight.Name = "lblCopyRight";
                lblCopyRight.Text = m_strLocCopyRtInfo;
                lblCopyRight.Size = new System.Drawing.Size(0, 13);
                lblCopyRight.TabIndex = 2;

                lblStatus.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
                lblStatus.AutoSize = true;
                lblStatus.BackColor = System.Drawing.Color.Transparent;
                lblStatus.Font = new System.Drawing.Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblStatus.Location = new System.Drawing.Point(12, (m_intLocScreenHt-20));
                lblStatus.Name = "lblStatus";
                lblStatus.Size = new System.Drawing.Size(67, 13);
                lblStatus.TabIndex = 3;
                lblStatus.Text = Constants.EMPTY_STRING;
            if(m_bSpinNeeded)
			{
                ((System.Windows.Forms.Control)m_objSpinControl).Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) 
                    | AnchorStyles.Right));
                ((System.Windows.Forms.Control)m_objSpinControl).BackColor = System.Drawing.Color.Transparent;
                m_objSpinControl.color = this.SpinColor;
                                ((System.Windows.Forms.Control)m_objSpinControl).Location = new System.Drawing.Point(3, (m_intLocScreenHt-60));
                ((System.Windows.Forms.Control)m_objSpinControl).Name = "spinControl1";
                                ((System.Windows.Forms.Control)m_objSpinControl).Size = new System.Drawing.Size(m_intLocScreenWth, 30);
                m_objSpinControl.Speed = 50;
                                m_objSpinControl.Style = enmStyle.ChaserRight;
                                ((System.Windows.Forms.Control)m_objSpinControl).TabIndex = 5;
			}

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
                        this.ClientSize = new System.Drawing.Size(m_intLocScreenWth, m_intLocScreenHt);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.lblVerNo);
            this.Controls.Add(this.lblProductName);
                if(m_bSpinNeeded)
					this.Controls.Add(m_objSpinControl);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = FormBorderStyle.None;
                      this.Name = "Splash";
            this.StartPosition = FormStartPosition.CenterScreen;

            if(m_objIConfigMgr.GetToolIcon() != null && File.Exists(m_objIConfigMgr.GetToolIcon()))
							this.Icon = new Icon(m_objIConfigMgr.GetToolIcon());

            if(m_objIConfigMgr.GetToolName() != null)
							this.Text = m_objIConfigMgr.GetToolName();

            this.ResumeLayout(false);
			this.PerformLayout();
        }

        /// <summary>
        /// The first close request is cancelled and only arms m_bClose, so closing takes two
        /// requests unless m_bClose was already set.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
                if(!m_bClose)
			{
                e.Cancel = true;
                m_bClose=true;
			}
			
                // Closing subscribers are raised on every request and, on the first one, already
                // see Cancel set to true.
                base.OnClosing(e);
        }

        /// <summary>
        /// Must run before Initialize, because validation and layout read the size, position and
        /// config manager stored here. Null strings become empty.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
                // The settings are copied into fields once, so later changes to the config manager
                // do not reach this form.
                SplashInfo objSplashInfo = objIToolInfrastructure.GetIConfigMgr().GetSplashInfo();
                m_objIExceptionMgr = objIToolInfrastructure.GetIExceptionMgr();
                m_strLocImagePath = objSplashInfo.strSplashImage;
                m_objIConfigMgr = objIToolInfrastructure.GetIConfigMgr();
                
                // Any non-null color name turns the spin animation on.
                if(objSplashInfo.strSpinColor != null)
                {
                    try
                    {
                        this.SpinColor = Color.FromName(objSplashInfo.strSpinColor);
                        this.m_bSpinNeeded = true;
                    }
                    catch(Exception)
                    {
                    }
                }

                if(m_strLocImagePath == null)
                m_strLocImagePath = Constants.EMPTY_STRING;

                m_strLocVerNo = objSplashInfo.strVersionInfo;
                if(m_strLocVerNo == null)
                m_strLocVerNo = Constants.EMPTY_STRING;

                m_strLocProdName = objSplashInfo.strProductName;
                if(m_strLocProdName == null)
                m_strLocProdName = Constants.EMPTY_STRING;

                m_strLocCopyRtInfo = objSplashInfo.strCopyrightInfo;
                if(m_strLocCopyRtInfo == null)
                m_strLocCopyRtInfo = Constants.EMPTY_STRING;

                // Zero or negative sizes and a (0,0) position are left as they are here and
                // replaced with defaults in ValidateSplashData.
                m_intLocScreenHt = objSplashInfo.intHeight;
                m_intLocTxtX = objSplashInfo.intPositionX;
                m_intLocTxtY = objSplashInfo.intPositionY;
                m_intLocScreenWth = objSplashInfo.intWidth;
        }

        /// <summary>
        /// Applies only when both arguments are non-null. m_objRM is needed by ValidateSplashData
        /// for its messages, so call this before Initialize.
        /// </summary>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
			if(objRM != null && objCultureInfo != null)
			{
				m_objRM = objRM;
				m_objCultureInfo = objCultureInfo;
				// This changes the culture of the calling thread, not just this form.
				Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
				Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
			}
        }

        public void StatusString(string strStatus)
        {
                // lblStatus is AutoSize, so it grows to fit the new text. Like any WinForms
                // control, it must be updated from the thread that created the form.
                lblStatus.Text = strStatus;
        }

        /// <summary>
        /// Controls are built only when validation passes. On false, no labels exist and
        /// StatusString cannot be used.
        /// </summary>
        public bool Initialize()
        {
		bool blnValid = false;
                blnValid = ValidateSplashData();
			if(blnValid)
			{
				try
				{
					// This must come before the two wrapping lines, because it sets the label
					// texts that they then overwrite with the wrapped versions.
					InitializeComponent();
                    // Wrap width is the form width minus the text X minus a 30 px margin. For
                    // example, 460 - 16 - 30 = 414 px.
                    lblCopyRight.Text = ConstructProperString(m_strLocCopyRtInfo, m_intLocScreenWth-m_objDrawTxtLoc.X-30, m_FnCopyRight);
                    lblVerNo.Text = ConstructProperString(m_strLocVerNo,m_intLocScreenWth-m_objDrawTxtLoc.X-30, m_FnVerNo);
					// The wait cursor shows whenever the pointer is over the splash.
					this.Cursor = Cursors.WaitCursor;
					this.WindowState = FormWindowState.Normal;
						this.StartPosition = FormStartPosition.CenterScreen;
					if(m_objSpinControl != null)
						m_objSpinControl.Initialize();
					// Processes pending window messages so the new controls can be handled before
					// control returns to the caller.
					Application.DoEvents();
				}
				catch(Exception)
				{
				}
			}
			return blnValid;
        }

        /// <summary>
        /// Starts the spin control and then yields the thread in a loop with no exit of its own.
        /// Only a ThreadAbortException, which the catch expects, ends it.
        /// </summary>
        private void ForSpin()
        {
            try
            {
					m_objSpinControl.Initialize();
                    while(true)
                    {
                            Thread.Sleep(0);
                    }
            }
            catch(ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Greedy word wrap on single spaces. A line break goes before the word that pushes the
        /// current line past nWidth. A single word wider than nWidth still gets its own line. Every
        /// word keeps a trailing space, and a null string gives "".
        /// </summary>
        private string ConstructProperString(String strString, int nWidth, Font objFont)
        {
            int nLength;
            StringBuilder sbLineString = new StringBuilder();
            StringBuilder sbFinalString = new StringBuilder();
            Bitmap objBitmap= new Bitmap(5,5,System.Drawing.Imaging.PixelFormat.Format16bppGrayScale);
            // Measuring through a Graphics for a real window handle makes the text widths follow
            // screen settings, as the labels do when they are drawn.
            IntPtr hwnd = new TextBox().Handle;
            Graphics objGraphics = Graphics.FromHwndInternal(hwnd);
        
            if (strString!= null && objFont!=null)
            {
                // Splitting on single spaces turns runs of spaces into empty words, and each one
                // still adds a trailing space to the output.
                string[] strWords = strString.Split(new char[]{' '});
                for (int i=0;i<strWords.Length;i++)
                {
                    sbLineString.Append(strWords[i]);
                    sbLineString.Append(" ");
                    // The whole current line, including its trailing space, is measured each time,
                    // and the cast drops the fraction of a pixel.
                    nLength = (int)objGraphics.MeasureString(sbLineString.ToString(), objFont).Width;

                    // For example, with nWidth 414, if the line measures 400 and the next word
                    // brings it to 430, a break is inserted before that word. If the first word
                    // alone is wider than nWidth, the result starts with a line break.
                    if(nLength > nWidth)
                    {
                        sbFinalString.Append("\r\n");
                        sbFinalString.Append(strWords[i]);
                        sbFinalString.Append(" ");
                        // The line buffer is cleared and restarted with just the wrapped word, so
                        // the next measurement covers only the new line.
                        sbLineString.Remove( 0, sbLineString.Length);
                        sbLineString.Append(strWords[i]);
                        sbLineString.Append(" ");
                    }
                    else
                    {
                        sbFinalString.Append(strWords[i]);
                        sbFinalString.Append(" ");
                    }
                }
            }
            return sbFinalString.ToString();
        }

        private bool ValidateSplashData()
        {
        // The size and position defaults below are applied even when the image check later fails.
        bool bRetVal = true;
            string strFunctionName = "ValidateSplashData";
    
            // Must run before InitializeComponent, which sizes the form and places the status and
            // spin controls from these values.
            if (m_intLocScreenHt <= 0)//then default dimension has to be set.
	{
        m_intLocScreenHt = 300;
	}
            if (m_intLocScreenWth <= 0)//then default dimension has to be set.
	{
	m_intLocScreenWth = 460;
	}
            // Only (0,0) counts as unset. A position with a single zero coordinate is kept as
            // given.
            if (m_intLocTxtX == 0 && m_intLocTxtY == 0)//then default position has to be set.
	{
	m_objDrawTxtLoc = new Point(16, 192);
            }
	else
	{
	m_objDrawTxtLoc = new Point(m_intLocTxtX, m_intLocTxtY);
	}
	
	//Validating the image path.

            if(!m_strLocImagePath.Equals(Constants.EMPTY_STRING))
	{
                    if (File.Exists(m_strLocImagePath))
		{
                            try
							{
                            // A successfully loaded image becomes the form background, and the
                            // labels and spin control, which are transparent, draw over it.
                            if((img = Image.FromFile (m_strLocImagePath))!=null)
							{
								this.BackgroundImage = img;
							}
							else
							{
								bRetVal = false;
								m_objIExceptionMgr.HandleInfo (m_strFileName, strFunctionName, m_objRM.GetString("IMAGE_NOT_FOUND"), 
								enmExceptionType.Information, m_objRM.GetString("LOAD_CORRECT_IMAGE_FILE"));
							}
                    }
                    catch(Exception ex)
                    {
                    // An exception while loading is reported, but bRetVal stays true, so
                    // Initialize still builds the form without a background image.
                    m_objIExceptionMgr.HandleInfo (m_strFileName, strFunctionName, ex, 
													enmExceptionType.Information, 
													m_objRM.GetString("LOAD_CORRECT_IMAGE_FILE"));
                    }
                }
		else
		{
				// A configured path that does not exist fails validation, so Initialize builds
				// nothing.
				bRetVal = false;
				m_objIExceptionMgr.HandleInfo (m_strFileName, strFunctionName, m_objRM.GetString("IMAGE_NOT_FOUND"), 
												enmExceptionType.Information, m_objRM.GetString("LOAD_CORRECT_IMAGE_FILE"));
		}
	}
            else
	{	
				// An empty image path is reported as a configuration problem and also fails
				// validation.
				m_objIExceptionMgr.HandleInfo (m_strFileName, strFunctionName, m_objRM.GetString("INVALID_IMAGE_FILE_PATH"), 
												enmExceptionType.Information, m_objRM.GetString("CHECK_CONFIG_CONFIG"));
				bRetVal = false;
	}
	return bRetVal;
        }

        /// <summary>
        /// Stops the spin animation before the window goes away. Called on its own, the close is
        /// cancelled once by OnClosing.
        /// </summary>
        public void FormClose()
        {
            // The spin animation is stopped only when one was created, which depends on a spin
            // colour having been configured.
            if(m_objSpinControl!=null)
                    m_objSpinControl.UnInitialize();
            this.Close();
        }


        /// <summary>
        /// Has the EventHandler signature so it can be attached to an event. Setting m_bClose first
        /// lets the window close on the first request.
        /// </summary>
        public void CloseSplash(object sender, EventArgs e)
        {
                // Setting the flag before FormClose makes OnClosing let this single request
                // through.
                m_bClose=true;
                this.FormClose();
        }

        #endregion
        #region IEntity EventHandler
        public void EventHandler(object sender, EntityEventArgs args)
        {
        }
		#endregion
    }
}

using System;
using System.Diagnostics;
using System.Collections;
using System.Xml.Linq;
using System.Windows.Forms;
using ToolFramework;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Threading;
using LICENSECOMPONENTLib ;


namespace  ToolFramework
{

    /// <summary>
    /// One instance serves the single plugin container fetched in Initialize. Its state is filled
    /// in order by Connect, Localize and Initialize.
    /// </summary>
    public class LicenseMgr : ILicenseMgr, IMgr, ILocalizable, IHandler
    {
		
		#region Private members
		/// <summary>
		/// Passed as the source label on every HandleInfo report from this class.
		/// </summary>
		private string m_strFileName = "LicenseMgr.cs";
        private System.Globalization.CultureInfo m_objCultureInfo;
        private System.Resources.ResourceManager m_objRM;
		/// <summary>
		/// Created in Initialize only when the plugin asks for a license, so it stays null
		/// otherwise. The click handlers, HandleLicense and GetFeatures check it for null and
		/// report the component as unavailable.
		/// </summary>
		private LICENSECOMPONENTLib.LicenseManagerClass m_objLicenseMgr;
        /// <summary>
        /// Replaced by InitializeLicenseForm each time a dialog opens. The click handlers read text
        /// boxes on whichever form is current.
        /// </summary>
        private LicenseForm m_objLicenseForm;
		/// <summary>
		/// Result of the latest install attempt. Install_Click resets it to false before judging
		/// the status and sets it true only on success. InstallLicense and TerminateLicense read it
		/// after their dialog closes.
		/// </summary>
		private bool m_bLicensed;
        /// <summary>
        /// Set true by Generate_Click on success or by ticking the existing-file check box. Nothing
        /// here resets it, so once it is true every later GenerateHostID call also returns true.
        /// </summary>
        private bool m_bHostIDGenerated;
        /// <summary>
        /// Pipe-separated token from the license component, read as groups of six fields.
        /// HandleLicense overwrites it, and GetFeatures overwrites it again.
        /// </summary>
        private string m_strLicenseToken;
        /// <summary>
        /// Chosen in Initialize: true when this class runs the license checks, false when the
        /// plugin's own HandleLicense decides.
        /// </summary>
        private bool m_bIsLicenseNeeded;

        /// <summary>
        /// These three come from Connect and are passed unchanged to the license component's
        /// Initialize call in HandleLicense.
        /// </summary>
        private string m_strVendorName;
        private string m_strApplicationName;
        private string m_strVersionName;
        /// <summary>
        /// Feature entries joined with semicolons by FillFeatureSet, one entry per six-field group
        /// of the token.
        /// </summary>
        private StringBuilder m_strFeatures;
        /// <summary>
        /// View names joined with commas by UpdateViewFeatures and searched by
        /// IsViewSupportedbyLicense. It stays null until a non-empty view list has been applied.
        /// </summary>
        private StringBuilder m_strFeatureSupportedViews;
        /// <summary>
        /// True only while the first install runs from HandleLicense at startup. It tells
        /// Install_Click to apply features immediately instead of asking for a restart.
        /// </summary>
        private bool m_bToolStartUpCheck;
        private bool m_bToolExpires;
        /// <summary>
        /// This field and the next two hold the values from the last six-field group parsed by
        /// FillFeatureSet. UpdateUserAboutExpiry reads all three, and TerminateLicense reads the
        /// license type.
        /// </summary>
        private string m_strValidityPeriod;
        private string m_strGracePeriod;
        private string m_strLicenseType;

        /// <summary>
        /// Set by Connect. Initialize fetches the manager references below from it or from the
        /// plugin container.
        /// </summary>
        private IToolInfrastructure m_objIToolInfrastructure;
        private IPluginContainer m_objIPluginContainer;
        private IPlugin m_objIPlugin;
        private IEntityMgr m_objIEntityMgr;
        private IViewMgr m_objIViewMgr;
        private IMenuMgr m_objIMenuMgr;
        private IToolbarMgr m_objIToolbarMgr;
        private IExceptionMgr m_objIExceptionMgr;
		#endregion

		#region Constructor
		#region Public Methods
        /// <summary>
        /// All state is built later, by Connect, Localize and Initialize in that order.
        /// </summary>
        public LicenseMgr()
		{
		}
		#endregion
		#endregion

        /// <summary>
        /// Needs Connect (infrastructure and exception manager) and Localize (m_objRM for messages)
        /// to have run first. Returns the result of whichever license path runs. It returns false
        /// when the plugin container or plugin is missing, or when any step throws, and reports the
        /// cause.
        /// </summary>
        public bool Initialize()
		{
			bool l_bReturnValue		=	false;
            string l_strMethodNameBase = "Initialize";

			try
			{
                // The plugin container is reached through the plugin manager. The entity, view and
                // plugin references all come from it.
                m_objIPluginContainer = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer();

                if (m_objIPluginContainer != null)
                {
                    m_objIPlugin = m_objIPluginContainer.GetIPlugin();
                    m_objIEntityMgr = m_objIPluginContainer.GetIEntityMgr();
                    m_objIViewMgr = m_objIPluginContainer.GetIViewMgr();
                    // The menu and toolbar managers come from the main frame, not the container.
                    // The feature methods need both to show and hide items.
                    m_objIMenuMgr = m_objIToolInfrastructure.GetIMainFrame().GetIMenuMgr();
                    m_objIToolbarMgr = m_objIToolInfrastructure.GetIMainFrame().GetIToolbarMgr();

                    if (m_objIPlugin != null)
                    {
                        // A licensed plugin gets the license component and the menu event
                        // subscriptions. Any other plugin has the License Management menu hidden
                        // and decides for itself.
                        if (m_objIPlugin.IsLicenseNeeded() == true)
                        {
                            m_objLicenseMgr = new LicenseManagerClass();
                            m_bIsLicenseNeeded = true;
                            // The main frame raises these from the License Management menu.
                            foreach (string strEvent in new string[] { "GenerateMachineInformation", "InstallLicense", "TerminateLicense" })
                            {
                                // Each of the three event names is routed to EventHandler, which
                                // opens the matching dialog.
                                m_objIToolInfrastructure.GetIToolEventMgr().SubscribeEvent(strEvent, new TFEvent(EventHandler));
                            }
                        }
                        else
                        {
                            m_bIsLicenseNeeded = false;
                            // Hides the License Management menu entry because there is no license
                            // to manage here. The boolean it returns is discarded.
                            UpdateLicenseManagementMenus(); 
                        }
                               
                        // Without a license need, the plugin's own HandleLicense result is
                        // returned. Otherwise this class's HandleLicense runs the component
                        // checks, the dialogs and the feature filtering.
                        if (m_bIsLicenseNeeded == false)
                        {
                            l_bReturnValue = m_objIPlugin.HandleLicense();
                        }
                        else
                            l_bReturnValue = HandleLicense();
                    }
                    else
                    {
                        // A container with no plugin leaves the return value false.
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Plugin not found", enmExceptionType.Unexpected, Constants.EMPTY_STRING);
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "PluginContainer not found", enmExceptionType.Unexpected, Constants.EMPTY_STRING);
                }
			}
			catch(Exception exc)
			{
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, exc, enmExceptionType.Unexpected, exc.StackTrace);
			}

			return l_bReturnValue;
		}

        #region ILocalizable Members
        /// <summary>
        /// Both arguments must be non-null. Otherwise nothing changes and any earlier culture and
        /// resource manager stay in use.
        /// </summary>
        public void Localize(System.Globalization.CultureInfo objCultureInfo, System.Resources.ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                // Sets both cultures on the calling thread only, so resource lookups and
                // formatting on that thread follow the given culture.
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }
        #endregion

        /// <summary>
        /// Has no body, so calling it has no effect.
        /// </summary>
        public void ExecuteTest()
        {
        }

        /// <summary>
        /// Drops the manager, form and component references and always returns true. Flags, the
        /// token, the identity strings and m_objRM are kept. Other methods need Connect and
        /// Initialize again before use, because the exception manager and the other managers are
        /// now null.
        /// </summary>
        public bool Uninitialize()
		{
            m_objLicenseMgr = null;
            if (m_objLicenseForm != null)
            {
                // The form gets its own Uninitialize before the reference is dropped.
                m_objLicenseForm.Uninitialize();
            }
            m_objLicenseForm = null;
            m_objIToolInfrastructure = null;
            m_objIPluginContainer = null;
            m_objIPlugin = null;
            m_objIEntityMgr = null;
            m_objIExceptionMgr = null;
            m_objIMenuMgr = null;
            m_objIToolbarMgr = null;
            m_objIViewMgr = null;
            m_strFeatures = null;
            m_strFeatureSupportedViews = null;
			return true;
		}

        #region ILicenseMgr Members

        /// <summary>
        /// Each call builds a new form bound to the current license component, connects it and
        /// localizes it with the stored culture and resources. It returns the form's Initialize
        /// result, which every caller here ignores.
        /// </summary>
        private bool InitializeLicenseForm()
        {
            bool l_bReturnVal = false;

            m_objLicenseForm = new LicenseForm(m_objLicenseMgr);
            m_objLicenseForm.Connect(m_objIToolInfrastructure);
            m_objLicenseForm.Localize(m_objCultureInfo, m_objRM);

            l_bReturnVal = m_objLicenseForm.Initialize();

            return l_bReturnVal;

        }

        /// <summary>
        /// Handler for the Install button, attached by InstallLicense. It copies the chosen
        /// certificate into the system directory through the license component and maps the
        /// returned status to a localized message. Every outcome, success included, ends in a
        /// Manageable report tagged "warning".
        /// </summary>
        private void Install_Click(object sender, System.EventArgs e)
        {
            string l_strMethodNameBase = "Install_Click";
            try
            {
                if (m_objLicenseMgr != null)
                {
                    // An empty certificate path only asks for a valid path and puts focus back on
                    // that box.
                    if (m_objLicenseForm.m_txtLicensePath.Text.Length > 0)
                    {
                        object InIntLicensePath = (object)m_objLicenseForm.m_txtLicensePath.Text;
                        object InIntDeployPath = (object)System.Environment.SystemDirectory;
                        // The deploy path is the system directory plus the last backslash segment
                        // of the source path. For D:\certs\app.lic, LastIndexOf gives 8 and
                        // Substring(8) is \app.lic, so that segment is appended to the system
                        // directory. With no backslash, or one only at index 0, the deploy path is
                        // the bare system directory.
                        int l_intLastIndex = m_objLicenseForm.m_txtLicensePath.Text.LastIndexOf("\\");
                        if (l_intLastIndex > 0)
                        {
                            // Concatenating a string onto the object variable produces a string,
                            // so the later casts to string hold.
                            InIntDeployPath += m_objLicenseForm.m_txtLicensePath.Text.Substring(l_intLastIndex);
                        }

                        // Any earlier copy at the deploy path is deleted so the component installs
                        // to a path with no existing file.
                        if (System.IO.File.Exists((string)InIntDeployPath))
                        {
                            System.IO.File.Delete((string)InIntDeployPath);
                        }

                        int l_intLicenseStatus = m_objLicenseMgr.InstallCertificate((string)InIntLicensePath, (string)InIntDeployPath);
                        string l_strLicenseInformation = Constants.EMPTY_STRING;

                        // Reset before the switch so that only the success branch can leave the
                        // flag true.
                        m_bLicensed = false;

                        switch (l_intLicenseStatus)
                        {
                            // Status 1 is success, and the dialog is closed before features are
                            // applied or a restart is requested.
                            case 1:
                                l_strLicenseInformation = m_objRM.GetString("LICENSE_INSTALLED_SUCCESSFULLY_APPLN_LAUNCH");
                                m_objLicenseForm.Close();
                                //because if we install license for the first time after restarting the application it is not loading the license.
                                if (m_bToolStartUpCheck == true)
                                {
                                    m_bToolStartUpCheck = false;
                                    m_bLicensed = ApplyFeatures();
                                }
                                else
                                {
                                    // From the menu, the new certificate needs a restart. The user
                                    // is told, and an event named "Exit" with code 175 is raised
                                    // through the tool event manager.
                                    m_bLicensed = true;

                                    System.Windows.Forms.MessageBox.Show(m_objRM.GetString("KINDLY_START_APPLN_AGAIN_CURRENTLY_INSTALL_LICENSE_TAKE_EFFECT") + m_objRM.GetString("APPLN_SHUTDOWN_AUTOMATICALLY"),m_objRM.GetString("LICENSE"));

                                    IToolEventMgr objIToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();
                                    EntityEventArgs objEntityEventArgs = new EntityEventArgs();
                                    objEntityEventArgs.EventCode = 175;
                                    objEntityEventArgs.EventName = "Exit";

                                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                                }
                                
                                break;
                            // Each failure status picks a resource message, then appends the ERROR
                            // and ID labels and the numeric status. Some statuses share a message,
                            // and any status not listed falls to the generic installation-problem
                            // text.
                            case -99:
                                l_strLicenseInformation = m_objRM.GetString("LICENSE_CERTIFICATE_NOT_INTENDED_THIS_MACHINE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case 0:
                                l_strLicenseInformation = m_objRM.GetString("CERTIFICATE_INVALID") + m_objRM.GetString("ERROR") + m_objRM.GetString("ID") + "  : " + l_intLicenseStatus;
                                break;
                            case -5:
                                l_strLicenseInformation = m_objRM.GetString("DEPLOYMENT_PATH_WRONG_LICENSE_CERTIFICATE_INVALID") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case -1:
                                l_strLicenseInformation = m_objRM.GetString("DEPLOYMENT_PATH_WRONG_LICENSE_CERTIFICATE_INVALID") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case -11:
                                l_strLicenseInformation = m_objRM.GetString("DATE_TAMPERED_CURRENT_DATE_LESSER_THAN_CERTIFICATE_DATE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case -3:
                                l_strLicenseInformation = m_objRM.GetString("NEW_UPGRADE_COMPATIBILITY") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case -4:
                                l_strLicenseInformation = m_objRM.GetString("LICENSE_ALREADY_TERMINATED_EXPIRED") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case -2:
                                l_strLicenseInformation = m_objRM.GetString("DATE_TAMPERED_CURRENT_DATE_LESSER_THAN_CERTIFICATE_DATE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case 7:
                                l_strLicenseInformation = m_objRM.GetString("CERTIFICATE_CONTENT_NOT_VALID") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case 9:
                                l_strLicenseInformation = m_objRM.GetString("XML_CREATION_FAILS") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case 98:
                                l_strLicenseInformation = m_objRM.GetString("CERTIFICATE_ALREADY_PRESENT_LICENSE_USGFILE_INVALID_XMLDOM_FAILED") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case 10:
                                l_strLicenseInformation = m_objRM.GetString("LICENSE_CERTIFICATE_NOT_INTENDED_THIS_MACHINE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            default:
                                l_strLicenseInformation = m_objRM.GetString("PROBLEM_IN_INSTALLING_LICENSE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                        }
                        // The message built above, the success text included, goes to the
                        // exception manager as Manageable with the "warning" tag.
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, l_strLicenseInformation, enmExceptionType.Manageable, Constants.EMPTY_STRING, "warning");
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("PLEASE_GIVE_VALID_LICENSE_CERTIFICATE_PATH"), enmExceptionType.Manageable, Constants.EMPTY_STRING);
                        m_objLicenseForm.m_txtLicensePath.Focus();
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "LicenseComponent is not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING,"warning");
                }
            }
            catch (Exception exc)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, exc, enmExceptionType.Unexpected, exc.StackTrace);
            }
        }
                
        /// <summary>
        /// Handler for the Terminate button, attached by TerminateLicense. It needs the installed
        /// certificate path and an output path, and asks the component to write a termination file
        /// there. On status 1 it closes the dialog and raises the "Exit" event. Unlike
        /// Install_Click, it never changes m_bLicensed.
        /// </summary>
        private void Terminate_Click(object sender, System.EventArgs e)
        {
            bool l_bReturnVal = false;
            string l_strMethodNameBase = "Terminate_Click";

            if (m_objLicenseMgr != null)
            {
                // Both paths are checked in turn. Whichever is empty gets a warning and the focus.
                if (m_objLicenseForm.m_txtLicensePath.Text.Length > 0)
                {
                    if (m_objLicenseForm.m_txtTerminationPath.Text.Length > 0)
                    {
                        object InIntLicensePath = (object)m_objLicenseForm.m_txtLicensePath.Text;
                        object InIntTerminationCertificatePath = (object)m_objLicenseForm.m_txtTerminationPath.Text;

                        // Any existing file at the termination path is deleted first, so the
                        // component writes a fresh file there.
                        if (System.IO.File.Exists((string)InIntTerminationCertificatePath))
                        {
                            System.IO.File.Delete((string)InIntTerminationCertificatePath);
                        }

                        int l_intLicenseStatus = m_objLicenseMgr.TerminateCertificate((string)InIntLicensePath, (string)InIntTerminationCertificatePath);
                        string l_strLicenseInformation = Constants.EMPTY_STRING;

                        switch (l_intLicenseStatus)
                        {
                            // Success sends two messages, closes the dialog and raises "Exit" with
                            // code 175. Setting l_bReturnVal to true stops the warning after the
                            // switch.
                            case 1:
                                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("LICENSE_TERMINATE_FILE_GENERATED"), enmExceptionType.Manageable, Constants.EMPTY_STRING);
                                m_objLicenseForm.Close();
                                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("LICENSE_TERMINATED") + m_objRM.GetString("APPLN_SHUTDOWN_AUTOMATICALLY"), enmExceptionType.Manageable, Constants.EMPTY_STRING);
                                l_bReturnVal = true;

                                IToolEventMgr objIToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();
                                EntityEventArgs objEntityEventArgs = new EntityEventArgs();
                                objEntityEventArgs.EventCode = 175;
                                objEntityEventArgs.EventName = "Exit";

                                objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                                break;
                            // Every failure builds a message and, except this first one, moves
                            // focus back to the termination path box so the user can correct it.
                            case -99:
                                l_strLicenseInformation = m_objRM.GetString("NOT_INITIALIZED") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                break;
                            case -1:
                                l_strLicenseInformation = m_objRM.GetString("CANT_LOAD_LICENSE_DEPLOY_FILE_PATH_INVALID") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                m_objLicenseForm.m_txtTerminationPath.Focus();
                                break;
                            case -2:
                                l_strLicenseInformation = m_objRM.GetString("CANT_TERMINATE_NEW_LICENSE_WHEN_UPGRADE_EXISTS") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                m_objLicenseForm.m_txtTerminationPath.Focus();
                                break;
                            case -4:
                                l_strLicenseInformation = m_objRM.GetString("LICENSE_ALREADY_TERMINATED") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                m_objLicenseForm.m_txtTerminationPath.Focus();
                                break;
                            case -5:
                                l_strLicenseInformation = m_objRM.GetString("TERMINATION_FILE_PATH_INVALID_ERROR_CREATING_DOM_POINTER") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                m_objLicenseForm.m_txtTerminationPath.Focus();
                                break;
                            case -6:
                                l_strLicenseInformation = m_objRM.GetString("CANNOT_TERMINATE_DEMO_LICENSE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                m_objLicenseForm.m_txtTerminationPath.Focus();
                                break;
                            case -7:
                                l_strLicenseInformation = m_objRM.GetString("CERTIFICATE_CONTENT_NOT_VALID") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                m_objLicenseForm.m_txtTerminationPath.Focus();
                                break;
                            case -9:
                                l_strLicenseInformation = m_objRM.GetString("XML_CREATION_FAILS") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                m_objLicenseForm.m_txtTerminationPath.Focus();
                                break;
                            case -12:
                                l_strLicenseInformation = m_objRM.GetString("INFORMATION_FILE_WRITE_ERROR") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                m_objLicenseForm.m_txtTerminationPath.Focus();
                                break;
                            default:
                                l_strLicenseInformation = m_objRM.GetString("PROBLEM_TERMINATING_CERTIFICATE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intLicenseStatus;
                                m_objLicenseForm.m_txtTerminationPath.Focus();
                                break;

                        }
                        // Only failures reach this report. On success the message string is still
                        // empty and the success messages were already sent.
                        if (l_bReturnVal == false)
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, l_strLicenseInformation, enmExceptionType.Manageable, Constants.EMPTY_STRING,"warning");
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("PLEASE_GIVE_VALID_TERMINATION_FILE_PATH"), enmExceptionType.Manageable, Constants.EMPTY_STRING, "warning");
                        m_objLicenseForm.m_txtTerminationPath.Focus();
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("PLEASE_GIVE_VALID_LICENSE_CERTIFICATE_PATH"), enmExceptionType.Manageable, Constants.EMPTY_STRING, "warning");
                    m_objLicenseForm.m_txtLicensePath.Focus();
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "LicenseComponent is not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }
        }        
        
        /// <summary>
        /// Handler for the Generate button, attached by GenerateHostID. It asks the component to
        /// write machine information to the typed path. Success closes the dialog and sets
        /// m_bHostIDGenerated, which GenerateHostID returns. Any other status keeps the dialog open
        /// with focus on the path.
        /// </summary>
        private void Generate_Click(object sender, System.EventArgs e)
        {
            string l_strMethodNameBase = "Generate_Click";
            if (m_objLicenseMgr != null)
            {
                if (m_objLicenseForm.m_txtMachineInfoPath.Text.Length > 0)
                {
                    // Equals(1) compares the component's returned status with the integer 1, and
                    // only that value counts as success.
                    if (m_objLicenseMgr.GetHostId(m_objLicenseForm.m_txtMachineInfoPath.Text).Equals(1))
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("MACHINE_INFO_FILE_GENERATED"), enmExceptionType.Manageable, Constants.EMPTY_STRING, "warning");
                        m_objLicenseForm.Close();
                        m_bHostIDGenerated = true;
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("INPUT_HOSTID_FILENAME_WRONG_MSXML4DLL_NOT_IN_SYSTEM32_FOLDER"), enmExceptionType.Manageable, Constants.EMPTY_STRING);
                        m_objLicenseForm.m_txtMachineInfoPath.Focus();
                    }
                }
                else
                {
                    // For an empty path, the hint text is passed as the last argument rather than
                    // folded into the message.
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("INVALID_MACHINE_INFO_PATH"), enmExceptionType.Manageable, m_objRM.GetString("PLEASE_GIVE_VALID_MACHINE_INFO_PATH"));
                    m_objLicenseForm.m_txtMachineInfoPath.Focus();
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "LicenseComponent is not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING);
            }
        }
        
        /// <summary>
        /// Ticking the check box stands for a machine information file that already exists, so the
        /// dialog closes and the step counts as done. Unticking it does nothing.
        /// </summary>
        private void HidFileExistance_Checked(object sender, System.EventArgs e)
        {
            if (m_objLicenseForm.m_objChkBoxHIDFileExistance.Checked == true)
            {
                m_objLicenseForm.Close();
                m_bHostIDGenerated = true;
            }
        }

        /// <summary>
        /// Splits m_strLicenseToken on pipes into six-field groups. Field 4 of each group goes into
        /// m_strFeatures, and fields 2, 3 and 5 set the license type, validity and grace period, so
        /// the last group's values win. Returns UpdateUserAboutExpiry's result, or false for an
        /// empty token or fewer than six fields.
        /// </summary>
        private bool FillFeatureSet()
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "FillFeatureSet";
            // The builder is recreated on every call, so features from an earlier token never
            // carry over.
            m_strFeatures = new StringBuilder();
            string l_strToken  = m_strLicenseToken;
            if (l_strToken != Constants.EMPTY_STRING && l_strToken != Constants.NULL_STRING)
            {
                string[] l_strToken1 = l_strToken.Split(Constants.CHAR_PIPE);
                // Integer division drops leftover fields: 13 fields give 2 groups and the
                // thirteenth field is ignored, while 5 fields give 0 groups and "No Valid License
                // Available".
                int l_intListCount = l_strToken1.Length / 6;
                if (l_intListCount > 0)
                {
                    string[][] l_strTokenList = new string[l_intListCount][];

                    int l_intJ = 0;
                    int l_intI = 0;
                    for (; l_intJ < l_intListCount; l_intJ++)
                    {
                        l_strTokenList[l_intJ] = new string[6];
                        l_strTokenList[l_intJ][0] = l_strToken1[l_intI];
                        l_strTokenList[l_intJ][1] = l_strToken1[l_intI + 1];
                        l_strTokenList[l_intJ][2] = l_strToken1[l_intI + 2];
                        l_strTokenList[l_intJ][3] = l_strToken1[l_intI + 3];
                        l_strTokenList[l_intJ][4] = l_strToken1[l_intI + 4];
                        l_strTokenList[l_intJ][5] = l_strToken1[l_intI + 5];

                        // For a group a|b|ByDate|30|[EEC-101]|10, the feature [EEC-101] is
                        // appended, validity becomes "30", grace "10" and type "ByDate".
                        m_strFeatures.Append(l_strTokenList[l_intJ][4]);
                        m_strFeatures.Append(Constants.CHAR_SEMICOLON);
                        m_strValidityPeriod = l_strTokenList[l_intJ][3];
                        m_strGracePeriod = l_strTokenList[l_intJ][5];
                        m_strLicenseType = l_strTokenList[l_intJ][2];

                        l_intI = l_intI + 6;
                    }
                    // Drops the trailing semicolon. At least one group exists here, so the builder
                    // holds at least that separator.
                    m_strFeatures.Remove(m_strFeatures.Length - 1, 1);

                    // The expiry check decides the result. A validity of 0 makes it false, and
                    // GetFeatures then returns an empty feature string.
                    l_bReturnValue = UpdateUserAboutExpiry();
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "No Valid License Available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "License Token is invalid", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }
            return l_bReturnValue;
        }
                
        /// <summary>
        /// Turns the license's feature entries into four code lists by the type prefix inside the
        /// brackets, then applies them. Framework and custom codes go first (hide everything, then
        /// show), entity events next, views last. Returns true once a non-empty feature string has
        /// been walked, whatever happened to single entries, and false when GetFeatures gives
        /// nothing.
        /// </summary>
        private bool ApplyFeatures()
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "ApplyFeatures";

            ArrayList l_arrEntityEventList = new ArrayList();
            ArrayList l_arrFrameworkEventList = new ArrayList();
            ArrayList l_arrCustomEventList = new ArrayList();
            ArrayList l_arrViewReferenceList = new ArrayList();

            string[] l_strSplitByComma;
            int l_intDashIndex, l_intCommaIndex;
            string l_strFetureType = Constants.EMPTY_STRING;
            string l_strFeatureCode = Constants.EMPTY_STRING;
            int l_intCode;
                        
            string l_strFeatureString = GetFeatures();
            if (l_strFeatureString != Constants.EMPTY_STRING && l_strFeatureString != Constants.NULL_STRING)
            {
                // Entries are separated by the semicolons that FillFeatureSet placed between them.
                l_strSplitByComma = l_strFeatureString.Split(Constants.CHAR_SEMICOLON);
                for (int l_intIndex = 0; l_intIndex < l_strSplitByComma.Length; l_intIndex++)
                {
                    l_strFetureType = Constants.EMPTY_STRING;
                    l_strFeatureCode = Constants.EMPTY_STRING;
                    // Trace for [EEC-101]: the dash is at 4, so l_intDashIndex is 5; the ']' is at
                    // 8, so l_intCommaIndex is 7. A missing dash gives 0, and a missing ']' gives
                    // -2, which fails the check below.
                    l_intDashIndex = l_strSplitByComma[l_intIndex].IndexOf("-") + 1;
                    l_intCommaIndex = l_strSplitByComma[l_intIndex].IndexOf(']') - 1;
                    if (l_intDashIndex > -1 && l_intDashIndex < l_strSplitByComma[l_intIndex].Length)
                    {
                        if (l_intCommaIndex > -1 && l_intCommaIndex < l_strSplitByComma[l_intIndex].Length)
                        {
                            // Codes need at least two characters: "[EEC-7]" gives 5 for both
                            // indexes, a difference of 0, and is reported as having no feature
                            // code.
                            if (l_intCommaIndex - l_intDashIndex > 0)
                            {
                                // The type is the three characters after '['. Without a '[',
                                // IndexOf gives -1, so the first three characters are taken. For
                                // [EEC-101] the code is Substring(5, 3), which is "101".
                                l_strFetureType = l_strSplitByComma[l_intIndex].Substring(l_strSplitByComma[l_intIndex].IndexOf('[') + 1, 3);
                                l_strFeatureCode = l_strSplitByComma[l_intIndex].Substring(l_intDashIndex, (l_intCommaIndex - l_intDashIndex) + 1);
                                if (l_strFeatureCode != Constants.EMPTY_STRING && l_strFeatureCode != Constants.NULL_STRING)
                                {
                                    if (l_strFetureType != Constants.EMPTY_STRING && l_strFetureType != Constants.NULL_STRING)
                                    {
                                        try
                                        {
                                            // A code that is not a number throws, is reported in
                                            // the catch, and the loop moves on to the next entry.
                                            // Types other than the four listed are dropped without
                                            // a report.
                                            l_intCode = Convert.ToInt32(l_strFeatureCode);
                                            switch (l_strFetureType)
                                            {
                                                case "EEC":
                                                    l_arrEntityEventList.Add(l_intCode);
                                                    break;
                                                case "FEC":
                                                    l_arrFrameworkEventList.Add(l_intCode);
                                                    break;
                                                case "CEC":
                                                    l_arrCustomEventList.Add(l_intCode);
                                                    break;
                                                case "VRC":
                                                    l_arrViewReferenceList.Add(l_intCode);
                                                    break;
                                            }
                                        }
                                        catch (Exception l_objException)
                                        {
                                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, l_objException, enmExceptionType.Unexpected, l_objException.StackTrace);
                                        }
                                    }
                                    else
                                    {
                                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Invalid Feature Type", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                                    }
                                }
                                else
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Invalid Feature Code", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                                }
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Feature string not contains any Feature code", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Feature string not contains any Feature code", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                        }
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Feature string not contains any Feature code", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                    }
                }

                // Order matters: the framework step hides every menu and toolbar item first, so
                // the entity events shown afterwards stay visible. Calling it later would hide
                // them again.
                UpdateFrameworkAndCustomEventFeatures(l_arrFrameworkEventList, l_arrCustomEventList);
                UpdateEntityEventFeatures(l_arrEntityEventList);
                UpdateViewFeatures(l_arrViewReferenceList);

                l_bReturnValue = true;
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Invalid Feature string", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }

            return l_bReturnValue;
        }

        /// <summary>
        /// For each entity, a plugin event whose code is not licensed is removed from the entity's
        /// collection, and a licensed one has its menu and toolbar item shown by event name.
        /// Returns true after the loop when entities and both managers exist. An entity without
        /// events is reported and skipped.
        /// </summary>
        private bool UpdateEntityEventFeatures(ArrayList arrEntityEventList)
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "UpdateEntityEventFeatures";
            
            if (arrEntityEventList != null && arrEntityEventList.Count > 0)
            {
                if (m_objIEntityMgr != null)
                {
                    EntityCollection l_objEntityCollection = m_objIEntityMgr.GetEntityCollection();
                    if (l_objEntityCollection != null)
                    {
                        if (l_objEntityCollection.Count > 0)
                        {
                            if (m_objIMenuMgr != null && m_objIToolbarMgr != null)
                            {
                                Entity l_objEntity;
                                for (int l_intEntityCount = 0; l_intEntityCount < l_objEntityCollection.Count; l_intEntityCount++)
                                {
                                    l_objEntity = l_objEntityCollection[l_intEntityCount];

                                    if (l_objEntity != null && l_objEntity.PluginEventCollection != null && l_objEntity.PluginEventCollection.Count > 0)
                                    {
                                        for (int l_intPluginEventCount = 0; l_intPluginEventCount < l_objEntity.PluginEventCollection.Count; l_intPluginEventCount++)
                                        {
                                            // ArrayList.Contains compares the boxed values with
                                            // Equals, so a match needs EventCode to box to the
                                            // same int type as the codes added in ApplyFeatures.
                                            if (!arrEntityEventList.Contains(l_objEntity.PluginEventCollection[l_intPluginEventCount].EventCode))
                                            {
                                                // The unlicensed event is removed from the entity's
                                                // collection by passing its event code.
                                                l_objEntity.PluginEventCollection.Remove(l_objEntity.PluginEventCollection[l_intPluginEventCount].EventCode);
                                            }
                                            else
                                            {
                                                // Licensed events are shown by name in both the menu
                                                // and the toolbar, undoing the earlier HideAll for
                                                // those items.
                                                m_objIMenuMgr.ShowItem(l_objEntity.PluginEventCollection[l_intPluginEventCount].Name);
                                                m_objIToolbarMgr.ShowItem(l_objEntity.PluginEventCollection[l_intPluginEventCount].Name);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Entity Collection is empty", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                                    }
                                }
                                l_bReturnValue = true;
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "MenuMgr/ToolbarMgr is not found", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Entity Collection is empty", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                        }
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Entity Collection not found", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "EntityMgr not found", enmExceptionType.Unexpected, Constants.EMPTY_STRING);
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Entity Event List is not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }

            return l_bReturnValue;
        }

        /// <summary>
        /// Hides every menu and toolbar item, re-shows the View menu and button, then shows
        /// licensed framework codes, licensed custom codes and the mandatory set. The value
        /// returned is UpdateMandatoryEventFeatures' alone, because each step overwrites the
        /// earlier result.
        /// </summary>
        private bool UpdateFrameworkAndCustomEventFeatures(ArrayList arrFrameworkEventList, ArrayList arrCustomEventList)
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "UpdateFrameworkAndCustomEventFeatures";

            if (m_objIMenuMgr != null)
            {
                m_objIMenuMgr.HideAllMenuItems();
                // The View parent menu and the View toolbar button are found by localized name and
                // kept visible whatever the license grants.
                CustomMenuItem l_objCustomMenuItem = m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("VIEW"));
                if(l_objCustomMenuItem != null)
                {
                    l_objCustomMenuItem.VisibleINUI = true;
                    l_objCustomMenuItem.Visible = true;
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "View Menu not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "MenuMgr not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }

            if (m_objIToolbarMgr != null)
            {
                m_objIToolbarMgr.HideAllToolbarItems();
                ToolStripItem l_objToolStripButton = m_objIToolbarMgr.FindToolbarButton(m_objRM.GetString("VIEW"));
                if (l_objToolStripButton != null)
                {
                    l_objToolStripButton.Visible = true;
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "View Toolbar not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "ToolbarMgr not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }

            // An empty framework or custom list is only reported; the remaining steps still run.
            if (arrFrameworkEventList != null && arrFrameworkEventList.Count > 0)
            {
                l_bReturnValue = UpdateMenusAndToolbars(arrFrameworkEventList);
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Framework Event List not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }

            if (arrCustomEventList != null && arrCustomEventList.Count > 0)
            {
                l_bReturnValue = UpdateMenusAndToolbars(arrCustomEventList);
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Custom Event List not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }

            l_bReturnValue = UpdateMandatoryEventFeatures();

            return l_bReturnValue;
            
        }

        /// <summary>
        /// For each code, finds the menu item, strips Constants.MENU_SEPARATOR_KEY from its text
        /// and shows the item with that name in both menu and toolbar, so toolbar buttons are
        /// matched by menu text. Codes without a menu item are reported and skipped. Returns true
        /// when the list is non-empty and both managers exist, even if some items were not found.
        /// </summary>
        private bool UpdateMenusAndToolbars(ArrayList arrItemList)
        {
            bool l_bReturnValue = false;
            string l_strItemName = Constants.EMPTY_STRING;
            CustomMenuItem l_objMenuItem= null;

            string l_strMethodNameBase = "UpdateMenusAndToolbars";

            if (arrItemList != null && arrItemList.Count > 0)
            {
                if (m_objIMenuMgr != null)
                {
                    if (m_objIToolbarMgr != null)
                    {
                        for (int l_intCount = 0; l_intCount < arrItemList.Count; l_intCount++)
                        {
                            // The cast needs each element to be a boxed int, as every caller here
                            // adds.
                            l_objMenuItem = m_objIMenuMgr.FindMenuItemByCode((int)arrItemList[l_intCount]);

                            if (l_objMenuItem != null)
                            {
                                l_strItemName = l_objMenuItem.Text;
                                l_strItemName = l_strItemName.Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING);

                                m_objIMenuMgr.ShowItem(l_strItemName);
                                m_objIToolbarMgr.ShowItem(l_strItemName);

                                l_objMenuItem = null;
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Specified Menu Item not found", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                            }

                        }
                        l_bReturnValue = true;
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "ToolbarMgr not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "MenuMgr not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Event List not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }

            return l_bReturnValue;
        }

        /// <summary>
        /// Looks up each view code's name and stores the names joined with commas; for example,
        /// codes resolving to Map and Tree give "Map,Tree". An empty list or a missing view manager
        /// leaves the stored list unchanged and returns false.
        /// </summary>
        private bool UpdateViewFeatures(ArrayList arrViewReferenceList)
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "UpdateViewFeatures";

            if (arrViewReferenceList != null && arrViewReferenceList.Count > 0)
            {
                if (m_objIViewMgr != null)
                {
                    m_strFeatureSupportedViews = new StringBuilder();
                    for (int l_intCount = 0; l_intCount < arrViewReferenceList.Count; l_intCount++)
                    {
                        m_strFeatureSupportedViews.Append(m_objIViewMgr.GetViewName((int)arrViewReferenceList[l_intCount]));
                        m_strFeatureSupportedViews.Append(Constants.CHAR_COMMA);
                    }
                    // Drops the trailing comma left by the loop.
                    m_strFeatureSupportedViews.Remove(m_strFeatureSupportedViews.Length - 1, 1);
                    l_bReturnValue = true;
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "ViewMgr is not found", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Supported View reference list is not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }

            return l_bReturnValue;
        }

        /// <summary>
        /// Warns about approaching expiry for license types other than Permanent and Demo. Returns
        /// false only when the rounded validity is 0. Missing values, text that is not a number and
        /// every other period leave the result true.
        /// </summary>
        private bool UpdateUserAboutExpiry()
        {
            bool l_bReturnValue = true;
            string l_strMethodName = "UpdateUserAboutExpiry";

            int intGracePeriod = 0;
            int intValidityPeriod = 0;
            if (m_strGracePeriod != Constants.NULL_STRING && m_strGracePeriod != Constants.EMPTY_STRING)
            {
                if (m_strValidityPeriod != Constants.NULL_STRING && m_strValidityPeriod != Constants.EMPTY_STRING)
                {
                    if (m_strLicenseType != Constants.NULL_STRING && m_strLicenseType != Constants.EMPTY_STRING)
                    {
                        if (!m_strLicenseType.Equals("Permanent") && !m_strLicenseType.Equals("Demo"))
                        {
                            string l_strLicenseType = Constants.EMPTY_STRING;
                            string l_strInformationToUser = Constants.EMPTY_STRING;
                            // The unit word is DAYS for ByDate and USAGES for ByUses, and empty
                            // for any other type name.
                            if (m_strLicenseType.Equals("ByDate"))
                                l_strLicenseType = m_objRM.GetString("DAYS");
                            if (m_strLicenseType.Equals("ByUses"))
                                l_strLicenseType = m_objRM.GetString("USAGES");
                            try
                            {
                                intGracePeriod = Convert.ToInt32(m_strGracePeriod);
                                // Grace must be integer text. Validity is parsed as a float and
                                // rounded by Convert.ToInt32 to the nearest integer, ties to even:
                                // "29.6" becomes 30 and "2.5" becomes 2.
                                intValidityPeriod = Convert.ToInt32(float.Parse(m_strValidityPeriod));
                                // With validity 5 and grace 10, the user is told the license
                                // expires in 5 days or usages. Validity 12 with grace 10 gives no
                                // message, and a negative validity gives none either.
                                if (intValidityPeriod > 1 && intValidityPeriod <= intGracePeriod)
                                {
                                    l_strInformationToUser = m_objRM.GetString("LICENSE_PRODUCT_WILL_EXPIRE_IN") + intValidityPeriod.ToString() + l_strLicenseType + m_objRM.GetString("DOT_PLEASE_RENEW_LICENSE");
                                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, l_strInformationToUser, enmExceptionType.Manageable, Constants.EMPTY_STRING, "warning");
                                }
                                else if (intValidityPeriod == 1)
                                {
                                    l_strInformationToUser = m_objRM.GetString("LICENSE_PRODUCT_EXPIRES_THIS_INSTANT_PLEASE_RENEW_LICENSE");
                                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, l_strInformationToUser, enmExceptionType.Manageable, Constants.EMPTY_STRING);
                                }
                                else if (intValidityPeriod == 0)
                                {
                                    // The expired text begins with a fixed English phrase,
                                    // followed by the localized renew hint.
                                    l_strInformationToUser = "License has expired" + m_objRM.GetString("DOT_PLEASE_RENEW_LICENSE");
                                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, l_strInformationToUser, enmExceptionType.Manageable, Constants.EMPTY_STRING);
                                    l_bReturnValue = false;
                                }
                            }
                            catch (Exception exc)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, exc, enmExceptionType.Unexpected, exc.StackTrace);
                            }
                        }//Demo or permanent
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, "Invalid License type", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, "Invalid Validity period", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, "Invalid Grace period", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }
            return l_bReturnValue;
        }

        /// <summary>
        /// Hides the License Management menu entry by its localized name and returns the menu
        /// manager's result. Needs m_objIMenuMgr and m_objRM to be set, which Initialize and
        /// Localize do beforehand.
        /// </summary>
        private bool UpdateLicenseManagementMenus()
        {
            bool l_bReturnValue = false;

            //Hiding License Management
            l_bReturnValue = m_objIMenuMgr.HideItem(m_objRM.GetString("LICENSE_MANAGEMENT"));
            return l_bReturnValue;
        }
            
        /// <summary>
        /// Shows a fixed set of 21 framework event codes whatever the license contains, through
        /// UpdateMenusAndToolbars, and returns its result. It runs after HideAllMenuItems and
        /// HideAllToolbarItems, so these items end up visible.
        /// </summary>
        private bool UpdateMandatoryEventFeatures()
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "UpdateMandatoryEventFeatures";

            string l_strMandatoryFrameworkEvents = "208,191,166,162,186,224,168,176,195,182,203,193,199,407,408,220,225,226,228,230,175";

            string[] l_strSplitByComma = l_strMandatoryFrameworkEvents.Split(Constants.CHAR_COMMA);
            if (l_strSplitByComma != null && l_strSplitByComma.Length > 0)
            {
                ArrayList l_arrMandatoryFrameworkEvents = new ArrayList();

                int l_intCode = 0;
                for (int l_intCount = 0; l_intCount < l_strSplitByComma.Length; l_intCount++)
                {
                    try
                    {
                        // An entry that fails to parse is reported and skipped, and the remaining
                        // codes are still shown.
                        l_intCode = Convert.ToInt32(l_strSplitByComma[l_intCount]);
                        l_arrMandatoryFrameworkEvents.Add(l_intCode);
                    }
                    catch (Exception l_objException)
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, l_objException, enmExceptionType.Unexpected, l_objException.StackTrace);
                    }
                }

                l_bReturnValue = UpdateMenusAndToolbars(l_arrMandatoryFrameworkEvents);
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "Invalid Mandatory Framework Event List", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
            }

            return l_bReturnValue;
        }

        
        #endregion


        #region IHandler Members

        /// <summary>
        /// Routes the three subscribed event names to their dialogs. Other names are ignored, and
        /// each dialog's boolean result is discarded.
        /// </summary>
        public void EventHandler(object sender, EntityEventArgs args)
        {
            switch (args.EventName)
            {
                case "GenerateMachineInformation":
                    GenerateHostID();
                    break;
                case "InstallLicense":
                    InstallLicense();
                    break;
                case "TerminateLicense":
                    TerminateLicense();
                    break;
            }
        }

        #endregion
        #region ILicenseMgr Members

        /// <summary>
        /// Must run before Initialize. It stores the infrastructure, takes the exception manager
        /// from it, and keeps the identity strings for the license component.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure, string strVendorName, string strApplicationName, string strVersionName)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIExceptionMgr = objIToolInfrastructure.GetIExceptionMgr();
            m_strVendorName = strVendorName;
            m_strApplicationName = strApplicationName;
            m_strVersionName = strVersionName;
        }

        /// <summary>
        /// Initializes the license component with the stored identity strings. Status 1 leads to
        /// the token check, and every other status is reported with a localized message, leaving
        /// the result false.
        /// </summary>
        public bool HandleLicense()
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "HandleLicense";

            try
            {
                if (m_objLicenseMgr != null)
                {
                    int l_intStatus = m_objLicenseMgr.Initialize(m_strVendorName, m_strApplicationName, m_strVersionName, "", 0, 2, 0);
                    switch (l_intStatus)
                    {
                        case -99:
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("LICENSE_FILE_NOT_FOUND") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intStatus, enmExceptionType.Manageable, m_objRM.GetString("CHECK_LICENSE_FILE_AVAILABILITY"));
                            break;
                        case -98:
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("INVALID_LICENSE_FILE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intStatus, enmExceptionType.Manageable, Constants.EMPTY_STRING);
                            break;
                        case -2:
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("DATE_TAMPERED") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intStatus, enmExceptionType.Manageable, m_objRM.GetString("PLEASE_CHANGE_SYSTEM_DATE_TIME_CORRECT_VALUE_AND_TRY_LAUNCH_APPLN") + m_objRM.GetString("APPLN_SHUTDOWN_AUTOMATICALLY"));
                            break;
                        case 1:
                            // The token "NO_ACTIVE_LICENSES" sends the user to the install prompt
                            // instead of feature filtering.
                            m_strLicenseToken = m_objLicenseMgr.GetLicenseTokenString();
                            if (m_strLicenseToken.Equals("NO_ACTIVE_LICENSES"))
                            {
                                
                                // OK runs the host-ID dialog and then the install dialog. Cancel
                                // returns false at once.
                                if (MessageBox.Show(m_objRM.GetString("PRODUCT_LICENSE_INSTALL_OR_NOT"), m_objRM.GetString("LICENSE"), MessageBoxButtons.OKCancel) == DialogResult.OK)
                                {
                                    l_bReturnValue = GenerateHostID();
                                    if (l_bReturnValue == true)
                                    {
                                        // Set before InstallLicense so that on success
                                        // Install_Click applies features immediately rather than
                                        // asking for a restart. InstallLicense then returns
                                        // m_bLicensed.
                                        m_bToolStartUpCheck = true;
                                        l_bReturnValue = InstallLicense();
                                    }
                                    else
                                    {
                                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "HostId not generated", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                                    }
                                }
                                else
                                {
                                    return false;
                                }

                            }
                            else
                            {
                                // With an active license, the features are applied now, and their
                                // result becomes the return value.
                                l_bReturnValue = ApplyFeatures();
                            }
                            break;
                        case 0:
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("CANT_LOAD_ACTIVE_LICENSE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intStatus, enmExceptionType.Manageable, Constants.EMPTY_STRING);
                            break;
                        case -9:
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("PROBLEM_XMLDOM_INSTANCE_CREATION") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intStatus, enmExceptionType.Manageable, Constants.EMPTY_STRING);
                            break;
                        case -3:
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("APPLICATION_ENTRY_NOT_MADE") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intStatus, enmExceptionType.Manageable, Constants.EMPTY_STRING);
                            break;
                        default:
                            m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("PROBLEM_LICENSE_INITIALIZATION") + m_objRM.GetString("ERROR") + " " + m_objRM.GetString("ID") + " : " + l_intStatus, enmExceptionType.Manageable, Constants.EMPTY_STRING);
                            break;
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, "LicenseComponent Manager is not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING);
                }
            }
            catch (Exception exc)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, exc, enmExceptionType.Unexpected, exc.StackTrace);
            }

            return l_bReturnValue;
         }

        /// <summary>
        /// Fetches a fresh token with GetLicenseTokenStringEx(2), replacing the one HandleLicense
        /// read, parses it with FillFeatureSet and returns the features joined with semicolons.
        /// Returns an empty string when the component is missing, parsing fails, the expiry check
        /// returns false, or a call throws. ApplyFeatures treats that empty result as an invalid
        /// feature string.
        /// </summary>
        public string GetFeatures()
        {
            string l_strMethodName = "GetFeatures";
            string l_strFeatureString = Constants.EMPTY_STRING;
            bool l_bResult = false;
            try
            {
                if (m_objLicenseMgr != null)
                {
                    m_strLicenseToken = m_objLicenseMgr.GetLicenseTokenStringEx(2);
                    //To fill the feature set by using the license token.
                    l_bResult = FillFeatureSet();
                    if (m_strFeatures != null && l_bResult != false)
                    {
                        l_strFeatureString = m_strFeatures.ToString();
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, "Features are not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, "LicenseComponent Manager is not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING, "warning");
                }
            }
            catch (Exception exc)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, exc, enmExceptionType.Unexpected, Constants.EMPTY_STRING);
            }
            
            return l_strFeatureString;
        }
        #region PublicAPI

        /// <summary>
        /// Opens the install dialog modally with groupBox2 enabled, groupBox1, groupBox3 and the
        /// check box disabled, and Install_Click wired to the new form's button. Returns
        /// m_bLicensed after the dialog closes. Closing without an install attempt leaves whatever
        /// value the flag had before.
        /// </summary>
        public bool InstallLicense()
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "InstallLicense";

            try
            {
                InitializeLicenseForm();
                
                // The Install button is enabled only when the path box already holds non-blank
                // text after the form's own initialization.
                if (!string.IsNullOrEmpty(m_objLicenseForm.m_txtLicensePath.Text.Trim()))
                {
                    m_objLicenseForm.m_btnInstall.Enabled = true;
                }

                m_objLicenseForm.groupBox2.Enabled = true;
                m_objLicenseForm.groupBox1.Enabled = false;
                m_objLicenseForm.groupBox3.Enabled = false;
                m_objLicenseForm.m_objChkBoxHIDFileExistance.Enabled = false;

                m_objLicenseForm.m_btnInstall.Click += new EventHandler(Install_Click);
                // ShowDialog blocks until Install_Click closes the form or the user closes it.
                m_objLicenseForm.ShowDialog();
                
                if (m_bLicensed)
                {
                    l_bReturnValue = true;
                }
            }
            catch (Exception exc)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, exc, enmExceptionType.Unexpected, "");
            }

            return l_bReturnValue;
        }

        /// <summary>
        /// Refuses a Demo license with a message and returns false. Otherwise it opens the dialog
        /// with groupBox3 and groupBox2 enabled, the Install button disabled and Terminate_Click
        /// wired. Returns true when m_bLicensed is false after the dialog. Terminate_Click does not
        /// touch that flag, so the result reflects the last install attempt.
        /// </summary>
        public bool TerminateLicense()
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "TerminateLicense";

            try
            {
                // The license type checked is the one left by the last FillFeatureSet run.
                if (m_strLicenseType != Constants.NULL_STRING && m_strLicenseType != Constants.EMPTY_STRING && m_strLicenseType.Equals("Demo"))
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, m_objRM.GetString("DEMO_LICENSE_CANT_TERMINATED"), enmExceptionType.Manageable, Constants.EMPTY_STRING, "warning");
                    return l_bReturnValue;
                }
                else
                {
                    InitializeLicenseForm();
          
                    m_objLicenseForm.groupBox3.Enabled = true;
                    m_objLicenseForm.groupBox2.Enabled = true;
                    m_objLicenseForm.m_btnInstall.Enabled = false;
                    m_objLicenseForm.groupBox1.Enabled = false;
                    m_objLicenseForm.m_objChkBoxHIDFileExistance.Enabled = false;

                    m_objLicenseForm.m_btnTerminate.Click += new EventHandler(Terminate_Click);
                    m_objLicenseForm.ShowDialog();

                    if (m_bLicensed == false)
                    {
                        l_bReturnValue = true;
                    }
                }
            }
            catch (Exception exc)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, exc, enmExceptionType.Unexpected, exc.StackTrace);
            }

            return l_bReturnValue;
        }

        /// <summary>
        /// Opens the dialog with only groupBox1 and the existing-file check box enabled, and wires
        /// Generate_Click and the check-box handler to the new form. Returns m_bHostIDGenerated
        /// after the dialog closes.
        /// </summary>
        public bool GenerateHostID()
        {
            bool l_bReturnValue = false;
            string l_strMethodNameBase = "GenerateHostID";

            try
            {
                InitializeLicenseForm();
                m_objLicenseForm.groupBox1.Enabled = true;
                m_objLicenseForm.groupBox2.Enabled = false;
                m_objLicenseForm.groupBox3.Enabled = false;
                m_objLicenseForm.m_objChkBoxHIDFileExistance.Enabled = true;
                
                m_objLicenseForm.m_btnGenerate.Click += new EventHandler(Generate_Click);
                m_objLicenseForm.m_objChkBoxHIDFileExistance.CheckedChanged += new EventHandler(HidFileExistance_Checked);

                m_objLicenseForm.ShowDialog();

                if (m_bHostIDGenerated)
                {
                    l_bReturnValue = true;
                }
            }
            catch (Exception exc)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodNameBase, exc, enmExceptionType.Unexpected, "");
            }

            return l_bReturnValue;
        }

        /// <summary>
        /// IsViewSupportedbyLicense
        /// </summary>
        public bool IsViewSupportedbyLicense(string strViewName)
        {
            // Matches by substring against the comma-joined list: with "Map,Tree" stored, "Tree"
            // returns true, and so does "Ma", because IndexOf finds it inside "Map". Empty input,
            // an empty or missing list, and names not found are reported and return false.
            bool l_bReturnValue = false;
            string l_strMethodName = "IsViewSupportedbyLicense";

            if (strViewName != Constants.NULL_STRING && strViewName != Constants.EMPTY_STRING)
            {
                if (m_strFeatureSupportedViews != null && m_strFeatureSupportedViews.Length > 0)
                {
                    if (m_strFeatureSupportedViews.ToString().IndexOf(strViewName) > -1)
                    {
                        l_bReturnValue = true;
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, strViewName + " view is not supported", enmExceptionType.Unexpected, Constants.EMPTY_STRING);
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, "Supported views list not available", enmExceptionType.Unexpected, Constants.EMPTY_STRING);
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, l_strMethodName, "Invalid View name given", enmExceptionType.Unexpected, Constants.EMPTY_STRING);
            }
            return l_bReturnValue;
        }
        #endregion
        #endregion
    }
}

/*
 * A Windows Forms output pane that shows text in a read-only RichTextBox and lets the user or host
 * code replace, append, clear, copy, select or save it. The host is expected to call Connect, then
 * Localize, then Initialize: Connect supplies the exception manager used by every catch block,
 * Localize supplies the ResourceManager that gives the context-menu labels, and Initialize builds
 * the text box and its menu. Right-clicking the box opens that menu, and each menu choice is found
 * by comparing the item's label with the same resource strings. EditOutputWindow is the
 * programmatic entry point, and it moves calls from other threads onto the text box's UI thread
 * before changing it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ToolFramework
{
    public class OutputControl : System.Windows.Forms.UserControl, IOutputControl, IMgr, ILocalizable, IHandler
    {
        /// <summary>
        /// Has the same signature as EditOutputWindow, so that method can wrap itself in this
        /// delegate and hand it to Control.Invoke when called from a non-UI thread.
        /// </summary>
        public delegate bool EditingOutputControl(enmOutputText enmAction, string strText);

        /// <summary>
        /// Kept from Connect; it is the source of the exception manager below.
        /// </summary>
        IToolInfrastructure m_objIToolInfrastructure;
        /// <summary>
        /// Every catch block reports through this, so it must be set by Connect before any handler
        /// can fail.
        /// </summary>
        IExceptionMgr m_objIExceptionMgr;

        #region Data Members
        /// <summary>
        /// Passed to HandleInfo as the source identifier next to the method name.
        /// </summary>
        string m_strFileName = "OutputControl.cs";

        private System.Globalization.CultureInfo m_objCultureInfo;
        /// <summary>
        /// Set by Localize; Initialize and TextArea_MenuClick read the menu labels from it, so it
        /// must be set before those run.
        /// </summary>
        private System.Resources.ResourceManager m_objRM;
       

        /// <summary>
        /// Created in Initialize, not in the constructor, so it stays null until Initialize runs.
        /// </summary>
        private System.Windows.Forms.RichTextBox m_objTextArea;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #endregion

        #region Constructor
        /// <summary>
        /// Only sets up the designer container; the text box itself is created later by Initialize.
        /// </summary>
        public OutputControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion

        #region Connect
        /// <summary>
        /// A null argument is ignored and leaves any earlier infrastructure and exception manager
        /// in place.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            if (objIToolInfrastructure != null)
            {
                m_objIToolInfrastructure = objIToolInfrastructure;
                m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
            }
        }
        #endregion

        #region Localization Method

        /// <param name="objCultureInfo">Culture Info To Which Resources Has Been Localized</param>
        /// <param name="objRM">Resource Manager which to be used for for message retrival
        /// based on the Localization</param>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // Both arguments must be non-null; if either is null, nothing changes, including the
            // thread cultures.
            if (objCultureInfo != null && objRM != null)
            {
                //Resource Manager to be used for this control
                m_objRM = objRM;

                //Localization Custom Attributes to store Culture Info
                m_objCultureInfo = objCultureInfo;

                //Setting current Culture for Messages and Resources
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                // Culture settings apply only to the thread that calls Localize, normally the UI
                // thread.
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;

            }//End Of if (objCultureInfo != null && objRM != null)
        }//End Of Localize
        #endregion

        #region IOutputControl Interface Implementations

        /// <summary>
        /// Builds the text area and its four-item context menu, then docks it in this control. Any
        /// exception is reported as a warning through the exception manager, and the method returns
        /// true on every path.
        /// </summary>
        public bool Initialize()
        {
            string strMethodName = "Initialize";
            try
            {

                // A new box is created each time this runs and added to Controls below.
                m_objTextArea = new System.Windows.Forms.RichTextBox();
              

                // A fresh, empty ContextMenu is assigned here, and it is filled with the localized
                // items below.
                m_objTextArea.ContextMenu = new ContextMenu();
                m_objTextArea.Font = new System.Drawing.Font("Lucida Console", 10F);
                m_objTextArea.BackColor = System.Drawing.Color.White;
                m_objTextArea.Dock = System.Windows.Forms.DockStyle.Fill;
                // ReadOnly stops typing in the box but still lets the program set Text and the
                // user select and copy.
                m_objTextArea.ReadOnly = true;

                // create and assign menu items
                MenuItem menuItem1 = new MenuItem(m_objRM.GetString("COPY"));
                    // The label of each item is the resource string, which TextArea_MenuClick
                    // later compares against to tell the items apart.
                    m_objTextArea.ContextMenu.MenuItems.Add(menuItem1);
                    MenuItem menuItem2 = new MenuItem(m_objRM.GetString("CLEARALL"));
                    m_objTextArea.ContextMenu.MenuItems.Add(menuItem2);
                    MenuItem menuItem3 = new MenuItem(m_objRM.GetString("SELECTALL"));
                    m_objTextArea.ContextMenu.MenuItems.Add(menuItem3);
                    MenuItem menuItem4 = new MenuItem(m_objRM.GetString("SAVEASFILE"));
                    m_objTextArea.ContextMenu.MenuItems.Add(menuItem4);
                    // associate click handlers
                    menuItem1.Click += new System.EventHandler(TextArea_MenuClick);
                    menuItem2.Click += new System.EventHandler(TextArea_MenuClick);
                    menuItem3.Click += new System.EventHandler(TextArea_MenuClick);
                    menuItem4.Click += new System.EventHandler(TextArea_MenuClick);
                    // The MouseDown handler opens the context menu on a right click at the pointer
                    // position.
                    m_objTextArea.MouseDown += new MouseEventHandler(TextArea_MouseDown);

                    // Fill docking makes the text box cover the whole user control.
                    this.Controls.Add(m_objTextArea);
            }
            catch (System.Exception objException)
            {
                // Reaching this needs a non-null m_objIExceptionMgr, so Connect must have run
                // first.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException,
                     enmExceptionType.Warning, "");
            }//End Of catch (Exception objException)
            return true;
        }//End Of Initialize

        /// <summary>
        /// All four menu items share this handler. It finds the chosen action by comparing the
        /// clicked item's label, with Constants.MENU_SEPARATOR_KEY removed, to each localized
        /// resource string in turn, so the first string that matches decides the action.
        /// </summary>
        private void TextArea_MenuClick(object sender, System.EventArgs e)
        {   // determine which menu item was selected
            string strMethodName = "TextArea_MenuClick";
            try
            {
                if (sender is System.Windows.Forms.MenuItem)
                {
                    System.Windows.Forms.MenuItem clickedMenuItem = (System.Windows.Forms.MenuItem)sender;
                    // The MenuItem cast cannot give null here because the type test above passed,
                    // and m_objTextArea is null only if Initialize never ran.
                    if (clickedMenuItem != null && m_objTextArea != null && m_objTextArea.Text != null)
                    {
                        //Clear All
                        if (clickedMenuItem.Text.Replace(Constants.MENU_SEPARATOR_KEY,
                            Constants.EMPTY_STRING) == m_objRM.GetString("CLEARALL"))
                        {
                            m_objTextArea.Text = Constants.EMPTY_STRING;
                            m_objTextArea.Focus();
                        }//Copy
                        else if (clickedMenuItem.Text.Replace(Constants.MENU_SEPARATOR_KEY,
                            Constants.EMPTY_STRING) == m_objRM.GetString("COPY"))
                        {
                            if (m_objTextArea.SelectedText != null)
                            {
                                object obj = m_objTextArea.SelectedText;  
                                // Passing true keeps the copied text on the clipboard after the
                                // application exits; an empty selection copies an empty string.
                                Clipboard.SetDataObject(obj, true);
                            } // if (m_objTextArea.SelectedText != null)
                        }//Select All
                        else if (clickedMenuItem.Text.Replace(Constants.MENU_SEPARATOR_KEY,
                            Constants.EMPTY_STRING) == m_objRM.GetString("SELECTALL"))
                        {
                            // ScrollToCaret after SelectAll brings the caret position into view.
                            m_objTextArea.SelectAll();
                            m_objTextArea.Focus();
                            m_objTextArea.ScrollToCaret();
                        }//Save As File 
                        else if (clickedMenuItem.Text.Replace(Constants.MENU_SEPARATOR_KEY,
                            Constants.EMPTY_STRING) == m_objRM.GetString("SAVEASFILE"))
                        {
                            // The current directory is saved here and restored below, because a
                            // file dialog can change the process's working directory.
                            string strCurDir = System.Environment.CurrentDirectory;
                            SaveFileDialog fileDlg1 = new SaveFileDialog();
                            fileDlg1.Title = m_objRM.GetString("SAVEASFILE");
                            fileDlg1.DefaultExt = "txt";
                            fileDlg1.Filter = "All files (*.*)|*.*";
                            fileDlg1.RestoreDirectory = true;
                            string FileName = "";

                            // Saving happens only on OK; Cancel still restores the directory
                            // below.
                            if (fileDlg1.ShowDialog() == DialogResult.OK)
                            {
                                FileName = fileDlg1.FileName;
                                // PlainText writes the text without rich-text formatting, so the
                                // saved file holds only what is shown.
                                m_objTextArea.SaveFile(FileName, RichTextBoxStreamType.PlainText);
                                m_objTextArea.Focus();
                                m_objTextArea.SelectionStart = m_objTextArea.TextLength;
                                m_objTextArea.ScrollToCaret();

                            }

                            // Runs whether or not a file was saved.
                            System.Environment.CurrentDirectory = strCurDir;
                        }//End Of Save As File
                    }//End Of if (clickedMenuItem != null && m_objTextArea != null && m_objTextArea.Text != null)
                }//End Of if (sender is System.Windows.Forms.MenuItem)
            }
            catch (System.Exception objException)
            {
                // Unlike the other handlers, this passes the stack trace as the extra detail text.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException,
                    enmExceptionType.Warning, objException.StackTrace);
            }//End Of catch (System.Exception objException)
        }//End Of TextArea_MenuClick

        /// <summary>
        /// Shows the text box's context menu at the click point, in client coordinates, on a right
        /// button press; other buttons are ignored.
        /// </summary>
        private void TextArea_MouseDown(object sender, MouseEventArgs e)
        {   // pop-up the context menu on a right click
            string strMethodName = "TextArea_MouseDown";
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    if (sender is System.Windows.Forms.RichTextBox)
                    {
                        System.Windows.Forms.RichTextBox objRichTextBox = (System.Windows.Forms.RichTextBox)sender;
                        if (objRichTextBox != null && objRichTextBox.ContextMenu != null)
                        {
                            // e.X and e.Y are relative to the text box, which matches the control
                            // passed to Show.
                            System.Drawing.Point point = new System.Drawing.Point(e.X, e.Y);
                            objRichTextBox.ContextMenu.Show(objRichTextBox, point);
                        }//End Of if (objRichTextBox != null && objRichTextBox.ContextMenu != null)
                    }//End Of if (sender is System.Windows.Forms.RichTextBox)
                }//End Of if (e.Button == System.Windows.Forms.MouseButtons.Right)
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException,
                    enmExceptionType.Warning, "");
            }//End Of catch (System.Exception objException)
        }//End Of TextArea_MouseDown

        /// <summary>
        /// Performs one enmOutputText action on the text area and returns true when that action
        /// ran. An enum value that no case handles leaves the result false. When called from a
        /// thread other than the text box's UI thread, it calls itself again through Invoke, so the
        /// same switch runs on the UI thread.
        /// </summary>
        public bool EditOutputWindow(enmOutputText enmAction, string strText) 
        {
            string strMethodName = "EditOutputWindow";
            bool blnRetVal = false;
            try 
            {
                // InvokeRequired reads m_objTextArea, so Initialize must have created it first;
                // otherwise the exception is caught and the method returns false.
                if (m_objTextArea.InvokeRequired == false) 
                {
                    switch (enmAction) 
                    {
                        case enmOutputText.Replace:
                            m_objTextArea.Text = strText;
                            m_objTextArea.Focus();
                            // Putting the caret at TextLength and scrolling keeps the newest
                            // output in view. For example, after Append of "done" to "ok\n", the
                            // caret sits after position 7.
                            m_objTextArea.SelectionStart = m_objTextArea.TextLength;
                            m_objTextArea.ScrollToCaret();
                            blnRetVal = true;
                            break;
                        case enmOutputText.Append:
                            // Append rebuilds the whole Text string each time, and any existing
                            // selection is replaced by the caret move below.
                            m_objTextArea.Text += strText;
                            m_objTextArea.Focus();
                            m_objTextArea.SelectionStart = m_objTextArea.TextLength;
                            m_objTextArea.ScrollToCaret();
                            blnRetVal = true;
                            break;
                        case enmOutputText.ClearAll:
                            m_objTextArea.Text = Constants.EMPTY_STRING;
                            m_objTextArea.Focus();
                            blnRetVal = true;
                            break;
                        // Copies the supplied strText to the clipboard, not the text box's current
                        // selection.
                        case enmOutputText.Copy: 
                            Clipboard.SetDataObject(strText, true);
                            blnRetVal = true;
                            break;
                        case enmOutputText.Refresh:
                            m_objTextArea.Refresh();
                            blnRetVal = true;
                            break;
                        case enmOutputText.SaveAsFile:
                            // Same directory save-and-restore as the Save As File menu path, but
                            // the title here is a fixed English string rather than a resource.
                            string strCurrDir = System.Environment.CurrentDirectory;
                            SaveFileDialog fileDlg = new SaveFileDialog();
                            fileDlg.Title = "Save As File";
                            fileDlg.DefaultExt = "txt";
                            fileDlg.Filter = "All files (*.*)|*.*";
                            fileDlg.RestoreDirectory = true;
                            string FileName = "";
                            if (fileDlg.ShowDialog() == DialogResult.OK)
                            {
                                FileName = fileDlg.FileName;
                                m_objTextArea.SaveFile(FileName, RichTextBoxStreamType.PlainText);
                                m_objTextArea.Focus();
                                m_objTextArea.SelectionStart = m_objTextArea.TextLength;
                                m_objTextArea.ScrollToCaret();

                            }
                            // Restored even when the dialog is cancelled, and the result is true
                            // whether or not a file was written.
                            System.Environment.CurrentDirectory = strCurrDir;
                            blnRetVal = true;
                            break;
                        case enmOutputText.SelectAll:
                            m_objTextArea.SelectAll();
                            m_objTextArea.Focus();
                            m_objTextArea.ScrollToCaret();
                            blnRetVal = true; 
                            break;
                    }//End Of switch (enmAction)
                    return blnRetVal;
                }//End Of if (m_objTextArea.InvokeRequired == false) 
                else 
                {
                    // Invoke is synchronous, so the calling thread waits until the UI thread has
                    // run the action.
                    EditingOutputControl objEditingOutputControl = 
                        new EditingOutputControl(EditOutputWindow);
                    m_objTextArea.Invoke(objEditingOutputControl,
                        new object[] { enmAction, strText});
                    // The result of the marshalled call is not read, so this branch reports true
                    // whatever the UI-thread call returned.
                    return true;
                }//End Of else of if (m_objTextArea.InvokeRequired == false)
            }//End Of try
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException,
                    enmExceptionType.Warning, "");
            }//End Of catch (System.Exception objException)
            // Reached only after an exception, so it returns false unless a case had already set
            // true before the failure.
            return blnRetVal;
        }//End Of EditOutputWindow

        /// <summary>
        /// Releases nothing and always reports success; cleanup is left to Dispose.
        /// </summary>
        public bool Uninitialize()
        {
            return true;
        }//End Of Uninitialize

        #endregion

        #region IUnitTest Interface Implementation
        /// <summary>
        /// Has no body, so calling it performs no test.
        /// </summary>
        public void ExecuteTest()
        {

        }//End Of ExecuteTest
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; the text box added to Controls in
            // Initialize is disposed as a child control by base.Dispose.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Creates only the empty component container and sets font-based scaling; all visible
        /// content comes from Initialize.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
        #endregion

        #region IHandler Interface Implementation
        /// <param name="sender">Tool generating the event</param>
        /// <param name="args">Event Specific Arguments</param>
        public void EventHandler(Object sender, EntityEventArgs  args)
        {

        }//End Of EventHandler
        #endregion

    }//End Of class OutputControl : System.Windows.Forms.UserControl, 
     //    IOutputControl, IMgr, ILocalizable, IHandler
}//End Of namespace ToolFramework

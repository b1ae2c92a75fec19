/*
 * Runs a borderless dialog that walks the projects' entity tree through three cascading drop-downs
 * and lists the plugin property names matching a wildcard search text. The host calls Localize,
 * Connect and Initialize in that order: InitializeComponent reads every caption from the
 * ResourceManager that Localize stores. On Load, SetParentEntity picks the start level and each
 * combo is filled from the entity chosen above it; the selection handlers repeat that cascade.
 * CreateSearchString turns the typed text into a regular expression in m_strSearchString, which
 * Compare applies to each property name. Dragging the header panel moves the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ToolFramework
{
    /// <summary>
    /// The Form Class for Search option.
    /// </summary>
    public partial class SearchFilter : Form, IMgr, ILocalizable, IHandler
    {
        /// <summary>
        /// Rule set taken in Initialize; its start entity type code decides at which tree level
        /// SetParentEntity stops.
        /// </summary>
        private SearchFilterRules m_objSearchFilter = null;
        private IToolInfrastructure m_objIToolInfrastructure = null;
        private Entity m_objProjectEntity = null;
        private CultureInfo m_objCultureInfo = null;
        private string m_strSelectedName = null;
        /// <summary>
        /// Source of all captions; it must be set by Localize before Initialize runs
        /// InitializeComponent, which calls GetString on it.
        /// </summary>
        private ResourceManager m_objRM = null;
        /// <summary>
        /// Starts as the project collection on Load and is replaced by each deeper level while
        /// SetParentEntity descends.
        /// </summary>
        private EntityCollection m_objRootEntity = null;
        /// <summary>
        /// Level whose entities supply the EntityType strings in cmbEntitytype.
        /// </summary>
        private EntityCollection m_objCollParentEntity = null;
        /// <summary>
        /// Children of the entity chosen in cmbEntitytype; their names fill cmbChildEntityType.
        /// </summary>
        private EntityCollection m_objChildEntity = null;
        /// <summary>
        /// Children of the entity chosen in cmbChildEntityType; their names fill cmbEntityName
        /// unless the collection is empty.
        /// </summary>
        private EntityCollection m_objChildChildEntities = null;
        /// <summary>
        /// Holds the raw text box value until CreateSearchString rewrites it into a pattern, so
        /// Compare must only run after that conversion.
        /// </summary>
        private string m_strSearchString = null;
        private IRuleMgr m_objIRulesMgr = null;
        /// <summary>
        /// Drag state: true between MouseDown and MouseUp on the header; m_MousePoint is where the
        /// header was grabbed, in header coordinates.
        /// </summary>
        private bool m_MouseDown = false;
        private Point m_MousePoint;


        /// <summary>
        /// Constructor
        /// </summary>
        public SearchFilter()
        {
            

        }


        /// <summary>
        /// This method is called when the Search Option is form intialized.
        /// </summary>
        public void ExecuteTest()
        {
           
        }

        #region ILocalizable Members

        /// <summary>
        /// This method is called when the resourcefile and the selected language is passed
        /// from the MDI form to all the forms to support localization.
        /// </summary>
        /// <param name="objCultureInfo">Selected Language Culture Info is passed.</param>
        /// <param name="objRM">RM.</param>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if ((objCultureInfo != null) && (objRM != null))
            {
                // Both values are kept only when both are given; a null for either leaves the
                // earlier culture and resources in place.
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                // Setting both thread cultures makes later ResourceManager lookups and formatting
                // on this thread use the chosen language.
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        #endregion

        #region IGenericGUI Members

        /// <summary>
        /// This function returns the selected property name which 
        /// matches the search string to Tree.
        /// </summary>
        /// <returns>selected property name.</returns>
        public string GetSelectedString()
        {
            return m_strSelectedName;
        }

        #endregion

        #region IMgr Members

        /// <summary>
        /// This method establishes a connection with the containers interfaces. 
        /// </summary>
        /// <param name="objIToolInfrastructure">Container's interface object</param>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            // A null argument keeps any infrastructure passed earlier; the rules manager is then
            // read through the stored one.
            if (objIToolInfrastructure != null)
            {
                m_objIToolInfrastructure = objIToolInfrastructure;
            }
            if (m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr() != null)
            {
                m_objIRulesMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
            }
        }

        /// <summary>
        /// This method calls the initialization method of the plugin form after
        /// establishing the connection.
        /// </summary>
        /// <returns>Call Status</returns>
        public bool Initialize()
        {
            // Success needs both a rules manager from Connect and a rules object chosen below.
            bool blnSuccess = false;
            if (m_objIRulesMgr != null)
            {
                ArrayList objSearchFilterRules = m_objIRulesMgr.GetSearchFilterRules();
                // A rules object is taken only when exactly one search filter rule set is
                // configured. Otherwise m_objSearchFilter is left as it was, and without one the
                // dialog cannot load (SetParentEntity reads its start type): no success then.
                if (objSearchFilterRules.Count == 1)
                {
                    m_objSearchFilter = (SearchFilterRules)objSearchFilterRules[0];
                }
                m_objProjectEntity = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr().GetActiveProject();
                blnSuccess = m_objSearchFilter != null;
            }
            
            // Controls are built whatever the outcome, so the form can still be created; the
            // designer code needs m_objRM to be set already.
            InitializeComponent();

            return blnSuccess;
        }

        /// <summary>
        /// This method calls the Unintialisation method of the plugin form  
        /// establishing the connection.
        /// </summary>
        /// <returns>Call Status</returns>
        public bool Uninitialize()
        {
            return false;
        }

        #endregion
        /// <summary>
        /// This is method is responsible for setting the parent entity collection 
        /// according to the search Filter rules. 
        /// </summary>
        private void SetParentEntity()
        {
            // Walks down the tree by always following the first entity of the current level. At
            // each step the candidate level is the children of m_objRootEntity[0]. It is accepted
            // when the start code is -1 (any non-empty level) or when any entity in it has that
            // type code; otherwise the candidate becomes the new root and the method calls itself.
            // Example: start code 3, first project's children have codes 1 and 2, so no match; the
            // first of those (code 1) has children with code 3, so that level becomes
            // m_objCollParentEntity.
            bool areEquals = false;
            if (m_objRootEntity[0] != null)
            {
                m_objCollParentEntity = m_objRootEntity[0].EntityCollection;
                for (int indx = 0; indx < m_objCollParentEntity.Count; indx++)
                {
                    // With -1 the first non-empty level is accepted at once; an empty level never
                    // enters the loop and so is never accepted here.
                    if (m_objSearchFilter.m_intSearchStartEntityTypeCode == -1)
                    {
                        m_objCollParentEntity = m_objRootEntity[0].EntityCollection;
                        areEquals = true;
                        break;
                    }
                    else if (m_objCollParentEntity[indx].EntityTypeCode == m_objSearchFilter.m_intSearchStartEntityTypeCode)
                    {
                        m_objCollParentEntity = m_objRootEntity[0].EntityCollection;
                        areEquals = true;
                        break;
                    }    
                }
                if (!areEquals)
                {
                    // Descends one level; only the first entity of this collection is examined on
                    // the next call.
                    m_objRootEntity = m_objCollParentEntity;
                    SetParentEntity();
                }
            }
        }

        private void SearchFilter_Load(object sender, EventArgs e)
        {
            PropertyCollection propCollection;
            Entity propertyEntity = null;
            string selectedType = null; 
            string selectedChildEntityType = null;
            string selectedEntityName = null;
            object objItem = null;



            lsbProperties.Items.Clear();
            // The project list is the root from which SetParentEntity starts each time the form
            // loads.
            m_objRootEntity = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr().GetProjects();
            SetParentEntity();
            if (m_objCollParentEntity != null)
            {
                for (int indx = 0; indx < m_objCollParentEntity.Count; indx++)
                {
                    objItem = m_objCollParentEntity[indx].EntityType;
                    // Each parent entity adds its EntityType string, so two entities of the same
                    // type give two equal items; the lookups below match the first.
                    cmbEntitytype.Items.Add(objItem.ToString());
                }
            }
            if (cmbEntitytype.Items.Count > 0)
            {
                // Setting the index raises cmbEntitytype_SelectedIndexChanged, which starts the
                // same cascade; the lines below clear and rebuild the lower lists directly.
                cmbEntitytype.SelectedIndex = 0;
            }

            cmbChildEntityType.Items.Clear();
            if (cmbEntitytype.Items.Count > 0)
            {
                selectedType = cmbEntitytype.SelectedItem.ToString();
            }
            if ((selectedType != null) && (selectedType != Constants.EMPTY_STRING))
            {
                for (int indx = 0; indx < m_objCollParentEntity.Count; indx++)
                {
                    // The first parent whose EntityType equals the chosen text supplies the
                    // children; if none matches, m_objChildEntity keeps its earlier value.
                    if (selectedType == m_objCollParentEntity[indx].EntityType)
                    {
                        m_objChildEntity = m_objCollParentEntity[indx].EntityCollection;
                        break;
                    }
                }
            }

            if (m_objChildEntity != null)
            {
                for (int indx = 0; indx < m_objChildEntity.Count; indx++)
                {
                    objItem = m_objChildEntity[indx].Name;
                    cmbChildEntityType.Items.Add(objItem.ToString());
                }
            }
            if (cmbChildEntityType.Items.Count > 0)
            {
                cmbChildEntityType.SelectedIndex = 0;
            }

            cmbEntityName.Items.Clear();
            if (cmbChildEntityType.Items.Count > 0)
            {
                selectedChildEntityType = cmbChildEntityType.SelectedItem.ToString();
            }
            if ((selectedChildEntityType != null) && (selectedChildEntityType != Constants.EMPTY_STRING))
            {
                for (int indx = 0; indx < m_objChildEntity.Count; indx++)
                {
                    if (selectedChildEntityType == m_objChildEntity[indx].Name)
                    {
                        m_objChildChildEntities = m_objChildEntity[indx].EntityCollection;
                        break;
                    }
                }
            }

            if (m_objChildChildEntities != null)
            {
                // A child with no children of its own is a leaf: cmbEntityName then lists that
                // child's plugin property names that pass Compare, instead of entity names.
                if (m_objChildChildEntities.Count == 0)
                {
                    if ((selectedChildEntityType != null) && (selectedChildEntityType != Constants.EMPTY_STRING))
                    {
                        for (int indx = 0; indx < m_objChildEntity.Count; indx++)
                        {
                            if (selectedChildEntityType == m_objChildEntity[indx].Name)
                            {
                                propertyEntity = m_objChildEntity[indx];
                                break;
                            }
                        }
                    }

                    propCollection = new PropertyCollection();
                    if (propertyEntity != null)
                    {
                        propCollection = propertyEntity.PluginPropertyCollection;
                        for (int indx1 = 0; indx1 < propCollection.Count; indx1++)
                        {
                            objItem = propCollection[indx1].Name;
                            // Compare uses whatever pattern m_strSearchString holds at this point;
                            // while it is null no name is added.
                            if (Compare(propCollection[indx1].Name))
                            {
                                cmbEntityName.Items.Add(objItem.ToString());
                            }
                        }
                    }
                }
                else
                {
                    for (int indx = 0; indx < m_objChildChildEntities.Count; indx++)
                    {
                        objItem = m_objChildChildEntities[indx].Name;
                        cmbEntityName.Items.Add(objItem.ToString());
                    }
                }
            }
            if (cmbEntityName.Items.Count > 0)
            {
                cmbEntityName.SelectedIndex = 0;
            }

            lsbProperties.Items.Clear();
            m_strSearchString = txtPropertySearchString.Text;
            // The text box is reread and converted here so the property list below uses the
            // current search text.
            CreateSearchString();
            if (cmbEntityName.Items.Count > 0)
            {
                selectedEntityName = cmbEntityName.SelectedItem.ToString();
            }
            if ((selectedEntityName != null) && (selectedEntityName != Constants.EMPTY_STRING))
            {
                // When the chosen child is a leaf this loop finds nothing and propertyEntity still
                // holds the child found above, so the list box shows the same matching property
                // names as cmbEntityName.
                for (int indx = 0; indx < m_objChildChildEntities.Count; indx++)
                {
                    if (selectedEntityName == m_objChildChildEntities[indx].Name)
                    {
                        propertyEntity = m_objChildChildEntities[indx];
                        break;
                    }
                }
            }

            propCollection = new PropertyCollection();
            if (propertyEntity != null)
            {
                propCollection = propertyEntity.PluginPropertyCollection;
                for (int indx1 = 0; indx1 < propCollection.Count; indx1++)
                {
                    objItem = propCollection[indx1].Name;
                    if (Compare(propCollection[indx1].Name))
                    {
                        lsbProperties.Items.Add(objItem.ToString());
                    }
                }
            }


        }

        void cmbEntitytype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the entity type empties the child list and property list before they are
            // rebuilt from the newly chosen entity.
            cmbChildEntityType.Items.Clear();
            lsbProperties.Items.Clear();
            object objItem = null;
            string selectedType = null;
            if (cmbEntitytype.Items.Count > 0)
            {
                selectedType = cmbEntitytype.SelectedItem.ToString();
            }
            if ((selectedType != null) && (selectedType != Constants.EMPTY_STRING))
            {
                for (int indx = 0; indx < m_objCollParentEntity.Count; indx++)
                {
                    if (selectedType == m_objCollParentEntity[indx].EntityType)
                    {
                        m_objChildEntity = m_objCollParentEntity[indx].EntityCollection;
                        break;
                    }
                }
            }

            if (m_objChildEntity != null)
            {
                for (int indx = 0; indx < m_objChildEntity.Count; indx++)
                {
                    objItem = m_objChildEntity[indx].Name;
                    cmbChildEntityType.Items.Add(objItem.ToString());
                }
            }
            if (cmbChildEntityType.Items.Count > 0)
            {
                // Raises cmbChildEntityType_SelectedIndexChanged, which fills cmbEntityName and
                // the property list for the first child.
                cmbChildEntityType.SelectedIndex = 0;
            }
        }

        void cmbChildEntityType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedChildEntityType = null;
            Entity propertyEntity = null;
            cmbEntityName.Items.Clear();
            // Read and converted before the leaf branch below, because there Compare filters the
            // names put into cmbEntityName.
            m_strSearchString = txtPropertySearchString.Text;
            CreateSearchString();
            lsbProperties.Items.Clear();
            object objItem = null;
            if (cmbChildEntityType.Items.Count > 0)
            {
                selectedChildEntityType = cmbChildEntityType.SelectedItem.ToString();
            }
            if ((selectedChildEntityType != null) && (selectedChildEntityType != Constants.EMPTY_STRING))
            {
                for (int indx = 0; indx < m_objChildEntity.Count; indx++)
                {
                    if (selectedChildEntityType == m_objChildEntity[indx].Name)
                    {
                        m_objChildChildEntities = m_objChildEntity[indx].EntityCollection;
                        break;
                    }
                }
            }
            PropertyCollection propCollection;
            if (m_objChildChildEntities != null)
            {
                // Leaf case, as on Load: the child's own matching property names become the items
                // of cmbEntityName.
                if (m_objChildChildEntities.Count == 0)
                {
                    if ((selectedChildEntityType != null) && (selectedChildEntityType != Constants.EMPTY_STRING))
                    {
                        for (int indx = 0; indx < m_objChildEntity.Count; indx++)
                        {
                            if (selectedChildEntityType == m_objChildEntity[indx].Name)
                            {
                                propertyEntity = m_objChildEntity[indx];
                                break;
                            }
                        }
                    }

                    propCollection = new PropertyCollection();
                    if (propertyEntity != null)
                    {
                        propCollection = propertyEntity.PluginPropertyCollection;
                        for (int indx1 = 0; indx1 < propCollection.Count; indx1++)
                        {
                            objItem = propCollection[indx1].Name;
                            if (Compare(propCollection[indx1].Name))
                            {
                                cmbEntityName.Items.Add(objItem.ToString());
                            }
                        }
                    }
                }
                else
                {
                    for (int indx = 0; indx < m_objChildChildEntities.Count; indx++)
                    {
                        objItem = m_objChildChildEntities[indx].Name;
                        cmbEntityName.Items.Add(objItem.ToString());
                    }
                }
            }
            if (cmbEntityName.Items.Count > 0)
            {
                // Raises cmbEntityName_SelectedIndexChanged, which rebuilds the property list for
                // the first name; the lines below then build it again.
                cmbEntityName.SelectedIndex = 0;
            }

            lsbProperties.Items.Clear();
            m_strSearchString = txtPropertySearchString.Text;
            CreateSearchString();
            if (cmbEntityName.Items.Count > 0)
            {
                selectedChildEntityType = cmbEntityName.SelectedItem.ToString();
            }
            if ((selectedChildEntityType != null) && (selectedChildEntityType != Constants.EMPTY_STRING))
            {
                // For a leaf child nothing matches here, so propertyEntity stays the child set
                // above and its matching properties fill the list.
                for (int indx = 0; indx < m_objChildChildEntities.Count; indx++)
                {
                    if (selectedChildEntityType == m_objChildChildEntities[indx].Name)
                    {
                        propertyEntity = m_objChildChildEntities[indx];
                        break;
                    }
                }
            }

            propCollection = new PropertyCollection();
            if (propertyEntity != null)
            {
                propCollection = propertyEntity.PluginPropertyCollection;
                for (int indx1 = 0; indx1 < propCollection.Count; indx1++)
                {
                    objItem = propCollection[indx1].Name;
                    if (Compare(propCollection[indx1].Name))
                    {
                        lsbProperties.Items.Add(objItem.ToString());
                    }
                }
            }

        }

        void cmbEntityName_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedChildEntityType = null;
            lsbProperties.Items.Clear();
            object objItem = null;
            // Starts null and is set only from the grandchild lookup, so when cmbEntityName holds
            // property names of a leaf child the list stays empty.
            Entity propertyEntity = null;
            // Text is converted anew on each selection, so the list reflects the search text typed
            // since the last change.
            m_strSearchString = txtPropertySearchString.Text;
            CreateSearchString();
            if (cmbEntityName.Items.Count > 0)
            {
                selectedChildEntityType = cmbEntityName.SelectedItem.ToString();
            }
            if ((selectedChildEntityType != null) && (selectedChildEntityType != Constants.EMPTY_STRING))
            {
                for (int indx = 0; indx < m_objChildChildEntities.Count; indx++)
                {
                    if (selectedChildEntityType == m_objChildChildEntities[indx].Name)
                    {
                        propertyEntity = m_objChildChildEntities[indx];
                        break;
                    }
                }
            }

            PropertyCollection propCollection = new PropertyCollection();
            if (propertyEntity != null)
            {
                propCollection = propertyEntity.PluginPropertyCollection;
                for (int indx1 = 0; indx1 < propCollection.Count; indx1++)
                {
                    objItem = propCollection[indx1].Name;
                    if (Compare(propCollection[indx1].Name))
                    {
                        lsbProperties.Items.Add(objItem.ToString());
                    }
                }
            }
            
        }

        /// <summary>
        /// Returns true when the pattern matches anywhere in the value, ignoring case; the pattern
        /// is not anchored, so "name.*" matches "FirstName". A null pattern or value gives false.
        /// </summary>
        private bool Compare(string strValue)
        {
            bool blnSuccess = false;
            Match m = null;
            if (m_strSearchString != null && strValue != null)
            {
                m = Regex.Match(strValue, m_strSearchString, RegexOptions.IgnoreCase);
                blnSuccess = m.Success;
            }                
            return blnSuccess;
        }

        private void CreateSearchString()
        {
            // Regex.Escape makes every typed character literal, so a "." or "(" in the text is
            // matched as itself; the escaped wildcard pairs are then turned back into pattern
            // tokens. m_strSearchString must be non-null raw text, not an already converted
            // pattern.
            StringBuilder objString = new StringBuilder(Regex.Escape(m_strSearchString));
            if ((m_strSearchString.Contains("?")) || (m_strSearchString.Contains("*")))
            {
                if (m_strSearchString.Contains("?"))
                {
                    // "?" means zero or one character: "Pr*d?" escapes to "Pr\*d\?" and ends as
                    // "Pr.*d.?".
                    objString.Replace("\\?", ".?");
                }
                if (m_strSearchString.Contains("*"))
                {
                    objString.Replace("\\*", ".*");
                }
            }
            else
            {
                // Without wildcards the text is a prefix of the match; "size" becomes "size.*",
                // and empty text becomes ".*", which matches every name.
                objString.Append(".*");
            }
            m_strSearchString = objString.ToString();
        }

        /// <summary>
        /// Reapplies the current search text to the entity chosen in cmbEntityName. propertyEntity
        /// is found only among the grandchildren, so for a leaf child the list is left empty.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string selectedChildEntityType = Constants.EMPTY_STRING;
            lsbProperties.Items.Clear();
            object objItem = null;
            Entity propertyEntity = null;
            m_strSearchString = txtPropertySearchString.Text;
            CreateSearchString();
            if (cmbEntityName.Items.Count > 0)
            {
                selectedChildEntityType = cmbEntityName.SelectedItem.ToString();
            }
            if ((selectedChildEntityType != null) && (selectedChildEntityType != Constants.EMPTY_STRING))
            {
                for (int indx = 0; indx < m_objChildChildEntities.Count; indx++)
                {
                    if (selectedChildEntityType == m_objChildChildEntities[indx].Name)
                    {
                        propertyEntity = m_objChildChildEntities[indx];
                        break;
                    }
                }
            }

            PropertyCollection propCollection = new PropertyCollection();
            if (propertyEntity != null)
            {
                propCollection = propertyEntity.PluginPropertyCollection;
                for (int indx1 = 0; indx1 < propCollection.Count; indx1++)
                {
                    objItem = propCollection[indx1].Name;
                    if (Compare(propCollection[indx1].Name))
                    {
                        lsbProperties.Items.Add(objItem.ToString());
                    }
                }
            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            lsbProperties.Items.Clear();
            // Clearing the text box does not rebuild the list; it is filled again only by a
            // selection change or OK.
            txtPropertySearchString.Text = Constants.EMPTY_STRING;
            if (cmbEntitytype.Items.Count > 0)
            {
                // Setting an index raises the matching selection handler only when the index
                // actually changes; if every combo is already at 0, no handler runs and the list
                // stays empty.
                cmbEntitytype.SelectedIndex = 0;
            }
            if (cmbChildEntityType.Items.Count > 0)
            {
                cmbChildEntityType.SelectedIndex = 0;
            }
            if (cmbEntityName.Items.Count > 0)
            {
                cmbEntityName.SelectedIndex = 0;
            }
        }

        private void pnlHead_MouseDown(object sender, MouseEventArgs e)
        {
            m_MouseDown = true;
            // e.Location is relative to pnlHead, so this is the grab offset inside the header.
            m_MousePoint = e.Location;
        }

        private void pnlHead_MouseUp(object sender, MouseEventArgs e)
        {
            m_MouseDown = false;
        }

        private void pnlHead_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_MouseDown == true)
            {
                Point p = e.Location;
                // The form moves by the cursor's displacement from the grab point: form at
                // (100,100), grabbed at (10,5), cursor now at (14,7) in the header gives
                // (104,102). Because the header moves with the form, the grab point stays under
                // the cursor.
                p.X += this.Location.X - m_MousePoint.X;
                p.Y += this.Location.Y - m_MousePoint.Y;
                this.Location = p;
            }
        }

        /// <summary>
        /// This method closes the current form.
        /// </summary>
        /// <param name="sender">Contains a pointer to sender</param>
        /// <param name="e">Contains a pointer to EventArgs.</param>
        void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #region IHandler Members

        /// <summary>
        /// This method gets triggered when an entity triggers the corresponding event and its action defined in the 
        /// Plugin Data XML.
        /// </summary>
        /// <param name="sender">Contains a pointer to the sender.</param>
        /// <param name="args">Contains a pointer to the EntityEventArgs.</param>
        public void EventHandler(object sender, EntityEventArgs args)
        {
           
        }
        #endregion
    }
}

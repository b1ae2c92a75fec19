/*
 * A public field record of how an editor is set up for an entity type: source view, action,
 * features, subscribed events, window state, window buttons, excluded features, filter exceptions,
 * help id, grid page size and row colors. The full constructor copies its arguments into the
 * matching fields, and the parameterless one leaves every field at its default.
 */
using System;

namespace ToolFramework
{
    public class EditorRules
    {
        public int m_intEntityTypeCode;
        public string m_strSourceView;
        public string m_strAction;
        public string m_strEditor;
        public string m_strFeatures;
        public string m_strEventsSubscribed;
        public string m_strEditorWindowState;
        public int m_intDisplayEntityTypeCode;
        public string m_strHelpId;
        public bool m_bMaximizeButton;
        public bool m_bMinimizeButton;
        public string m_strExceptGTFFeatures;
        public string m_strExceptPluginFeatures;
        public string m_strAllowFilterExceptProperties;

        /// <summary>
        /// No constructor sets the DLL path or namespace fields, so they stay null unless they are
        /// assigned directly.
        /// </summary>
        public string m_strDllPath;
        public string m_strDllNameSpace;
        /// <summary>
        /// No range is enforced, so zero or negative page sizes are stored as given.
        /// </summary>
        public int m_intGridPageSize;
        public string m_strAlternateRowBackColor;
        public string m_strRowSelectBackColor;

        public EditorRules()
        {
        }



        #region Public Constructor
        /// <summary>
        /// The parameter order differs from the field order: Editor comes second and SourceView
        /// third, so positional callers must follow this signature, not the field list.
        /// </summary>
        public EditorRules(int EntityTypeCode,
                            string Editor,
                            string SourceView,
                            string Action,
                            string Features, 
                            string EventsSubscribed,                             
                            string EditorWindowState,
                            int DisplayEntity,
                            string HelpId,
                            bool MaxButton,
                            bool MinButton,
                            string strExceptGTFFeatures,
                            string strExceptPluginFeatures,
                            string strAllowFilterExceptProperties,
                            string strUIDisplayLevel,
                            int intGridPageSize,
                            string strAlternateRowBackColor,
                            string strRowSelectBackColor
                            )
        {
            m_intEntityTypeCode = EntityTypeCode;
            m_strSourceView = SourceView;
            m_strAction = Action;
            m_strEditor = Editor;
            m_strFeatures = Features;
            m_strEventsSubscribed = EventsSubscribed;
            m_strEditorWindowState = EditorWindowState;
            // The DisplayEntity argument fills the separate display type code field, which is kept
            // apart from m_intEntityTypeCode.
            m_intDisplayEntityTypeCode = DisplayEntity;
            m_strHelpId = HelpId;
            m_bMaximizeButton = MaxButton;
            m_bMinimizeButton = MinButton;
            m_strExceptGTFFeatures = strExceptGTFFeatures;
            m_strExceptPluginFeatures = strExceptPluginFeatures;
            m_strAllowFilterExceptProperties = strAllowFilterExceptProperties;
            m_intGridPageSize = intGridPageSize;
            m_strAlternateRowBackColor = strAlternateRowBackColor;
            m_strRowSelectBackColor = strRowSelectBackColor;
        }
        #endregion

    }
}

/*
 * Holds compile-time text and numbers for a ruler control's tool strip: entity filter lists,
 * search-by choices, control and item names, one width, and the search box's labels. The class is
 * internal and static, so only this assembly can read it and it is never instantiated. Every value
 * is a const, so the compiler writes it straight into each place that reads it.
 */
using System;

namespace Honeywell.WirelessTool.DiagnosticView
{
    internal static class BRISARIAConstants
    {
        /// <summary>
        /// Each filter list is one comma-joined string of two entity names. The configure and
        /// monitor lists hold the same text but are separate constants, so changing one leaves the
        /// other unchanged.
        /// </summary>
        internal const string STRING_RULERCONTROL_FILTER_ENTITIES_CONFIGURE = "Site,Tower";
        internal const string STRING_RULERCONTROL_FILTER_ENTITIES_MONITOR = "Site,Tower";

        internal const string STRING_RULERCONTROL_SEARCHBY_ACCESSPOINT_NAME = "AccessPoint Name";
        internal const string STRING_RULERCONTROL_SEARCHBY_ACCESSPOINT_MACID = "AccessPoint MAC Address";

        internal const string STRING_RULERCONTROL_SEARCHBY_DEVICE_OPERATOR_ID = "Device Operator ID";
        internal const string STRING_RULERCONTROL_SEARCHBY_DEVICE_SERIAL_NUMBER = "Device Serial Number";
        internal const string STRING_RULERCONTROL_SEARCHBY_DEVICE_MACID = "Device MAC Address";

        internal const string STRING_RULERCONTROL_SEARCHBY_AREA = "Area";

        internal const string STRING_RULERCONTROL_SEARCHBY_GPSANCHOR = "GPS Anchor";

        // Common Tool Strip Names
        internal const string STRING_RULERCONTROL_TOOLSTRIP_NAME = "m_objToolStrip";
        internal const string STRING_RULERCONTROL_EDITOR_CONTROL_NAME = "EditorControl";

        // Common Tool Strip Item Names
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_SEARCH_DROPDOWN_NAME = "m_tsDrpSearchByEntity";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_OPEN_FILE_NAME = "m_tsBtnOpenFile";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_ROTATION_MODE_NAME = "m_tsBtnRotationMode";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_SHAPE_NAME = "m_tsBtnShape";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_SCALE = "m_tsBtnScale";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_HANDMODE = "m_tsBtnHandMode";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_HIDERULER = "m_tsBtnHideRuler";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_CADLAYERS = "m_tsBtnCADLayers";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_DEFAULTMODE = "m_tsBtnDefaultMode";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_PARTITIONTEXTCOLOR = "m_tsBtnPartitionColor";
        /// <summary>
        /// Unlike the other item names in this class, the three fit item names carry no m_ prefix.
        /// </summary>
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_FIT_TO_HEIGHT = "FitToHeight";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_FIT_TO_WIDTH = "FitToWidth";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_FIT_TO_PAGE = "FitToPage";

        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_ZOOM_IN = "m_tsBtnZoomIn";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_ZOOM_OUT = "m_tsBtnZoomOut";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_ZOOM_DROP_DOWN = "m_tsDrpZoom";

        /// <summary>
        /// This is an int among the string constants: the search dropdown width, 150.
        /// </summary>
        internal const int STRING_RULERCONTROL_TOOLSTRIPITEM_SEARCH_DROPDOWN_WIDTH = 150;

        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_SEARCH = "m_tsBtnSearch";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_TEXT_TO_SEARCH = "m_tsTxtSearch";
        /// <summary>
        /// Both names join the search text item's name with a suffix, giving m_tsTxtSearchTextBox
        /// and m_tsTxtSearchButton. The compiler folds a + of constant strings, so each result is
        /// still a const. These two repeat the text item's name rather than referring to it, so if
        /// that name changes they must change with it.
        /// </summary>
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_SEARCH_TEXTBOX = @"m_tsTxtSearch" + "TextBox";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_SEARCH_BUTTON = @"m_tsTxtSearch" + "Button";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_TEXT_TO_SEARCH_DEFAULT_STRING = "Enter Search String";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_SEARCH_BUTTON_TOOLTIP = "Search";

        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_CLEAR_ALARM_ORIGIN = "";
        internal const string STRING_RULERCONTROL_TOOLSTRIPITEM_SHOW_ALARM_ORIGIN = "";
    }
}

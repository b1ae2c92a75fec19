using System.Globalization;
using System.Resources;

namespace PlanningEditor
{
    /// <summary>
    /// Instance to hold and retrieve the string resources
    /// </summary>
    public class StringResourcesLibrary
    {
        /// <summary>
        /// Resource manager for string resource class
        /// </summary>
        private static ResourceManager resourceManager;
        /// <summary>
        /// Culture information for resource class
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Constructor for StringResourcesLibrary class
        /// </summary>
        /// <param name="culture">Culture information</param>
        /// <param name="resManager">Resource manager</param>
        public StringResourcesLibrary(CultureInfo culture, ResourceManager resManager)
        {
            // The constructor writes static fields, so every instance shares one resource manager
            // and culture. A later construction replaces both for all callers, including code that
            // already holds an older instance.
            resourceManager = resManager;
            // A null culture makes each GetString call fall back to the current thread's UI
            // culture, so the result can differ from thread to thread.
            resourceCulture = culture;
        }

        /// <summary> 
        ///   Looks up a localized string similar to Allowed only on 100 Zoom..
        /// </summary>
        internal static string ALLOWED_ONLY_ON_100_ZOOM
        {
            get
            {
                // Every getter reads the static manager. If no instance has been constructed yet,
                // resourceManager is null and the call throws a NullReferenceException. Each
                // lookup also returns null, not an exception, when the key is absent for the
                // culture and all its fallbacks.
                return resourceManager.GetString("ALLOWED_ONLY_ON_100_ZOOM", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to BirdsEye View.
        /// </summary>
        internal static string BIRDS_EYEVIEW
        {
            get
            {
                // The quoted key must match the resource entry name exactly, including case.
                // Renaming the property is harmless, but changing this literal without also
                // changing the resource file makes the getter return null.
                return resourceManager.GetString("BIRDS_EYEVIEW", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bring to Front.
        /// </summary>
        internal static string BRING_TO_FRONT
        {
            get
            {
                return resourceManager.GetString("BRING_TO_FRONT", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Connection already exists....
        /// </summary>
        internal static string CONNECTION_ALREADY_EXISTS
        {
            get
            {
                return resourceManager.GetString("CONNECTION_ALREADY_EXISTS", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Connection Mode.
        /// </summary>
        internal static string CONNECTION_MODE
        {
            get
            {
                return resourceManager.GetString("CONNECTION_MODE", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Default Mode.
        /// </summary>
        internal static string DEFAULT_MODE
        {
            get
            {
                return resourceManager.GetString("DEFAULT_MODE", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Draw Circle.
        /// </summary>
        internal static string DRAW_CIRCLE
        {
            get
            {
                return resourceManager.GetString("DRAW_CIRCLE", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Draw Graphical Objects.
        /// </summary>
        internal static string DRAW_GRAPHICAL_OBJECTS
        {
            get
            {
                return resourceManager.GetString("DRAW_GRAPHICAL_OBJECTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Draw Rectangle.
        /// </summary>
        internal static string DRAW_RECTANGLE
        {
            get
            {
                return resourceManager.GetString("DRAW_RECTANGLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The .dxf could not be imported. Another process may be writing or reading the file..
        /// </summary>
        internal static string DXF_CANNOT_BE_IMPORTED
        {
            get
            {
                // This text names a likely cause, another process holding the file. It is a fixed
                // message and carries no details from the actual failure.
                return resourceManager.GetString("DXF_CANNOT_BE_IMPORTED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Drawing Size.
        /// </summary>
        internal static string DXF_DRAWING_SIZE
        {
            get
            {
                return resourceManager.GetString("DXF_DRAWING_SIZE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Layers.
        /// </summary>
        internal static string DXF_LAYERS
        {
            get
            {
                return resourceManager.GetString("DXF_LAYERS", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Editor Zoom should not be less than {0}..
        /// </summary>
        internal static string EDITOR_ZOOM_NOT_LESS_THAN
        {
            get
            {
                // The text holds a {0} placeholder, so callers must pass it through string.Format
                // with the limit. For example, Format(text, 10) gives "Editor Zoom should not be
                // less than 10.". Shown raw, the braces appear literally.
                return resourceManager.GetString("EDITOR_ZOOM_NOT_LESS_THAN", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Editor Zoom should not be more than {0}..
        /// </summary>
        internal static string EDITOR_ZOOM_NOT_MORE_THAN
        {
            get
            {
                // Like the lower-bound message, this expects string.Format with the maximum in
                // {0}. A translation must keep that placeholder, or Format either throws or drops
                // the value.
                return resourceManager.GetString("EDITOR_ZOOM_NOT_MORE_THAN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enter only Integers.
        /// </summary>
        internal static string ENTER_ONLY_INTEGERS
        {
            get
            {
                // This is a short form of the numeric prompt. ENTER_ONLY_NUMERIC and
                // ENTER_ONLY_NUMERIC_VALUES are separate keys with separate texts, so changing one
                // does not change the other.
                return resourceManager.GetString("ENTER_ONLY_INTEGERS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enter only Numeric Values.
        /// </summary>
        internal static string ENTER_ONLY_NUMERIC
        {
            get
            {
                return resourceManager.GetString("ENTER_ONLY_NUMERIC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please enter only numeric values..
        /// </summary>
        internal static string ENTER_ONLY_NUMERIC_VALUES
        {
            get
            {
                return resourceManager.GetString("ENTER_ONLY_NUMERIC_VALUES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please enter search string..
        /// </summary>
        internal static string ENTER_SEARCH_STRING
        {
            get
            {
                return resourceManager.GetString("ENTER_SEARCH_STRING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enter Values.
        /// </summary>
        internal static string ENTER_VALUES
        {
            get
            {
                return resourceManager.GetString("ENTER_VALUES", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Please enter some values in text boxes..
        /// </summary>
        internal static string ENTER_VALUES_IN_TEXTBOXES
        {
            get
            {
                return resourceManager.GetString("ENTER_VALUES_IN_TEXTBOXES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Object(s) cannot be added..
        /// </summary>
        internal static string ENTITY_CANNOT_BE_ADDED
        {
            get
            {
                return resourceManager.GetString("ENTITY_CANNOT_BE_ADDED", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Entity cannot be added to this Editor as circle is not supported..
        /// </summary>
        internal static string ENTITY_DOESNOT_SUPPORT_CIRCLE
        {
            get
            {
                return resourceManager.GetString("ENTITY_DOESNOT_SUPPORT_CIRCLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Object is Beyond Editor Area..
        /// </summary>
        internal static string ENTITY_SIZE_BEYOND_CANVAS_AREA
        {
            get
            {
                return resourceManager.GetString("ENTITY_SIZE_BEYOND_CANVAS_AREA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error While Export to .dxf.
        /// </summary>
        internal static string ERROR_WHILE_EXPORT_TO_DXF
        {
            get
            {
                return resourceManager.GetString("ERROR_WHILE_EXPORT_TO_DXF", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while Re-import .dxf.
        /// </summary>
        internal static string ERROR_WHILE_REIMPORT_DXF
        {
            get
            {
                return resourceManager.GetString("ERROR_WHILE_REIMPORT_DXF", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export to Dxf.
        /// </summary>
        internal static string EXPORT_TO_DXF
        {
            get
            {
                return resourceManager.GetString("EXPORT_TO_DXF", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export to JPEG.
        /// </summary>
        internal static string EXPORT_TO_JPEG
        {
            get
            {
                return resourceManager.GetString("EXPORT_TO_JPEG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File is being used by Editor..
        /// </summary>
        internal static string FILE_IS_BEING_USED_BY_EDITOR
        {
            get
            {
                return resourceManager.GetString("FILE_IS_BEING_USED_BY_EDITOR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Free Hand Drawing.
        /// </summary>
        internal static string FREE_HAND_DRAWING
        {
            get
            {
                return resourceManager.GetString("FREE_HAND_DRAWING", resourceCulture);
            }
        }

        /// <summary>
        /// To draw the text box
        /// </summary>
        internal static string TEXT_DRAWING
        {
            get
            {
                // Unlike its neighbours, this entry's documentation does not quote its text, so
                // the displayed wording comes only from the resource file.
                return resourceManager.GetString("TEXT_DRAWING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hand Mode.
        /// </summary>
        internal static string HAND_MODE
        {
            get
            {
                return resourceManager.GetString("HAND_MODE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Height should be more than or equal to {0}..
        /// </summary>
        internal static string HEIGHT_SHOULD_BE_MORE_THAN
        {
            get
            {
                // The placeholder {0} takes the minimum height, and the wording means "greater
                // than or equal to". With 5, it reads "Height should be more than or equal to 5.".
                return resourceManager.GetString("HEIGHT_SHOULD_BE_MORE_THAN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Image cannot be exported..
        /// </summary>
        internal static string IMAGE_CANNOT_BE_EXPORTED
        {
            get
            {
                return resourceManager.GetString("IMAGE_CANNOT_BE_EXPORTED", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Connection is invalid..
        /// </summary>
        internal static string INVALID_CONNECTION
        {
            get
            {
                return resourceManager.GetString("INVALID_CONNECTION", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Invalid Setting A and B Scale..
        /// </summary>
        internal static string INVALIDSCALE
        {
            get
            {
                // Unlike most keys here, this one has no underscores. The literal must be kept
                // exactly as written to match the resource entry.
                return resourceManager.GetString("INVALIDSCALE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to is not available..
        /// </summary>
        internal static string IS_NOT_AVLBL
        {
            get
            {
                // This text starts in lower case and has no subject, so callers are expected to
                // put a name in front of it. Translations must read correctly as a suffix.
                return resourceManager.GetString("IS_NOT_AVLBL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Lock.
        /// </summary>
        internal static string LOCK
        {
            get
            {
                return resourceManager.GetString("LOCK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NoImage.
        /// </summary>
        internal static string NO_IMAGE
        {
            get
            {
                return resourceManager.GetString("NO_IMAGE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Note: Select at least one layer to import from .dxf..
        /// </summary>
        internal static string NOTE_SELECT_ATLEAST_ONE_LAYER_TO_REIMPORT
        {
            get
            {
                // The property name says re-import, but the looked-up text speaks of importing.
                // Only the key literal decides which entry is returned.
                return resourceManager.GetString("NOTE_SELECT_ATLEAST_ONE_LAYER_TO_REIMPORT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Object is already linked with Partition..
        /// </summary>
        internal static string OBJECT_ALREADY_LINKED
        {
            get
            {
                return resourceManager.GetString("OBJECT_ALREADY_LINKED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Object should not be Locked to Perform this Linking.
        /// </summary>
        internal static string OBJECT_CANNOT_BE_LINKED
        {
            get
            {
                return resourceManager.GetString("OBJECT_CANNOT_BE_LINKED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Images and .dxf.
        /// </summary>
        internal static string OPEN_JPEG_DXF_FILE
        {
            get
            {
                return resourceManager.GetString("OPEN_JPEG_DXF_FILE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Images.
        /// </summary>
        internal static string OPEN_JPEG_FILE
        {
            get
            {
                return resourceManager.GetString("OPEN_JPEG_FILE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parsing in progress..
        /// </summary>
        internal static string PARSING_IN_PROGRESS
        {
            get
            {
                return resourceManager.GetString("PARSING_IN_PROGRESS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Partition cannot be added to this canvas as one or more neighbouring partitions already exists..
        /// </summary>
        internal static string PARTITION_CANNOT_BE_ADDED
        {
            get
            {
                return resourceManager.GetString("PARTITION_CANNOT_BE_ADDED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Partition is Beyond Editor Area..
        /// </summary>
        internal static string PARTITION_SIZE_BEYOND_CANVAS_AREA
        {
            get
            {
                return resourceManager.GetString("PARTITION_SIZE_BEYOND_CANVAS_AREA", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Plan is exported..
        /// </summary>
        internal static string PLAN_EXPORTED
        {
            get
            {
                return resourceManager.GetString("PLAN_EXPORTED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to plan is not exported..
        /// </summary>
        internal static string PLAN_NOT_EXPORTED
        {
            get
            {
                // This text begins in lower case, unlike PLAN_EXPORTED, so it reads as a
                // continuation when appended to other text.
                return resourceManager.GetString("PLAN_NOT_EXPORTED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please Enter CAD PXL Size{0}..
        /// </summary>
        internal static string PLEASE_ENTER_CAD_PXL_SIZE
        {
            get
            {
                // There is no space before {0} in the documented text, so whatever is formatted in
                // is attached directly to "Size".
                return resourceManager.GetString("PLEASE_ENTER_CAD_PXL_SIZE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Previous Process might not have Completed..
        /// </summary>
        internal static string PREVIOUS_PROCESS_MIGHT_HAVE_NOT_COMPLETED
        {
            get
            {
                return resourceManager.GetString("PREVIOUS_PROCESS_MIGHT_HAVE_NOT_COMPLETED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Re-Import.
        /// </summary>
        internal static string RE_IMPORT
        {
            get
            {
                return resourceManager.GetString("RE_IMPORT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retry Scaling.
        /// </summary>
        internal static string RETRY_SCALING
        {
            get
            {
                return resourceManager.GetString("RETRY_SCALING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rotate Angle.
        /// </summary>
        internal static string ROTATE_ANGLE
        {
            get
            {
                return resourceManager.GetString("ROTATE_ANGLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ruler Settings.
        /// </summary>
        internal static string RULER_SETTINGS
        {
            get
            {
                return resourceManager.GetString("RULER_SETTINGS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scaling In Progess..
        /// </summary>
        internal static string SCALINGZOOMALERT
        {
            get
            {
                // The key says zoom alert, while the documented text reports that scaling is in
                // progress. The key stays as written to match the resource entry.
                return resourceManager.GetString("SCALINGZOOMALERT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search By.
        /// </summary>
        internal static string SEARCH_BY
        {
            get
            {
                return resourceManager.GetString("SEARCH_BY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search string not found..
        /// </summary>
        internal static string SEARCH_STRING_NOT_FOUND
        {
            get
            {
                return resourceManager.GetString("SEARCH_STRING_NOT_FOUND", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please select .dxf which was imported by you..
        /// </summary>
        internal static string SELECT_DXF_WHICH_WAS_IMPORTED
        {
            get
            {
                return resourceManager.GetString("SELECT_DXF_WHICH_WAS_IMPORTED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send to Back.
        /// </summary>
        internal static string SENDTOBACK
        {
            get
            {
                return resourceManager.GetString("SENDTOBACK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set Calibration.
        /// </summary>
        internal static string SET_CALIBRATION
        {
            get
            {
                return resourceManager.GetString("SET_CALIBRATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shape/child are only allowed..
        /// </summary>
        internal static string SHAPE_CHILD_ARE_ONLY_ALLOWED
        {
            get
            {
                return resourceManager.GetString("SHAPE_CHILD_ARE_ONLY_ALLOWED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show / Hide CAD Layers.
        /// </summary>
        internal static string SHOW_CAD_LAYERS
        {
            get
            {
                return resourceManager.GetString("SHOW_CAD_LAYERS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source and Destination should not be the same Device..
        /// </summary>
        internal static string SOURCE_DESTI_SHOULD_NOT_BE_SAME_DEVICE
        {
            get
            {
                return resourceManager.GetString("SOURCE_DESTI_SHOULD_NOT_BE_SAME_DEVICE", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Source Dxf Not Available..
        /// </summary>
        internal static string SOURCE_DXF_NOT_AVBL
        {
            get
            {
                return resourceManager.GetString("SOURCE_DXF_NOT_AVBL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to String.
        /// </summary>
        internal static string String
        {
            get
            {
                // Inside this class the property name String hides the System.String type name, so
                // code here must use the string keyword to refer to the type.
                return resourceManager.GetString("String", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to String should not be entered..
        /// </summary>
        internal static string STRING_SHOULD_NOT_BE_ENTERED
        {
            get
            {
                return resourceManager.GetString("STRING_SHOULD_NOT_BE_ENTERED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unlock.
        /// </summary>
        internal static string UNLOCK
        {
            get
            {
                return resourceManager.GetString("UNLOCK", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Value should be less than {0}..
        /// </summary>
        internal static string VALUE_SHOULD_BE_LESS_THAN_PIXEL
        {
            get
            {
                // This expects string.Format with the upper bound in {0}. The documented wording
                // means strictly less than, whatever unit the caller supplies.
                return resourceManager.GetString("VALUE_SHOULD_BE_LESS_THAN_PIXEL", resourceCulture);
            }
        }

        /// <summary> 
        ///   Looks up a localized string similar to Value should not be less than 1..
        /// </summary>
        internal static string VALUE_SHOULD_NOT_BE_LESS_THAN_ONE
        {
            get
            {
                // The limit of 1 is part of the text itself, so changing the numeric check
                // elsewhere does not update this message.
                return resourceManager.GetString("VALUE_SHOULD_NOT_BE_LESS_THAN_ONE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Width or Height should not be less than {0}..
        /// </summary>
        internal static string WIDTH_OR_HEIGHT_SHOULD_NOT_BE_LESS_THAN
        {
            get
            {
                // One {0} placeholder covers both width and height, so callers supply a single
                // minimum for both dimensions.
                return resourceManager.GetString("WIDTH_OR_HEIGHT_SHOULD_NOT_BE_LESS_THAN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Width should be more than or equal to {0}..
        /// </summary>
        internal static string WIDTH_SHOULD_BE_MORE_THAN
        {
            get
            {
                // The placeholder {0} takes the minimum width, and the wording means "greater than
                // or equal to".
                return resourceManager.GetString("WIDTH_SHOULD_BE_MORE_THAN", resourceCulture);
            }
        }

        /// <summary>
        /// From here on, the entries have no documentation, so their texts come only from the
        /// resource file. They follow the same rules: the key must match exactly, a missing key
        /// returns null, and the manager must already be set.
        /// </summary>
        internal static string CLEAR_BACKGROUND
        {
            get
            {
                return resourceManager.GetString("CLEAR_BACKGROUND", resourceCulture);
            }
        }
        internal static string SHOW_HIDE_RULER
        {
            get
            {
                return resourceManager.GetString("SHOW_HIDE_RULER", resourceCulture);
            }
        }
        internal static string RULER_CALIBRATION
        {
            get
            {
                return resourceManager.GetString("RULER_CALIBRATION", resourceCulture);
            }
        }
        internal static string SELECT_DRAWING_OBJECT
        {
            get
            {
                return resourceManager.GetString("SELECT_DRAWING_OBJECT", resourceCulture);
            }
        }
        internal static string DRAW_ELLIPSE
        {
            get
            {
                return resourceManager.GetString("DRAW_ELLIPSE", resourceCulture);
            }
        }
        internal static string LINE_POLYLINE
        {
            get
            {
                return resourceManager.GetString("LINE_POLYLINE", resourceCulture);
            }
        }
        internal static string SELECT_IMAGE_OBJECT
        {
            get
            {
                return resourceManager.GetString("SELECT_IMAGE_OBJECT", resourceCulture);
            }
        }
        internal static string IMPORT_IMAGE
        {
            get
            {
                return resourceManager.GetString("IMPORT_IMAGE", resourceCulture);
            }
        }
        internal static string SELECT_CONNECTION_OBJECT
        {
            get
            {
                return resourceManager.GetString("SELECT_CONNECTION_OBJECT", resourceCulture);
            }
        }
        /// <summary>
        /// The fore and back colour picker labels use separate keys, so they can be translated
        /// independently.
        /// </summary>
        internal static string FORE_COLOR_PICKER
        {
            get
            {
                return resourceManager.GetString("FORE_COLOR_PICKER", resourceCulture);
            }
        }

        internal static string BACK_COLOR_PICKER
        {
            get
            {
                return resourceManager.GetString("BACK_COLOR_PICKER", resourceCulture);
            }
        }


        internal static string SCALE
        {
            get
            {
                return resourceManager.GetString("SCALE", resourceCulture);
            }
        }

        internal static string MOUSE_POSITION
        {
            get
            {
                return resourceManager.GetString("MOUSE_POSITION", resourceCulture);
            }
        }

        internal static string FIT_TO_WIDTH
        {
            get
            {
                return resourceManager.GetString("FIT_TO_WIDTH", resourceCulture);
            }
        }

        internal static string FIT_TO_HEIGHT
        {
            get
            {
                return resourceManager.GetString("FIT_TO_HEIGHT", resourceCulture);
            }
        }

        internal static string AUTO_FIT
        {
            get
            {
                return resourceManager.GetString("AUTO_FIT", resourceCulture);
            }
        }

        internal static string ALL
        {
            get
            {
                return resourceManager.GetString("ALL", resourceCulture);
            }
        }


        internal static string SELECTALL
        {
            get
            {
                return resourceManager.GetString("SELECTALL", resourceCulture);
            }
        }

        internal static string THEME_COLORS
        {
            get
            {
                return resourceManager.GetString("THEME_COLORS", resourceCulture);
            }
        }

        internal static string STANDARD_COLORS
        {
            get
            {
                return resourceManager.GetString("STANDARD_COLORS", resourceCulture);
            }
        }

        internal static string MORE_COLORS
        {
            get
            {
                return resourceManager.GetString("MORE_COLORS", resourceCulture);
            }
        }

        internal static string ADVANCED_COLOR_PALETTE
        {
            get
            {
                return resourceManager.GetString("ADVANCED_COLOR_PALETTE", resourceCulture);
            }
        }

        /// <summary>
        /// These generic button captions are looked up through the same shared culture as the rest,
        /// so dialogs switch language along with the editor.
        /// </summary>
        internal static string OK
        {
            get
            {
                return resourceManager.GetString("OK", resourceCulture);
            }
        }

        internal static string CANCEL
        {
            get
            {
                return resourceManager.GetString("CANCEL", resourceCulture);
            }
        }

        internal static string RULER_SCALE_CALIBRATION
        {
            get
            {
                return resourceManager.GetString("RULER_SCALE_CALIBRATION", resourceCulture);
            }
        }

        /// <summary>
        /// The unit names are separate entries, so each one can be localized, for example
        /// abbreviated, without changing any code.
        /// </summary>
        internal static string INCH
        {
            get
            {
                return resourceManager.GetString("INCH", resourceCulture);
            }
        }

        internal static string METER
        {
            get
            {
                return resourceManager.GetString("METER", resourceCulture);
            }
        }

        internal static string CM
        {
            get
            {
                return resourceManager.GetString("CM", resourceCulture);
            }
        }

        internal static string PIXEL_VALUE
        {
            get
            {
                return resourceManager.GetString("PIXEL_VALUE", resourceCulture);
            }
        }

        internal static string INVALID_SCALE_TRY_AGAIN
        {
            get
            {
                return resourceManager.GetString("INVALID_SCALE_TRY_AGAIN", resourceCulture);
            }
        }

        /// <summary>
        /// This entry is separate from DXF_CANNOT_BE_IMPORTED and IMPORT_FAILED. Each key returns
        /// its own text, so callers pick the message by key.
        /// </summary>
        internal static string IMPORT_IS_FAILED_FILE_IN_USE
        {
            get
            {
                return resourceManager.GetString("IMPORT_IS_FAILED_FILE_IN_USE", resourceCulture);
            }
        }

        internal static string ERROR
        {
            get
            {
                return resourceManager.GetString("ERROR", resourceCulture);
            }
        }

        /// <summary>
        /// This is a different key from NOTE_SELECT_ATLEAST_ONE_LAYER_TO_REIMPORT. Changing one
        /// text leaves the other as it was.
        /// </summary>
        internal static string ATLEAST_ONE_LAYER_SHOULD_SELECTED
        {
            get
            {
                return resourceManager.GetString("ATLEAST_ONE_LAYER_SHOULD_SELECTED", resourceCulture);
            }
        }

        internal static string POLE_DIRECTION
        {
            get
            {
                return resourceManager.GetString("POLE_DIRECTION", resourceCulture);
            }
        }

        internal static string PIXEL
        {
            get
            {
                return resourceManager.GetString("PIXEL", resourceCulture);
            }
        }

        internal static string ANGLE
        {
            get
            {
                return resourceManager.GetString("ANGLE", resourceCulture);
            }
        }

        internal static string FIT_TO_BACKGROUND
        {
            get
            {
                return resourceManager.GetString("FIT_TO_BACKGROUND", resourceCulture);
            }
        }

        internal static string SHOW_HIDE_BIRDS_EYE_VIEW
        {
            get
            {
                return resourceManager.GetString("SHOW_HIDE_BIRDS_EYE_VIEW", resourceCulture);
            }
        }

        internal static string SCALE_VALUE
        {
            get
            {
                return resourceManager.GetString("SCALE_VALUE", resourceCulture);
            }
        }

        internal static string GROUP
        {
            get
            {
                return resourceManager.GetString("GROUP", resourceCulture);
            }
        }

        internal static string UNGROUP
        {
            get
            {
                return resourceManager.GetString("UNGROUP", resourceCulture);
            }
        }

        internal static string MEASUREMENT_TOOL
        {
            get
            {
                return resourceManager.GetString("MEASUREMENT_TOOL", resourceCulture);
            }
        }
        internal static string IMPORT_FAILED
        {
            get
            {
                return resourceManager.GetString("IMPORT_FAILED", resourceCulture);
            }
        }
    }
}

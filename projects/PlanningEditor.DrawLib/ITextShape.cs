/*
 * Lets a shape expose editable text and read or replace its TextDrawingParams, separately from
 * IShape.
 */
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib
{
    public interface ITextShape
    {
        string EditableText
        {
            get;
            set;
        }

        void UpdateTextParams(TextDrawingParams textDrawingParams);

        TextDrawingParams GetTextParams();
    }
}

using System;
using System.Windows;
using System.Windows.Media.Effects;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// Caption adds icon, border and trimming options that the simpler Info label lacks; all flags
    /// default to false.
    /// </summary>
    public class Caption
    {
        public string Text
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }

        public Uri ImageIconSource
        {
            get;
            set;
        }

        public bool ImageIconVisiblity
        {
            get;
            set;
        }

        public bool AllowBorder
        {
            get;
            set;
        }

        public bool TrimDisplayText
        {
            get;
            set;
        }

        public InfoPosition Position
        {
            get;
            set;
        }
    }

    public class Info
    {
        public string Text
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }

        public InfoPosition Position
        {
            get;
            set;
        }
    }
}

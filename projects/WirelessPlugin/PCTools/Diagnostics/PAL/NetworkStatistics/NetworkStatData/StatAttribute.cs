using System;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    /// <summary>
    /// One name/value pair shown in a statistics view, with the value kept as text and its type
    /// held as a name.
    /// </summary>
    public class StatAttribute
    {
        // property name of the attribute
        public string Name { get; set; }

        // property value of the attribute
        public string Value{ get; set; }
        
        // type of the value
        public string Type { get; set; }

        /// <summary>
        ///    Defalt contructor 
        /// </summary>
        public StatAttribute()
        {
            // Empty strings rather than null, so bindings show blank text without a null check.
            Name = string.Empty;
            Value = string.Empty;
            Type = "string";
        }

        /// <summary>
        ///    An Overloaded constructor  
        /// </summary>
        public StatAttribute(string name, string value, string type = "string")
        {
            Name = name;
            // Type defaults to "string" when not given; the value itself is never converted here.
            Type = type;
            Value = value;
        }
    }
}

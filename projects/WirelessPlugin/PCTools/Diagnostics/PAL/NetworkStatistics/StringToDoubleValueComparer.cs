using System;
using System.Collections.Generic;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics
{
   public class StringToDoubleValueComparer : IComparer<object>
    {
        public int Compare(object x, object y)
        {
            string txt1 = x.ToString();
            string txt2 = y.ToString();

            // For example, "-80dbM" parses to -80 and sorts before "-67.5dbM", which parses to
            // -67.5. If "dbM" is absent, IndexOf returns -1 and Substring throws.
            double val1 = Convert.ToDouble(txt1.Substring(0, txt1.IndexOf("dbM")));
            double val2 = Convert.ToDouble(txt2.Substring(0, txt2.IndexOf("dbM")));

            return val1.CompareTo(val2);
        }
    }
}

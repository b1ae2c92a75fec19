using System;
using System.Collections;
using System.Windows.Forms;
// using Honeywell.WirelessTool.Resource;
using ToolFramework;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    // Sorts the ListView columns in descending or ascending order
    /// <summary>
    /// Sorts the first column as strings and the 2nd as numbers.
    /// </summary>
    public class ProfileListSorter : IComparer
    {
        /// <summary>
        /// Sorts based on the column being cliked and the sort direction.
        /// </summary>
        /// <param name="x">left side of comparison</param>
        /// <param name="y">right side of comparison</param>
        public int Compare(Object x, Object y)
        {
            string thisMethodName = "Compare";
            int result = 0;

            // Any failure, such as an item of another type, a column past the subitems or a parse
            // error, is logged as info and the pair counts as equal.
            try
            {
                ListViewItem xItem = (ListViewItem)x;
                ListViewItem yItem = (ListViewItem)y;

                switch (column)
                {
                    case 1:
                        // compare numerically so that version 8 comes after version 7
                        // first get the numbers out of the string
                        int xNumber = 0;
                        if (xItem.SubItems[column] != null)
                        {
                            xNumber = ParseListItemString(xItem.SubItems[column].ToString());
                        }

                        int yNumber = 0;
                        if (yItem.SubItems[column] != null)
                        {
                            yNumber = ParseListItemString(yItem.SubItems[column].ToString());
                        }

                        // Descending swaps the -1 and 1 results, so equal versions still compare
                        // as 0.
                        if (isAscending)
                        {


                            if (xNumber < yNumber)
                                result = -1;

                            else if (xNumber == yNumber)
                                result = 0;

                            else
                                result = 1;
                        }
                        else
                        {

                            if (xNumber > yNumber)
                                result = -1;

                            else if (xNumber == yNumber)
                                result = 0;

                            else
                                result = 1;
                        }


                        break;
                    default:
                        string xStr = xItem.SubItems[column].ToString();
                        string yStr = yItem.SubItems[column].ToString();

                        // Text columns use the current culture's ordering, and descending negates
                        // it.
                        if (isAscending)
                            result = String.Compare(xStr, yStr);

                        else
                            result = -String.Compare(xStr, yStr);
                        break;



                }


            }

            catch (System.Exception e)
            { PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(this.strFileName, thisMethodName, e.Message, enmExceptionType.Info, ""); result = 0; }
            return result;

        }
        /// <summary>
        /// Get the Column Number to sort
        /// </summary>
        public int Column
        {
            get { return column; }
            set { column = value; }
        }
        /// <summary>
        /// gets and sets the sort direction.  
        /// Ascending = true, descending = false
        /// </summary>
        public bool Ascending
        {
            get { return isAscending; }
            set { isAscending = value; }
        }


        /// <summary>
        /// Parse the number out of the version string which has the form of version #.#{Profile}
        /// </summary>
        /// <param name="x">the string to parse</param>
        public static int ParseListItemString(string x)
        {
            int parsedNumber = 0; // assume a version {Profile} was loaded when this was called
            int numCount = 0;
            // Scans back to the last '{'. The break skips the increment, so numCount ends as the
            // number of characters after the '{', or the full length if there is none.
            for (int i = x.Length - 1; i >= 0; i--, numCount++)
            {
                if (x[i] == '{')
                {
                    break;
                }

            }
            // This takes the characters after the last '{' but not the final one. For example, in
            // "1.0{7}" the '{' is at index 3, numCount is 2, and Substring(4, 1) gives "7". Text
            // that is not a whole number gives 0, and an empty string or one ending in '{' makes
            // Substring throw.
            Int32.TryParse(x.Substring(x.Length - numCount, numCount - 1), out parsedNumber);
            return parsedNumber;

        }

        //This is the string filename we should use to populate the exceptionMgr method
        private string strFileName = "ProfileListViewer.cs";


        /// <summary>
        /// Defaults to column 0, ascending; only column 1 is compared as a number.
        /// </summary>
        private int column = 0;
        private bool isAscending = true;
    }
}

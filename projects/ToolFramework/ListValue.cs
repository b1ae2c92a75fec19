using System;
using System.Windows;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Collections;

using System.Windows.Forms;
using System.Xml.Serialization;

namespace ToolFramework
{
    /// <summary>
    /// This class stores Name Value pairs
    /// </summary>
    [Serializable()]
    public class ListValue
    {
        #region Members
        /// <summary>
        /// A string variable holds the name.
        /// </summary>
        public String Name;

        /// <summary>
        /// A string variable holds the value.
        /// </summary>
        public String Value;
        #endregion Members

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public ListValue()
        {

        }

        /// <summary>
        /// Constructor to initialize the name and value pairs.
        /// </summary>
        /// <param name="strName">Name</param>
        /// <param name="strValue">Value</param>
        public ListValue(String strName, String strValue)
        {
            Name = strName;
            Value = strValue;

        }
        #endregion Constructors 

        #region Public Methods

        /// <summary>
        /// Overridden ToString() method to print the object values in string format.
        /// </summary>
        /// <returns>A string containing the name and value pairs</returns>
        public override String ToString()
        {
            String strValue = Constants.EMPTY_STRING;
            // Each part is printed in brackets only when set, so a pair with both parts empty
            // prints as an empty string.
            if (Name != Constants.EMPTY_STRING && Name != Constants.NULL_STRING)
            {
                strValue = Constants.STRING_OPENSQUAREBRACKET + Name + Constants.STRING_CLOSESQUAREBRACKET;
            }
            if (Value != Constants.EMPTY_STRING && Value != Constants.NULL_STRING)
            {
                strValue = strValue + Constants.STRING_OPENSQUAREBRACKET + Value + Constants.STRING_CLOSESQUAREBRACKET;
            }

            return strValue;
        }

        /// <summary>
        /// Method to check if two ListValue objects are same.
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>True if equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            bool boolResult =  false;

            if (obj!= null)
            {
                try
                {
                    // A cast failure for a non-ListValue argument is caught and reported as
                    // unequal.
                    ListValue objOther = (ListValue)obj;

                    if(objOther.Name == this.Name && objOther.Value == this.Value)
                    {
                        boolResult = true;
                    }
                }

                catch (Exception)
                {

                }

            }

            return boolResult;
        }

             
        public override int GetHashCode()
        {
            // A constant hash keeps equal pairs in the same hash bucket, at the cost of putting
            // every pair in one bucket.
            return 0;
        }
        #endregion Public Methods
    }

   

    /// <summary>
    /// Strongly typed collection of ListValue objects.
    /// </summary>
    [Serializable()]
    public class ListValueCollection : CollectionBase
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public ListValueCollection()
        {

        }

        /// <summary>
        /// Adds the value object into the collection.
        /// </summary>
        /// <param name="objListValue">The ListValue object to be added into the collection.</param>
        /// <returns>Index of the added object, -1 otherwise.</returns>
        public int Add(ListValue objListValue)
        {
            int iIndex = (int)enmIterator.MinusOne;

            if (objListValue != null)
            {
                iIndex = this.InnerList.Add(objListValue);
            }

            return iIndex;
        }

        /// <summary>
        /// Indexer to retrieve the ListValue object from the collection..
        /// </summary>
        /// <param name="index">The index into the collection where the object exists.</param>
        /// <returns>
        /// ListValue object if found at the specified index, null otherwise.
        ///</returns>
        public ListValue this[int index]
        {
            get
            {
                if (index > (int)enmIterator.MinusOne && index < InnerList.Count)
                {
                    return InnerList[index] as ListValue;
                }
                return null;
            }
        }

        /// <summary>
        /// Checks if the object exists in the collection.
        /// </summary>
        /// <param name="objListValue">The ListValue object to be added searched for.</param>
        /// <returns>True if found, false otherwise.</returns>
        public bool Contains(Object objListValue)
        {
            bool boolResult = false;

            if (objListValue != null && objListValue is ListValue)
            {
                // Contains and Remove go through Equals, so a different object with the same name
                // and value is found and removed.
                boolResult = this.InnerList.Contains(objListValue);
            }

            return boolResult;
        }

        /// <summary>
        /// Removes/deletes the object from the collection if it is found.
        /// </summary>
        /// <param name="objListValue">The ListValue object to be added deleted.</param>
        public void Remove(ListValue objListValue)
        {
            if (objListValue != null)
            {
                InnerList.Remove(objListValue);
            }
        }
    }
}

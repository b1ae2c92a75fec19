using System;
using System.Collections;
using System.Drawing;

namespace ToolFramework
{

	/// <summary>
	/// Orders PointF values boxed as objects, so it suits ArrayList.Sort. A point counts as greater
	/// when its X is greater, or when the X values are equal and its Y is greater.
	/// </summary>
	public class Pointsort:IComparer 
	{
		public int Compare(object x, object y) 
		{ 
			int returnval;
			returnval=-1;
			
			// Example: (1,5) against (2,3) gives -1, and (2,3) against (1,5) gives 1.
			if(((PointF)x).X>((PointF)y).X||(((PointF)x).X==((PointF)y).X && ((PointF)x).Y>((PointF)y).Y))
			{
				
				returnval=1;
			}
			else if(((PointF)x).X==((PointF)y).X && ((PointF)x).Y==((PointF)y).Y)
			{
				returnval=0;
			}
			      
			return returnval;
		} 
	}


	
	
	[Serializable]
	public class GListValueCollection:CollectionBase
	{
		public  GListValueCollection()
		{

		}
		/// <summary>
		/// This method adds a Gflist item in the collection 
		/// </summary>

		public int Add( GListValue objListValue)
		{
			int Index=-1;
			
			Index=InnerList.Add(objListValue);

			return Index;
		}

		/// <summary>
		/// This is a indexer for GList items 
		/// </summary>
		
		public GListValue this[int index]
		{
			get
			{
				// An index out of range returns null instead of throwing.
				if( index > -1 && index < InnerList.Count)
					return InnerList[index] as GListValue;
				else
					return null;
			}
		}

		
		/// <summary>
		/// This method returns a boolean value depending upon the input Gflist item 
		/// </summary>

		public bool Contains(object objListValue)
		{
			bool returnval=false;

			// Anything that is not a GListValue, including null, gives false without searching the
			// list.
			if( objListValue != null && objListValue is GListValue )
			{
				returnval = InnerList.Contains(objListValue);
			}
				
			return returnval;
		}

		/// <summary>
		/// This method removes a Gflist item from the collection 
		/// </summary>

		public void Remove(GListValue objListValue)
		{
			InnerList.Remove(objListValue);
		}
	}

	/// <summary>
	/// This class holds a name and a value of a GList item
	/// </summary>

	[Serializable]
	public class GListValue
	{
		public string Name;
		public string Value;

		public GListValue()
		{

		}

		public GListValue(string strName, string strValue)
		{
			Name=strName;
			Value=strValue;
		}

		public override string ToString()
		{
			// When both Name and Value are empty or null, the result is the empty string constant.
			string returnval=Constants.EMPTY_STRING;

			if(Name!=Constants.EMPTY_STRING && Name!=Constants.NULL_STRING)
			{
				returnval=Name;
			}

			if(Value!=Constants.EMPTY_STRING && Value!=Constants.NULL_STRING)
			{
				// Example: Name "a" and Value "b" give "a[b" followed by the closing bracket
				// constant.
				returnval=returnval+"["+Value+Constants.STRING_CLOSESQUAREBRACKET;
			}

			return returnval;
		}

		public override bool Equals(object obj)
		{
			bool returnval=false;
			// Anything that is not a GListValue, including null, gives false.
			GListValue objListValue=obj as GListValue;

			if(objListValue!=null && objListValue.Name==Name && objListValue.Value==Value)
			{
				returnval=true;
			}

			return returnval;
		}

		public override int GetHashCode()
		{
			// Every instance hashes alike, so hashed lookups still agree with Equals, but all
			// entries share one bucket.
			return 0;
		}
	}
}

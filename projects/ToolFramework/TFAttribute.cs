/*
 * A named attribute holding two independent values, a string and an object. Each is read and
 * written under a per-instance ReaderWriterLock, which allows many readers or one writer at a
 * time. Name is not locked. OldValue can be set only within the assembly, where the collection's
 * string update records the text from before a reported change.
 */
namespace ToolFramework
{
    using System;
    using System.Threading;

    [Serializable]
    public class TFAttribute : ICloneable
    {
        private string m_strName;
        private string m_strValue;
        private object objectvalue;
        private ReaderWriterLock m_objReaderWriterLock = new ReaderWriterLock();

        public TFAttribute()
        {
            this.m_strName = string.Empty;
            this.m_strValue = string.Empty;
        }
        /// <summary>
        /// Leaves the string value null; the (string, string) constructor likewise leaves the
        /// object value null.
        /// </summary>
        public TFAttribute(string strName, object objValue)
        {
            m_strName =strName;
            this.objectvalue = objValue;
        }

        public TFAttribute(string strName, string strValue)
        {
            m_strName = strName;
            this.m_strValue = strValue;
        }

        /// <summary>
        /// Copies only Name and Value, so ObjectValue and OldValue start out null.
        /// </summary>
        public TFAttribute(TFAttribute objAttr)
        {
            this.Name = objAttr.Name;
            this.Value = objAttr.Value;
        }

        /// <summary>
        /// The object value is copied by reference rather than duplicated, and OldValue is not
        /// copied.
        /// </summary>
        public object Clone()
        {
            TFAttribute objAttr = new TFAttribute();
            objAttr.Name = this.Name;
            objAttr.Value = this.Value;
            objAttr.ObjectValue = this.ObjectValue;
            return objAttr;
        }

        public string Name
        {
            get
            {
                return this.m_strName;
            }
            set
            {
                this.m_strName = value;
            }
        }

        public string OldValue { get; internal set; }

        public string Value
        {
            get
            {
                string strAttrValue = null;
                // A timeout of -1 waits with no limit.
                this.m_objReaderWriterLock.AcquireReaderLock(-1);
                strAttrValue = this.m_strValue;
                this.m_objReaderWriterLock.ReleaseReaderLock();
                return strAttrValue;
            }
            set
            {
                // The writer lock keeps readers out while the field changes.
                this.m_objReaderWriterLock.AcquireWriterLock(-1);
                this.m_strValue = value;
                this.m_objReaderWriterLock.ReleaseWriterLock();
            }
        }

        public object ObjectValue
        {
            get
            {
                object objAttrValue = null;
                this.m_objReaderWriterLock.AcquireReaderLock(-1);
                objAttrValue = this.objectvalue;
                this.m_objReaderWriterLock.ReleaseReaderLock();
                return objAttrValue;
            }
            set
            {
                this.m_objReaderWriterLock.AcquireWriterLock(-1);
                this.objectvalue = value;
                this.m_objReaderWriterLock.ReleaseWriterLock();
            }
        }
    }
}

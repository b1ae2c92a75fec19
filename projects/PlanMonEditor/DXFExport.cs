#region :: IMPORTS ::

using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;

#endregion

namespace ToolFramework
{
    #region DXFExport

    /// <summary>
    /// Copies a DXF file pair by pair (group code line, then value line) into a new file. It adds a
    /// layer, an APPID, a block per device type, and entities for shapes, partitions and
    /// connections. Sections are handled in file order, so HEADER must come before ENTITIES and
    /// TABLES before BLOCKS. The header supplies the extents and scale factors, and the layer table
    /// fills m_strLayerNames, which the later sections use.
    /// </summary>
    internal class DXFExport
    {
        #region Entity Member Variables

        //To assign unique handles to the entities
        //This varibale holds the last handle number that was assigned in the DXF file
        //Handle that will be assigned to the new entities will
        //start from m_intAutoCADHandle
        private int m_intAutoCADHandle = 0;
        /// <summary>
        /// Screen-to-drawing factors: drawing units per bitmap pixel. They stay 1 until
        /// CalculateScaleFactor runs after the HEADER section.
        /// </summary>
        private float m_fltScaleFactorX = 1;
        private float m_fltScaleFactorY = 1;
        /// <summary>
        /// These table flags are set by WriteTillEndTable when it sees the table name and cleared
        /// by ReadTables once the extra records are written.
        /// </summary>
        private bool m_blnTableBlockRecord;
        private bool m_blnTableLayer;
        private bool m_blnTableAPPID;
        private float m_fltAcadMinX;
        private float m_fltAcadMinY;
        /// <summary>
        /// Distinct entity types in first-seen order of the Hashtable's key enumeration.
        /// DeclareBlocks and DefineBlock both walk this same array, so the block records and block
        /// definitions list the types in the same order.
        /// </summary>
        private string[] m_strShapeTypes;
        private string[] m_strLayerNames;
        private string m_strDXFExportFileName;
        private string m_strAPPID;
        private ArrayList m_objArlstShapes;
        private ArrayList m_objArlstPartitions;
        private ArrayList m_objArlstConnections;
        private Hashtable m_objHashShapeSymbol;
        private FileStream m_objFsDXF;
        private StreamWriter m_objSWriterDXF;
        private StreamReader m_objSReaderDXF;
        private PointF m_objPointFExtMin;
        private PointF m_objPointFExtMax;
        private EditorControl m_objEditorControl;

        //To access entity collection while inserting shape blocks in DXF file
        public Entity m_objFloorEntity;

        //Tool Framework interface objects
        private IToolInfrastructure m_objIToolInfrastructure;
        private IExceptionMgr m_objIExceptionMgr;
        private IRuleMgr m_objIRulesMgr;
        //Global Resource object
        private ResourceManager m_objRM;
        //Global Culture Info object
        private CultureInfo m_objCultureInfo;
        private string m_strViewName;
        /// <summary>
        /// The current pair. Every read overwrites it, and WriteGroupCodeAndValue writes whatever
        /// it holds at that moment, so the order of read and write calls decides what reaches the
        /// output.
        /// </summary>
        private string m_strGroupCode = Constants.EMPTY_STRING;
        private string m_strGroupValue = Constants.EMPTY_STRING;
        #endregion


        #region Entities Member Functions

        //This member variable can be accessed by the class members
        private string AutoCADHandle
        {
            // The getter increments before it returns, so each read yields a new hex handle one
            // above the last. Reading the property only for display would still use up a handle.
            get
            {
                m_intAutoCADHandle++;
                return m_intAutoCADHandle.ToString("X");
            }
            set
            {
                // Parsed as base 16. Convert.ToInt32 with base 16 accepts an optional "0x" prefix,
                // which is why callers prepend it.
                m_intAutoCADHandle = Convert.ToInt32(value, 16);
            }

        }		//This property can be get and set

        #endregion

        /// <summary>
        /// Writer whose numbers are always formatted with the invariant culture.
        /// </summary>
        private class InvariantStreamWriter : StreamWriter
        {
            public InvariantStreamWriter(Stream objStream) : base(objStream) { }

            public override IFormatProvider FormatProvider
            {
                get { return CultureInfo.InvariantCulture; }
            }
        }

        #region Constructor

        public DXFExport()
        {
            m_strDXFExportFileName = "DXFExport.cs";
        }

        /// <summary>
        /// This function takes input and output DXF files to read
        /// and create file streams.
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public bool Initialize(string strFileName, ArrayList objArlstShapes,
            ArrayList objArlstPartitions, ArrayList objArlstConnections, EditorControl objEditorControl)
        {
            string strFunctionName = "Initialize";
            bool blnRetValue = false;
            try
            {
                // The input is opened read-only. The output path is built by replacing the
                // lowercase ".dxf" in the name. If there is no exact ".dxf", the output path
                // equals the input path, Create then fails, and Initialize returns false.
                m_objFsDXF = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                m_objSReaderDXF = new StreamReader(m_objFsDXF);
                FileStream objFsDXFExport = new FileStream(strFileName.Replace(".dxf", "_FirePlan.dxf"), FileMode.Create, FileAccess.Write);
                m_objSWriterDXF = new InvariantStreamWriter(objFsDXFExport);
                m_blnTableBlockRecord = false;
                m_blnTableLayer = false;
                m_objArlstShapes = objArlstShapes;
                m_objArlstPartitions = objArlstPartitions;
                m_objArlstConnections = objArlstConnections;
                m_objEditorControl = objEditorControl;
                m_strAPPID = "BRISARIAPlan";
                // Starting handle for the case where the header has no $HANDSEED. The first handle
                // handed out is one above this value.
                this.AutoCADHandle = "0xAE";
                // Must run after the shape list is assigned, because it reads m_objArlstShapes.
                FindShapeTypes();
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                // Any failure while opening the files or collecting the shape types is reported,
                // and Initialize returns false. The export should not be run after a false return.
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "DXF Export " +
                    "initialization fails. Err: " + ex, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function runs through all the shapes present in the drawing
        /// and finds different types of shapes. It creates block for each shape type
        /// later.
        /// </summary>
        private void FindShapeTypes()
        {
            // One entry per entity type. Repeated types are skipped, so each block is declared and
            // defined once however many shapes share the type. The symbol text is looked up
            // through the rules manager using the type code of the first shape found. An empty
            // shape list gives an empty type array, and then no blocks are written.
            m_objHashShapeSymbol = new Hashtable();
            for (int i = 0; i < m_objArlstShapes.Count; i++)
            {
                string strEntityType = ((Shape)m_objArlstShapes[i]).m_objEntity.GetPropertyValue(Constants.ENTITY_TYPE);
                if (!m_objHashShapeSymbol.ContainsKey(strEntityType))
                {
                    string strEntityTypeCode = ((Shape)m_objArlstShapes[i]).m_objEntity.GetPropertyValue("EntityTypeCode");
                    // The rules manager is set in Connect, so Connect must be called before
                    // Initialize.
                    string strSymbol = m_objIRulesMgr.GetPropertyValue(Convert.ToInt32(strEntityTypeCode), "Symbol");
                    m_objHashShapeSymbol.Add(strEntityType, strSymbol);
                }
            }
            m_strShapeTypes = new string[m_objHashShapeSymbol.Count];
            m_objHashShapeSymbol.Keys.CopyTo(m_strShapeTypes, 0);
        }

        /// <summary>
        /// This function reads the DXF data and store it in member variables.
        /// </summary>
        /// <returns></returns>
        private bool ReadGroupCodeAndValue()
        {
            //This variable will be used by the catch block
            string strFunctionName = "ReadGroupCodeAndValue";
            bool blnRetValue = false;
            try
            {
                //Read In properties From file
                m_strGroupCode = m_objSReaderDXF.ReadLine();
                // Reads exactly two lines per pair: a code, then a value. Both are trimmed because
                // DXF pads group codes with spaces. Comparisons elsewhere rely on this trimmed
                // form.
                m_strGroupValue = m_objSReaderDXF.ReadLine();

                m_strGroupCode = m_strGroupCode.Trim();
                m_strGroupValue = m_strGroupValue.Trim();

                //If Group Code and Group Value is "$HANDSEED" and "9"
                //then read handle seed value and find the next handle
                //available to assign to entities.
                if (m_strGroupValue.Equals("$HANDSEED") && m_strGroupCode.Equals("9"))
                {
                    // The "9/$HANDSEED" pair is written here, and the seed pair that follows is
                    // read and changed before the caller writes it. New handles continue from the
                    // file's old seed. The header then advertises a seed 1000 higher, so the added
                    // entities fall below it. Example: seed 1F4 (500). The first new handle is
                    // 1F5, and the header written out holds 5DC (1500).
                    WriteGroupCodeAndValue();
                    m_strGroupCode = m_objSReaderDXF.ReadLine();
                    m_strGroupValue = m_objSReaderDXF.ReadLine();
                    m_strGroupCode = m_strGroupCode.Trim();
                    m_strGroupValue = m_strGroupValue.Trim();
                    if (m_strGroupCode == "5")
                    {
                        this.AutoCADHandle = "0x" + m_strGroupValue;
                        int intGroupValue = Convert.ToInt32("0x" + m_strGroupValue, 16) + 1000;
                        // The raised seed is left in m_strGroupValue on purpose. The caller's next
                        // WriteGroupCodeAndValue puts it in the output header instead of the
                        // original.
                        m_strGroupValue = intGroupValue.ToString("X");
                    }
                }

                //If the group code and Group value is equal to $EXTMIN" and "9"
                //then read extent min point
                if (m_strGroupValue.Equals("$EXTMIN") && m_strGroupCode.Equals("9"))
                {
                    // $EXTMIN is followed by code 10 (X) and code 20 (Y). Each pair is written
                    // right after it is read, so the header is copied unchanged. If a code does
                    // not match, that coordinate stays 0. The Y pair is left in the current fields
                    // for the caller to write.
                    float fltGroupCode = 0f;
                    float fltGroupValue = 0f;
                    //Writes $EXTMIN as usual
                    WriteGroupCodeAndValue();
                    //Reads next two lines
                    m_strGroupCode = m_objSReaderDXF.ReadLine();
                    m_strGroupValue = m_objSReaderDXF.ReadLine();
                    m_strGroupCode = m_strGroupCode.Trim();
                    m_strGroupValue = m_strGroupValue.Trim();
                    //Check If the group code is 10 then store the X value
                    //that is Group Value in fltGroupCode
                    if (m_strGroupCode == "10")
                    {
                        fltGroupCode = (float)Convert.ToDouble(m_strGroupValue, CultureInfo.InvariantCulture);
                    }
                    WriteGroupCodeAndValue();
                    //Reads next two lines
                    m_strGroupCode = m_objSReaderDXF.ReadLine();
                    m_strGroupValue = m_objSReaderDXF.ReadLine();
                    m_strGroupCode = m_strGroupCode.Trim();
                    m_strGroupValue = m_strGroupValue.Trim();
                    //Check If the group code is 20 then store the Y value
                    //that is Group Value in fltGroupValue
                    if (m_strGroupCode == "20")
                    {
                        fltGroupValue = (float)Convert.ToDouble(m_strGroupValue, CultureInfo.InvariantCulture);
                    }
                    //Initializing floor extent minimum point
                    m_objPointFExtMin = new PointF(fltGroupCode, fltGroupValue);
                }

                //If the group code and Group value is equal to $EXTMAX" and "9"
                //Then read extent max point
                if (m_strGroupValue.Equals("$EXTMAX") && m_strGroupCode.Equals("9"))
                {
                    // Same pattern for $EXTMAX. Its Y is the top edge that screen Y values are
                    // measured down from when they are mapped into the drawing.
                    float fltGroupCode = 0f;
                    float fltGroupValue = 0f;
                    //Writes $EXTMAX as usual
                    WriteGroupCodeAndValue();
                    //Reads next two lines
                    m_strGroupCode = m_objSReaderDXF.ReadLine();
                    m_strGroupValue = m_objSReaderDXF.ReadLine();
                    m_strGroupCode = m_strGroupCode.Trim();
                    m_strGroupValue = m_strGroupValue.Trim();
                    //Check If the group code is 10 then store the X value
                    //that is Group Value in fltGroupCode
                    if (m_strGroupCode == "10")
                    {
                        fltGroupCode = (float)Convert.ToDouble(m_strGroupValue, CultureInfo.InvariantCulture);
                    }
                    WriteGroupCodeAndValue();
                    //Reads next two lines
                    m_strGroupCode = m_objSReaderDXF.ReadLine();
                    m_strGroupValue = m_objSReaderDXF.ReadLine();
                    m_strGroupCode = m_strGroupCode.Trim();
                    m_strGroupValue = m_strGroupValue.Trim();
                    //Check If the group code is 20 then store the Y value
                    //that is Group Value in fltGroupValue
                    if (m_strGroupCode == "20")
                    {
                        fltGroupValue = (float)Convert.ToDouble(m_strGroupValue, CultureInfo.InvariantCulture);
                    }
                    //Initializing floor extent maximum point
                    m_objPointFExtMax = new PointF(fltGroupCode, fltGroupValue);
                }
                // Returns true even when no special header variable was seen. Only an exception,
                // such as a null line at end of input, gives false.
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function writes data to DXF file
        /// </summary>
        /// <returns></returns>
        private bool WriteGroupCodeAndValue()
        {
            //This variable will be used by the catch block
            string strFunctionName = "WriteGroupCodeAndValue";
            bool blnRetValue = false;
            try
            {
                //Write Group Code and Group Value
                m_objSWriterDXF.WriteLine(m_strGroupCode);
                m_objSWriterDXF.WriteLine(m_strGroupValue);
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function reads one group code and value of the DXF file
        /// according to the group code next section is read in the DXF file.
        /// </summary>
        /// <returns></returns>
        public bool ReadAndExportDXF()
        {
            //This local string varibale will be used by the catch blocks
            string strFunctionName = "ReadAndExportDXF";
            bool blnRetValue = false;
            try
            {
                // Runs until a value of "EOF" is read. The EOF pair is never written inside the
                // loop, so it is written once after the loop ends.
                while (!m_strGroupValue.Equals("EOF"))
                {
                    ReadGroupCodeAndValue();
                    if (String.Compare(m_strGroupCode, "0") == 0)
                    {
                        switch (m_strGroupValue)
                        {
                            case "SECTION":
                                ReadSection();
                                break;
                            case "ENDSEC":
                                break;
                            default:
                                break;
                        }
                    }
                }
                WriteGroupCodeAndValue();
                m_objSReaderDXF.Close();
                // Flush before Close so the buffered tail of the file, including EOF, reaches
                // disk.
                m_objSWriterDXF.Flush();
                m_objSWriterDXF.Close();
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function reads a section in every iteration
        /// it could be "HEADER", "TABLES", "BLOCKS", "ENTITIES" or "OBJECTS".
        /// It enters in the required function for each section independently.
        /// </summary>
        /// <returns></returns>
        private bool ReadSection()
        {
            string strFunctionName = "ReadSection";
            bool blnRetValue = false;
            try
            {
                // Writes the "0/SECTION" pair, then reads the name pair. Each handler below writes
                // the name pair itself as its first step.
                WriteGroupCodeAndValue();
                ReadGroupCodeAndValue();
                if (m_strGroupCode.Equals("2"))
                {
                    switch (m_strGroupValue)
                    {
                        case "HEADER":
                        case "OBJECTS":
                        case "CLASSES":
                            // These sections are copied through unchanged. WriteTillEndSection
                            // stops with "0/ENDSEC" still unwritten, and the write below emits it.
                            WriteTillEndSection();
                            //Function to calculate the scale factor from the drawing extents
                            CalculateScaleFactor();
                            WriteGroupCodeAndValue();
                            break;
                        case "ENTITIES":
                            ReadEntities();
                            break;
                        case "TABLES":
                            ReadTables();
                            break;
                        case "BLOCKS":
                            ReadBlocks();
                            break;
                        default:
                            WriteTillEndSection();
                            WriteGroupCodeAndValue();
                            break;
                    }
                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function reads "ENTITIES" section of the DXF file.
        /// This function inserts all the Shapes, Partitions and Connections.
        /// </summary>
        /// <returns></returns>
        private bool ReadEntities()
        {
            string strFunctionName = "ReadEntities";
            bool blnRetValue = false;
            try
            {
                // The original entities are copied first. The new entities are then appended
                // before the section's ENDSEC, which is withheld by WriteTillEndSection and
                // written last.
                WriteTillEndSection();

                //Inserts Shapes Partition and Connections in Dxf File
                InsertShapes();
                InsertPartitions();
                InsertConnections();
                WriteGroupCodeAndValue();
                blnRetValue = true;

            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function reads "TABLES" section of the DXF file.
        /// This function inserts block records, layers and App ID
        /// </summary>
        /// <returns></returns>
        private bool ReadTables()
        {
            string strFunctionName = "ReadTables";
            bool blnRetValue = false;
            try
            {
                //If data is not "ENDSEC" and group code it end of the table section
                while (!m_strGroupValue.Equals("ENDSEC") || !m_strGroupCode.Equals("0"))
                {
                    WriteTillEndTable();
                    //Condition to check if it is a block record table
                    if (m_blnTableBlockRecord)
                    {
                        DeclareBlocks();
                        WriteGroupCodeAndValue();
                        m_blnTableBlockRecord = false;
                    }
                    //Condition to check if it is a layer table
                    else if (m_blnTableLayer)
                    {
                        InsertLayers();
                        WriteGroupCodeAndValue();
                        m_blnTableLayer = false;
                    }
                    //Condition to check if it is a APPID table
                    else if (m_blnTableAPPID)
                    {
                        InsertAPPID();
                        WriteGroupCodeAndValue();
                        m_blnTableAPPID = false;
                    }
                    //write other tables as they are
                    else
                    {
                        // A table without a flag only needs its withheld ENDTAB written.
                        WriteGroupCodeAndValue();
                    }
                    //Read new group code and group value
                    ReadGroupCodeAndValue();
                    // The section end is written here because the loop condition ends the loop
                    // right after this read.
                    if (m_strGroupValue.Equals("ENDSEC") && m_strGroupCode.Equals("0"))
                    {
                        WriteGroupCodeAndValue();
                    }

                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function reads "BLOCKS" section of the DXF file.
        /// This function defines blocks according to the shape types 
        /// </summary>
        /// <returns></returns>
        private bool ReadBlocks()
        {
            string strFunctionName = "ReadBlocks";
            bool blnRetValue = false;
            try
            {
                WriteTillEndSection();
                DefineBlock();
                WriteGroupCodeAndValue();
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function writes the unnecessary sections till "ENEDSEC" into
        /// the DXF file.
        /// </summary>
        /// <returns></returns>
        private bool WriteTillEndSection()
        {
            string strFunctionName = "WriteTillEndSection";
            bool blnRetValue = false;
            try
            {
                WriteGroupCodeAndValue();
                while (!m_strGroupValue.Equals("ENDSEC") || !m_strGroupCode.Equals("0"))
                {
                    ReadGroupCodeAndValue();
                    // The ENDSEC pair is read but not written, so the caller can add content
                    // before closing the section. The caller must write it afterwards.
                    if (!m_strGroupValue.Equals("ENDSEC"))
                        WriteGroupCodeAndValue();
                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function writes the unnecessary sections till "ENEDTAB" into
        /// the DXF file.
        /// </summary>
        /// <returns></returns>
        private bool WriteTillEndTable()
        {
            string strFunctionName = "WriteTillEndTable";
            bool blnRetValue = false;
            try
            {
                WriteGroupCodeAndValue();
                while (!m_strGroupValue.Equals("ENDTAB") || !m_strGroupCode.Equals("0"))
                {
                    ReadGroupCodeAndValue();
                    // The ENDTAB pair is held back the same way, so records can be added to the
                    // end of the table.
                    if (!m_strGroupValue.Equals("ENDTAB"))
                        WriteGroupCodeAndValue();

                    // The flags are raised when any value equals a table name, not only the "2"
                    // name pair. In a later table, a value "LAYER" elsewhere would also raise the
                    // flag.
                    if (m_strGroupValue.Equals("BLOCK_RECORD"))
                        m_blnTableBlockRecord = true;
                    else if (m_strGroupValue.Equals("LAYER"))
                        m_blnTableLayer = true;
                    else if (m_strGroupValue.Equals("APPID"))
                        m_blnTableAPPID = true;
                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function inserts a rectangle in the DXF file
        /// Points of the rectgangle are passed as a parameter.
        /// According to the passed parameter blnSymbol, the points of the rectangle
        /// are scaled if it is normal editor view.
        /// </summary>
        /// <param name="objPointF"></param>
        /// <param name="strLayerName"></param>
        /// <param name="blnSymbol"></param>
        /// <returns></returns>
        private bool InsertRectangle(PointF[] objPointF, string strLayerName, bool blnSymbol)
        {
            //This local strong variable will be used by the catch blocks
            string strFunctionName = "InsertRectangle";
            bool blnRetValue = false;
            try
            {
                // Only four-point inputs are written, as a closed four-vertex LWPOLYLINE (90 = 4,
                // 70 = 1). Any other length writes nothing and returns false.
                if (objPointF.Length == 4)
                {
                    m_objSWriterDXF.WriteLine("0");
                    m_objSWriterDXF.WriteLine("LWPOLYLINE");
                    m_objSWriterDXF.WriteLine("5");
                    m_objSWriterDXF.WriteLine(AutoCADHandle);
                    m_objSWriterDXF.WriteLine("330");
                    m_objSWriterDXF.WriteLine("102B");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbEntity");
                    m_objSWriterDXF.WriteLine("8");
                    m_objSWriterDXF.WriteLine(strLayerName);
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbPolyline");
                    m_objSWriterDXF.WriteLine("90");
                    m_objSWriterDXF.WriteLine("4");
                    m_objSWriterDXF.WriteLine("70");
                    m_objSWriterDXF.WriteLine("1");
                    m_objSWriterDXF.WriteLine("43");
                    m_objSWriterDXF.WriteLine("0.0");
                    // Symbol points are already in block units and are written as given. Other
                    // points are screen pixels and are mapped into drawing units: X = minX + fx·x
                    // and Y = maxY − fy·y, which flips the downward screen Y axis. Example:
                    // extents X 0..1000, Y 0..800, bitmap 500×400, so fx = fy = 2. Screen (100,
                    // 50) becomes (200, 700).
                    if (blnSymbol)
                    {
                        m_objSWriterDXF.WriteLine("10");
                        // Floats are written with the invariant culture, so the coordinate values
                        // always use a decimal point.
                        m_objSWriterDXF.WriteLine(objPointF[0].X);
                        m_objSWriterDXF.WriteLine("20");
                        m_objSWriterDXF.WriteLine(objPointF[0].Y);
                        m_objSWriterDXF.WriteLine("10");
                        m_objSWriterDXF.WriteLine(objPointF[1].X);
                        m_objSWriterDXF.WriteLine("20");
                        m_objSWriterDXF.WriteLine(objPointF[1].Y);
                        m_objSWriterDXF.WriteLine("10");
                        m_objSWriterDXF.WriteLine(objPointF[2].X);
                        m_objSWriterDXF.WriteLine("20");
                        m_objSWriterDXF.WriteLine(objPointF[2].Y);
                        m_objSWriterDXF.WriteLine("10");
                        m_objSWriterDXF.WriteLine(objPointF[3].X);
                        m_objSWriterDXF.WriteLine("20");
                        m_objSWriterDXF.WriteLine(objPointF[3].Y);
                    }
                    else
                    {
                        m_objSWriterDXF.WriteLine("10");
                        m_objSWriterDXF.WriteLine(m_fltAcadMinX + (m_fltScaleFactorX * objPointF[0].X));
                        m_objSWriterDXF.WriteLine("20");
                        m_objSWriterDXF.WriteLine(m_objPointFExtMax.Y - (m_fltScaleFactorY * objPointF[0].Y));
                        m_objSWriterDXF.WriteLine("10");
                        m_objSWriterDXF.WriteLine(m_fltAcadMinX + (m_fltScaleFactorX * objPointF[1].X));
                        m_objSWriterDXF.WriteLine("20");
                        m_objSWriterDXF.WriteLine(m_objPointFExtMax.Y - (m_fltScaleFactorY * objPointF[1].Y));
                        m_objSWriterDXF.WriteLine("10");
                        m_objSWriterDXF.WriteLine(m_fltAcadMinX + (m_fltScaleFactorX * objPointF[2].X));
                        m_objSWriterDXF.WriteLine("20");
                        m_objSWriterDXF.WriteLine(m_objPointFExtMax.Y - (m_fltScaleFactorY * objPointF[2].Y));
                        m_objSWriterDXF.WriteLine("10");
                        m_objSWriterDXF.WriteLine(m_fltAcadMinX + (m_fltScaleFactorX * objPointF[3].X));
                        m_objSWriterDXF.WriteLine("20");
                        m_objSWriterDXF.WriteLine(m_objPointFExtMax.Y - (m_fltScaleFactorY * objPointF[3].Y));
                    }

                    blnRetValue = true;
                }
                else
                {
                    blnRetValue = false;
                }

            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function inserts a line in the DXF file
        /// Points of the line are passed as a parameter.
        /// According to the passed parameter blnSymbol, the points of the line
        /// is scaled if it is normal editor view.
        /// </summary>
        /// <param name="objPointF"></param>
        /// <param name="strLayerName"></param>
        /// <param name="blnSymbol"></param>
        /// <returns></returns>
        private bool InsertLine(PointF[] objPointF, string strLayerName, bool blnSymbol)
        {
            //This local strong variable will be used by the catch block
            string strFunctionName = "InsertLine";
            bool blnRetValue = false;
            try
            {
                // With n points, n−1 separate LINE entities are written, one per consecutive pair.
                // Fewer than two points write nothing and return false. Extended data written by a
                // caller afterwards attaches only to the last segment.
                if (objPointF.Length >= 2)
                {
                    for (int i = 0; i < objPointF.Length - 1; i++)
                    {
                        m_objSWriterDXF.WriteLine("0");
                        m_objSWriterDXF.WriteLine("LINE");
                        m_objSWriterDXF.WriteLine("5");
                        m_objSWriterDXF.WriteLine(AutoCADHandle);
                        m_objSWriterDXF.WriteLine("330");
                        m_objSWriterDXF.WriteLine("1F");
                        m_objSWriterDXF.WriteLine("100");
                        m_objSWriterDXF.WriteLine("AcDbEntity");
                        m_objSWriterDXF.WriteLine("8");
                        m_objSWriterDXF.WriteLine(strLayerName);
                        m_objSWriterDXF.WriteLine("100");
                        m_objSWriterDXF.WriteLine("AcDbLine");

                        if (blnSymbol)
                        {
                            m_objSWriterDXF.WriteLine("10");
                            m_objSWriterDXF.WriteLine(objPointF[i].X);
                            m_objSWriterDXF.WriteLine("20");
                            m_objSWriterDXF.WriteLine(objPointF[i].Y);
                            m_objSWriterDXF.WriteLine("30");
                            m_objSWriterDXF.WriteLine("0.0");
                            m_objSWriterDXF.WriteLine("11");
                            m_objSWriterDXF.WriteLine(objPointF[i + 1].X);
                            m_objSWriterDXF.WriteLine("21");
                            m_objSWriterDXF.WriteLine(objPointF[i + 1].Y);
                            m_objSWriterDXF.WriteLine("31");
                            m_objSWriterDXF.WriteLine("0.0");
                        }
                        else
                        {
                            m_objSWriterDXF.WriteLine("10");
                            m_objSWriterDXF.WriteLine(m_fltAcadMinX + (m_fltScaleFactorX * objPointF[i].X));
                            m_objSWriterDXF.WriteLine("20");
                            m_objSWriterDXF.WriteLine(m_objPointFExtMax.Y - (m_fltScaleFactorY * objPointF[i].Y));
                            m_objSWriterDXF.WriteLine("30");
                            m_objSWriterDXF.WriteLine("0.0");
                            m_objSWriterDXF.WriteLine("11");
                            m_objSWriterDXF.WriteLine(m_fltAcadMinX + (m_fltScaleFactorX * objPointF[i + 1].X));
                            m_objSWriterDXF.WriteLine("21");
                            m_objSWriterDXF.WriteLine(m_objPointFExtMax.Y - (m_fltScaleFactorY * objPointF[i + 1].Y));
                            m_objSWriterDXF.WriteLine("31");
                            m_objSWriterDXF.WriteLine("0.0");
                        }
                    }

                    blnRetValue = true;
                }
                else
                {
                    blnRetValue = false;
                }

            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function inserts text information in the DXF file.
        /// Text string, Text Height and Point co-ordinated are the parameters.
        /// This is scaled in normal editor view.
        /// </summary>
        /// <param name="strText"></param>
        /// <param name="strTextHeight"></param>
        /// <param name="objPointF"></param>
        /// <param name="strLayerName"></param>
        /// <returns></returns>
        private bool InsertText(string strText, string strTextHeight, PointF objPointF, string strLayerName)
        {
            //This local variable will be used by the catch block 
            string strFunctionName = "InsertText";
            bool blnRetValue = false;
            try
            {
                // Null or empty text writes no entity and returns false.
                if (strText != null && strText != Constants.EMPTY_STRING)
                {
                    m_objSWriterDXF.WriteLine("0");
                    m_objSWriterDXF.WriteLine("MTEXT");
                    m_objSWriterDXF.WriteLine("5");
                    m_objSWriterDXF.WriteLine(AutoCADHandle);
                    m_objSWriterDXF.WriteLine("330");
                    m_objSWriterDXF.WriteLine("1F");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbEntity");
                    m_objSWriterDXF.WriteLine("8");
                    m_objSWriterDXF.WriteLine(strLayerName);
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbMText");
                    m_objSWriterDXF.WriteLine("10");
                    m_objSWriterDXF.WriteLine(objPointF.X);
                    m_objSWriterDXF.WriteLine("20");
                    m_objSWriterDXF.WriteLine(objPointF.Y);
                    m_objSWriterDXF.WriteLine("30");
                    m_objSWriterDXF.WriteLine("0.0");
                    m_objSWriterDXF.WriteLine("40");
                    // The height is passed in as text and written as given. Callers format it from
                    // a float.
                    m_objSWriterDXF.WriteLine(strTextHeight);
                    m_objSWriterDXF.WriteLine("41");
                    m_objSWriterDXF.WriteLine("2.585982377367727");
                    m_objSWriterDXF.WriteLine("71");
                    m_objSWriterDXF.WriteLine("1");
                    m_objSWriterDXF.WriteLine("72");
                    m_objSWriterDXF.WriteLine("5");
                    // Code 1 carries the text itself, so it must stay directly after the
                    // attachment and direction pairs.
                    m_objSWriterDXF.WriteLine("1");
                    m_objSWriterDXF.WriteLine(strText);
                    m_objSWriterDXF.WriteLine("73");
                    m_objSWriterDXF.WriteLine("1");
                    m_objSWriterDXF.WriteLine("44");
                    m_objSWriterDXF.WriteLine(1.0);

                    blnRetValue = true;
                }
                else
                {
                    blnRetValue = false;
                }

            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function inserts a circle in the DXF file.
        /// Center point co-ordinates and the radius are necessary parameters.
        /// </summary>
        /// <param name="strRadius"></param>
        /// <param name="objPointF"></param>
        /// <param name="strLayerName"></param>
        /// <returns></returns>
        private bool InsertCircle(string strRadius, PointF objPointF, string strLayerName)
        {
            //This local variable will be used by the catch block
            string strFunctionName = "InsertCircle";
            bool blnRetValue = false;
            try
            {
                // A null or empty radius writes nothing. The center is written without scaling, so
                // callers pass block-unit coordinates.
                if (strRadius != null && strRadius != Constants.EMPTY_STRING)
                {
                    m_objSWriterDXF.WriteLine("0");
                    m_objSWriterDXF.WriteLine("CIRCLE");
                    m_objSWriterDXF.WriteLine("5");
                    m_objSWriterDXF.WriteLine(AutoCADHandle);
                    m_objSWriterDXF.WriteLine("330");
                    m_objSWriterDXF.WriteLine("1F");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbEntity");
                    m_objSWriterDXF.WriteLine("8");
                    m_objSWriterDXF.WriteLine(strLayerName);
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbCircle");
                    m_objSWriterDXF.WriteLine("10");
                    m_objSWriterDXF.WriteLine(objPointF.X);
                    m_objSWriterDXF.WriteLine("20");
                    m_objSWriterDXF.WriteLine(objPointF.Y);
                    m_objSWriterDXF.WriteLine("30");
                    m_objSWriterDXF.WriteLine("0.0");
                    m_objSWriterDXF.WriteLine("40");
                    m_objSWriterDXF.WriteLine(strRadius);

                    blnRetValue = true;
                }
                else
                {
                    blnRetValue = false;
                }

            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function inserts three different layers three different type of entities
        /// 1. Entities or shapes
        /// 2. Partitions
        /// 3. Connections
        /// </summary>
        /// <returns></returns>
        private bool InsertLayers()
        {
            //This variable will be used by the catch block
            string strFunctionName = "InsertLayers";
            bool blnRetValue = false;
            try
            {
                // The names are fixed by index: 0 for devices, 1 for partitions, 2 for
                // connections. The array exists only once the LAYER table has been met.
                // DefineBlock and the Insert methods index into it, so a file without a layer
                // table leaves it null and those steps fail.
                m_strLayerNames = new string[3];
                m_strLayerNames[0] = "BRISARIA_Device";
                m_strLayerNames[1] = "BRISARIA_Partition";
                m_strLayerNames[2] = "BRISARIA_Connection";

                //Loop runs thrice to insert three layer
                for (int i = 0; i < m_strLayerNames.Length; i++)
                {
                    m_objSWriterDXF.WriteLine("0");
                    m_objSWriterDXF.WriteLine("LAYER");
                    m_objSWriterDXF.WriteLine("5");
                    // Each layer record takes a new handle from the same counter as the entities.
                    m_objSWriterDXF.WriteLine(AutoCADHandle);
                    m_objSWriterDXF.WriteLine("330");
                    m_objSWriterDXF.WriteLine("2");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbSymbolTableRecord");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbLayerTableRecord");
                    m_objSWriterDXF.WriteLine("2");
                    m_objSWriterDXF.WriteLine(m_strLayerNames[i]);
                    m_objSWriterDXF.WriteLine("70");
                    m_objSWriterDXF.WriteLine("4");
                    m_objSWriterDXF.WriteLine("62");
                    m_objSWriterDXF.WriteLine("7");
                    m_objSWriterDXF.WriteLine("6");
                    m_objSWriterDXF.WriteLine("Continuous");
                    m_objSWriterDXF.WriteLine("370");
                    m_objSWriterDXF.WriteLine("-3");
                    m_objSWriterDXF.WriteLine("390");
                    m_objSWriterDXF.WriteLine("F");
                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function inserts APPID information BRISARIAPlan is the APPID 
        /// of the data that will be inserted in the DXF file.
        /// </summary>
        /// <returns></returns>
        private bool InsertAPPID()
        {
            string strFunctionName = "InsertAPPID";
            bool blnRetValue = false;
            try
            {
                m_objSWriterDXF.WriteLine("0");
                m_objSWriterDXF.WriteLine("APPID");
                m_objSWriterDXF.WriteLine("5");
                m_objSWriterDXF.WriteLine(AutoCADHandle);
                m_objSWriterDXF.WriteLine("330");
                m_objSWriterDXF.WriteLine("9");
                m_objSWriterDXF.WriteLine("100");
                m_objSWriterDXF.WriteLine("AcDbSymbolTableRecord");
                m_objSWriterDXF.WriteLine("100");
                m_objSWriterDXF.WriteLine("AcDbRegAppTableRecord");
                m_objSWriterDXF.WriteLine("2");
                // Registers the application name used in every 1001 extended-data group written
                // later. Without it, extended data would name an application the file does not
                // declare.
                m_objSWriterDXF.WriteLine(m_strAPPID);
                m_objSWriterDXF.WriteLine("70");
                m_objSWriterDXF.WriteLine("0");

                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function calculates two variables - scale factor
        /// X, Y. To scale the shapes according to the floor hieghts and width.
        /// </summary>
        private void CalculateScaleFactor()
        {
            PointF objPointF;
            objPointF = new PointF();
            // Drawing extent divided by bitmap size gives drawing units per pixel. Example: extent
            // 1000 wide over a 500 px bitmap gives 2. A bitmap of zero width or height divides by
            // zero, giving infinity, since these are floats.
            objPointF.X = m_objPointFExtMax.X - m_objPointFExtMin.X;
            objPointF.Y = m_objPointFExtMax.Y - m_objPointFExtMin.Y;
            m_fltScaleFactorX = (objPointF.X / m_objEditorControl.m_objBmpImage.Width);
            m_fltScaleFactorY = (objPointF.Y / m_objEditorControl.m_objBmpImage.Height);
            m_fltAcadMinX = m_objPointFExtMin.X;
            m_fltAcadMinY = m_objPointFExtMin.Y;
        }

        /// <summary>
        /// This function declares different types of blocks. Blocks declared here
        /// are defined in the Define blocks section.
        /// </summary>
        /// <returns></returns>
        private bool DeclareBlocks()
        {
            //This variable will be used by the catch block
            string strFunctionName = "DeclareBlock";
            bool blnRetValue = false;
            try
            {
                //This Loop declares blocks according to shape types
                for (int i = 0; i < m_strShapeTypes.Length; i++)
                {
                    // One block record per distinct entity type. The names here must match the
                    // BLOCK names in DefineBlock and the INSERT names in InsertShapes.
                    m_objSWriterDXF.WriteLine("0");
                    m_objSWriterDXF.WriteLine("BLOCK_RECORD");
                    m_objSWriterDXF.WriteLine("5");
                    m_objSWriterDXF.WriteLine(AutoCADHandle);
                    m_objSWriterDXF.WriteLine("330");
                    m_objSWriterDXF.WriteLine("100C");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbSymbolTableRecord");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbBlockTableRecord");
                    m_objSWriterDXF.WriteLine("2");
                    m_objSWriterDXF.WriteLine(m_strShapeTypes[i]);
                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function defines the blocks that are declared in the earlier function
        /// </summary>
        /// <returns></returns>
        private bool DefineBlock()
        {
            //This variable will be used by the catch block
            string strFunctionName = "DefineBlock";
            bool blnRetValue = false;

            try
            {
                for (int i = 0; i < m_strShapeTypes.Length; i++)
                {
                    // Each block has its base point at 0,0,0 and is placed on the device layer.
                    // The geometry comes from the type's symbol text, written between BLOCK and
                    // ENDBLK.
                    m_objSWriterDXF.WriteLine("0");
                    m_objSWriterDXF.WriteLine("BLOCK");
                    m_objSWriterDXF.WriteLine("5");
                    m_objSWriterDXF.WriteLine(AutoCADHandle);
                    m_objSWriterDXF.WriteLine("330");
                    m_objSWriterDXF.WriteLine("100E");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbEntity");
                    m_objSWriterDXF.WriteLine("8");
                    m_objSWriterDXF.WriteLine(m_strLayerNames[0]);
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbBlockBegin");
                    m_objSWriterDXF.WriteLine("2");
                    m_objSWriterDXF.WriteLine(m_strShapeTypes[i]);
                    m_objSWriterDXF.WriteLine("70");
                    m_objSWriterDXF.WriteLine("2");
                    m_objSWriterDXF.WriteLine("10");
                    m_objSWriterDXF.WriteLine("0.0");
                    m_objSWriterDXF.WriteLine("20");
                    m_objSWriterDXF.WriteLine("0.0");
                    m_objSWriterDXF.WriteLine("30");
                    m_objSWriterDXF.WriteLine("0.0");
                    m_objSWriterDXF.WriteLine("3");
                    m_objSWriterDXF.WriteLine(m_strShapeTypes[i]);
                    m_objSWriterDXF.WriteLine("1");
                    m_objSWriterDXF.WriteLine("DESK_30X60");
                    m_objSWriterDXF.WriteLine("4");
                    m_objSWriterDXF.WriteLine("DesignCenter Home-Space Planner example");
                    // The hashtable always has a key for each type here, because both come from
                    // FindShapeTypes.
                    InsertSymbols(m_objHashShapeSymbol[m_strShapeTypes[i]].ToString(), m_strShapeTypes[i]);
                    m_objSWriterDXF.WriteLine("0");
                    m_objSWriterDXF.WriteLine("ENDBLK");
                    m_objSWriterDXF.WriteLine("5");
                    m_objSWriterDXF.WriteLine(AutoCADHandle);
                    m_objSWriterDXF.WriteLine("330");
                    m_objSWriterDXF.WriteLine("101B");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbEntity");
                    m_objSWriterDXF.WriteLine("8");
                    m_objSWriterDXF.WriteLine(m_strLayerNames[0]);
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbBlockEnd");
                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function inserts symbols that are stored in "Shape" table.
        /// It calculates the scaling factor of the two dimensions.
        /// Calls insert rectangle/text/circle / line functions.
        /// </summary>
        /// <param name="strSymbols"></param>
        /// <param name="strEntityType"></param>
        /// <returns></returns>
        public bool InsertSymbols(string strSymbols, string strEntityType)
        {
            //This variable will be used by the catch blocks
            string strFunctionName = "InsertSymbols";
            // Symbol text format: the first field is the declared image size "w,h". Each later
            // field is "KIND:data" with these forms: RECTANGLE "w,h"; LINE "x,y!x,y"; TEXT
            // "text,size!x,y"; CIRCLE "r,x,y". Unknown kinds and malformed data are skipped.
            string[] strTmpSymbols = strSymbols.Split('|');
            PointF[] objPointF;
            string[] strTmpSymbolProperty;
            // Takes the first entity of this type under the floor entity for its image path, so at
            // least one such entity must exist.
            Entity objEntity = m_objFloorEntity.GetEntityCollection(strEntityType, false)[0];
            string strEntityImage = objEntity.GetPropertyValue("EntityImage");
            float fltScaleFactorX = 1f;
            float fltScaleFactorY = 1f;
            bool blnRetValue = false;
            try
            {
                if (strEntityImage != null || strEntityImage != Constants.EMPTY_STRING)
                {
                    try
                    {
                        Image m_objImg = null;
                        string EntityImageDimension = strTmpSymbols[0];
                        string[] strTmpEntityImageDimension = EntityImageDimension.Split(',');
                        try
                        {
                            // If the image cannot be loaded, a blank bitmap of the declared size
                            // stands in. The ratio below is then 1, and only the drawing scale
                            // applies.
                            m_objImg = Image.FromFile(strEntityImage);
                        }
                        catch
                        {
                            if (strTmpEntityImageDimension.Length == 2)
                                m_objImg = new Bitmap(Convert.ToInt32(strTmpEntityImageDimension[0]), Convert.ToInt32(strTmpEntityImageDimension[1]));
                        }
                        
                        if (m_objImg != null && strTmpEntityImageDimension.Length == 2)
                        {
                            // The symbol scale is the drawing scale times the actual image size
                            // divided by the declared size. Example: drawing factor 2, image 64 px
                            // wide, declared 32. The X factor becomes 4, so a rectangle width of
                            // 10 is drawn as 40.
                            fltScaleFactorX = m_fltScaleFactorX * (float)(m_objImg.Width / (Convert.ToDouble(strTmpEntityImageDimension[0])));
                            fltScaleFactorY = m_fltScaleFactorY * (float)(m_objImg.Height / (Convert.ToDouble(strTmpEntityImageDimension[1])));
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
                    }
                }

                //This for loop inserts all the symbols to the respective layer 
                //it inserts blocks -> rectangle, text, line and circle to the file.
                for (int i = 1; i < strTmpSymbols.Length; i++)
                {
                    strTmpSymbolProperty = strTmpSymbols[i].Split(':');

                    switch (strTmpSymbolProperty[0].ToUpper())
                    {
                        case "RECTANGLE":
                            objPointF = new PointF[4];
                            string[] strTmpPointRect = strTmpSymbolProperty[1].Split(',');

                            if (strTmpPointRect.Length == 2)
                            {
                                // The corners go counter-clockwise from the block origin in block
                                // units, which run upward. They are not flipped like screen
                                // points.
                                objPointF[0].X = 0;
                                objPointF[0].Y = 0;
                                objPointF[1].X = fltScaleFactorX * (float)Convert.ToDouble(strTmpPointRect[0]);
                                objPointF[1].Y = (float)(0);
                                objPointF[2].X = fltScaleFactorX * (float)Convert.ToDouble(strTmpPointRect[0]);
                                objPointF[2].Y = fltScaleFactorY * (float)Convert.ToDouble(strTmpPointRect[1]);
                                objPointF[3].X = (float)(0);
                                objPointF[3].Y = fltScaleFactorY * (float)Convert.ToDouble(strTmpPointRect[1]);

                                InsertRectangle(objPointF, m_strLayerNames[0], true);
                            }
                            break;
                        case "LINE":
                            objPointF = new PointF[2];
                            string[] strTmpPoint = strTmpSymbolProperty[1].Split('!');

                            if (strTmpPoint.Length == 2)
                            {
                                for (int j = 0; j < strTmpPoint.Length; j++)
                                {
                                    objPointF[j].X = (float)(fltScaleFactorX * (float)(Convert.ToDecimal(strTmpPoint[j].Split(',')[0])));
                                    objPointF[j].Y = (float)(fltScaleFactorY * (float)(Convert.ToDecimal(strTmpPoint[j].Split(',')[1])));
                                }
                                InsertLine(objPointF, m_strLayerNames[0], true);
                            }
                            break;
                        case "TEXT":

                            PointF m_objPointF = new PointF();
                            string[] strTmpPointText = strTmpSymbolProperty[1].Split('!');
                            //This array stores text and size strings
                            string[] strLablePropertyArray;

                            if (strTmpPointText.Length == 2)
                            {
                                //This variable holds the scaled text height
                                string strLableSize;
                                //This variable holds the label text
                                string strLableText;
                                strLablePropertyArray = strTmpPointText[0].Split(',');
                                strLableText = strLablePropertyArray[0];
                                // The text height is scaled by the X factor only, so that unequal
                                // X and Y factors do not distort it.
                                strLableSize = (fltScaleFactorX * (float)Convert.ToDouble(strTmpPointText[0].Split(',')[1])).ToString(CultureInfo.InvariantCulture);
                                //This code sets the scaled label position
                                m_objPointF.X = fltScaleFactorX * (float)(Convert.ToDecimal(strTmpPointText[1].Split(',')[0]));
                                m_objPointF.Y = fltScaleFactorY * (float)(Convert.ToDecimal(strTmpPointText[1].Split(',')[1]));
                                InsertText(strLableText, strLableSize, m_objPointF, m_strLayerNames[0]);
                            }
                            break;
                        case "CIRCLE":
                            PointF m_objCircleCenter = new PointF();
                            string[] strTmpCircle = strTmpSymbolProperty[1].Split(',');

                            if (strTmpCircle.Length == 3)
                            {
                                // The radius also uses only the X factor. The center uses both.
                                string strTextRadius = (fltScaleFactorX * (float)(Convert.ToDouble(strTmpCircle[0]))).ToString(CultureInfo.InvariantCulture);

                                m_objCircleCenter.X = fltScaleFactorX * (float)(Convert.ToDecimal(strTmpCircle[1]));
                                m_objCircleCenter.Y = fltScaleFactorY * (float)(Convert.ToDecimal(strTmpCircle[2]));

                                InsertCircle(strTextRadius, m_objCircleCenter, m_strLayerNames[0]);
                            }
                            break;
                    }
                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function iterates through the list of shapes
        /// It inserts shape in DXF file after scaling the values
        /// </summary>
        /// <returns></returns>
        private bool InsertShapes()
        {
            string strFunctionName = "InsertShapes";
            bool blnRetValue = false;
            try
            {
                for (int i = 0; i < m_objArlstShapes.Count; i++)
                {
                    Shape objShape = (Shape)m_objArlstShapes[i];
                    string strEntityType = objShape.m_objEntity.GetPropertyValue(Constants.ENTITY_TYPE);
                    string[] strCoordinates = objShape.m_objEntity.GetPropertyValue("Coordinates").Split(',');
                    string[] strSize = objShape.m_objEntity.GetPropertyValue("Size").Split(',');

                    // The insertion point is the shape's lower-left corner on screen: Y plus
                    // height, then flipped. This matches a block whose geometry runs upward from
                    // 0,0. Example: fy = 2, Y = 40, height 10, maxY = 800. The insertion Y is 800
                    // − 100 = 700.
                    float fltShapeCenterX = (m_fltScaleFactorX * (float)Convert.ToDouble(strCoordinates[0]));
                    float fltShapeCenterY = (m_fltScaleFactorY * (float)(Convert.ToDouble(strCoordinates[1]) + Convert.ToDouble(strSize[1])));

                    m_objSWriterDXF.WriteLine("0");
                    m_objSWriterDXF.WriteLine("INSERT");
                    m_objSWriterDXF.WriteLine("5");
                    m_objSWriterDXF.WriteLine(AutoCADHandle);
                    m_objSWriterDXF.WriteLine("330");
                    m_objSWriterDXF.WriteLine("1F");
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbEntity");
                    m_objSWriterDXF.WriteLine("8");
                    m_objSWriterDXF.WriteLine(m_strLayerNames[0]);
                    m_objSWriterDXF.WriteLine("100");
                    m_objSWriterDXF.WriteLine("AcDbBlockReference");
                    m_objSWriterDXF.WriteLine("2");
                    m_objSWriterDXF.WriteLine(strEntityType);
                    m_objSWriterDXF.WriteLine("10");
                    m_objSWriterDXF.WriteLine(m_fltAcadMinX + fltShapeCenterX);
                    m_objSWriterDXF.WriteLine("20");
                    m_objSWriterDXF.WriteLine(m_objPointFExtMax.Y - fltShapeCenterY);
                    m_objSWriterDXF.WriteLine("30");
                    m_objSWriterDXF.WriteLine("0.0");
                    //Inserting additional information from property bag to the file which 
                    //can be used later for exchanging the DXF file with AutoCAD
                    string strEntityGUID = objShape.m_objEntity.GetPropertyValue("Id");
                    // The 1001/1000 extended data must follow the entity's own groups directly, so
                    // that it attaches to this INSERT. The "key?value" strings store the name and
                    // Id.
                    m_objSWriterDXF.WriteLine("1001");
                    m_objSWriterDXF.WriteLine(m_strAPPID);
                    m_objSWriterDXF.WriteLine("1000");
                    m_objSWriterDXF.WriteLine("Name?" + objShape.m_objEntity.Name);
                    m_objSWriterDXF.WriteLine("1000");
                    m_objSWriterDXF.WriteLine("GUID?" + strEntityGUID);

                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function iterates in the list of Partitions
        /// co-ordinates are scaled and passed to insert rectangle function
        /// and values are set to each rectangle.
        /// </summary>
        /// <returns></returns>
        public bool InsertPartitions()
        {
            string strFunctionName = "InsertPartition";
            bool blnRetValue = false;
            try
            {
                for (int i = 0; i < m_objArlstPartitions.Count; i++)
                {
                    Partition asObjPartition = (Partition)m_objArlstPartitions[i];
                    //This variable stores co-ordinates
                    string[] strTmpCoOrds = asObjPartition.m_objEntity.GetPropertyValue("Coordinates").Split(',');
                    //This variable stores Size of the entity
                    string[] strTmpSize = asObjPartition.m_objEntity.GetPropertyValue("Size").Split(',');
                    PointF[] strFloorWallPointsAcad = new PointF[4];
                    //This variable holds decimal X value of the co-ordinates
                    float fltX = (float)Convert.ToDecimal(strTmpCoOrds[0]);
                    //This variable holds decimal Y value of the co-ordinates
                    float fltY = (float)Convert.ToDecimal(strTmpCoOrds[1]);
                    //This variable holds decimal width value of the entity
                    float fltWidth = (float)Convert.ToDecimal(strTmpSize[0]);
                    //This variable holds decimal height value of the entity
                    float fltHeight = (float)Convert.ToDecimal(strTmpSize[1]);

                    // Corners go around the rectangle in order 0 to 3, so the closed polyline
                    // traces its outline. The points are in screen units, and InsertRectangle maps
                    // them because it is called with false.
                    strFloorWallPointsAcad[0].X = fltX;
                    strFloorWallPointsAcad[0].Y = fltY;
                    strFloorWallPointsAcad[2].X = fltX + fltWidth;
                    strFloorWallPointsAcad[2].Y = fltY + fltHeight;

                    // Math.Abs only changes the value when width plus X is negative. It then
                    // differs from corner 2's X.
                    strFloorWallPointsAcad[1].X = Math.Abs(fltWidth + fltX);
                    strFloorWallPointsAcad[1].Y = fltY;
                    strFloorWallPointsAcad[3].X = fltX;
                    strFloorWallPointsAcad[3].Y = fltHeight + fltY;

                    InsertRectangle(strFloorWallPointsAcad, m_strLayerNames[1], false);

                    //This variable stores GUID of the entity
                    string strEntityGUID = asObjPartition.m_objEntity.GetPropertyValue("Id");

                    //Inserting additional information from property bag to the file which 
                    //can be used later for exchanging the DXF file with AutoCAD
                    m_objSWriterDXF.WriteLine("1001");
                    m_objSWriterDXF.WriteLine(m_strAPPID);
                    m_objSWriterDXF.WriteLine("1000");
                    m_objSWriterDXF.WriteLine("Name?" + asObjPartition.m_objEntity.Name);
                    m_objSWriterDXF.WriteLine("1000");
                    m_objSWriterDXF.WriteLine("GUID?" + strEntityGUID);

                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        /// <summary>
        /// This function iterates in the list of connections
        /// to passed to insert line function and values are set
        /// to each line 
        /// </summary>
        /// <returns></returns>
        public bool InsertConnections()
        {
            string strFunctionName = "InsertConnection";
            bool blnRetValue = false;
            try
            {
                for (int i = 0; i < m_objArlstConnections.Count; i++)
                {
                    Connection objConn = (Connection)m_objArlstConnections[i];
                    //Stores the co-ordinates
                    string[] strTmpPoint = objConn.m_objEntity.GetPropertyValue("Coordinates").Split(':');
                    //Stores the pointf of the line
                    PointF[] objPointF = new PointF[strTmpPoint.Length];

                    // storing the array co-ordinates and passing them, 
                    //So, can be scaled easily 
                    for (int j = 0; j < objPointF.Length; j++)
                    {
                        objPointF[j].X = (float)(Convert.ToDecimal((strTmpPoint[j].Split(','))[0]));
                        objPointF[j].Y = (float)(Convert.ToDecimal((strTmpPoint[j].Split(','))[1]));
                    }
                    InsertLine(objPointF, m_strLayerNames[2], false);

                    string strConnSource = objConn.m_objEntity.GetPropertyValue("Source");
                    string strConnDest = objConn.m_objEntity.GetPropertyValue("Destination");
                    //This variable stores GUID of the entity
                    string strEntityGUID = objConn.m_objEntity.GetPropertyValue("Id");

                    //Inserting additional information from property bag to the file which 
                    //can be used later for exchanging the DXF file with AutoCAD
                    m_objSWriterDXF.WriteLine("1001");
                    m_objSWriterDXF.WriteLine(m_strAPPID);
                    m_objSWriterDXF.WriteLine("1000");
                    m_objSWriterDXF.WriteLine("Name?" + objConn.m_objEntity.Name);
                    m_objSWriterDXF.WriteLine("1000");
                    m_objSWriterDXF.WriteLine("GUID?" + strEntityGUID);
                    m_objSWriterDXF.WriteLine("1000");
                    m_objSWriterDXF.WriteLine("Source?" + strConnSource);
                    m_objSWriterDXF.WriteLine("1000");
                    m_objSWriterDXF.WriteLine("Destination?" + strConnDest);
                }
                blnRetValue = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strDXFExportFileName, strFunctionName, "Err: " + ex.Message, enmExceptionType.INFO, "Help");
            }
            return blnRetValue;
        }

        #endregion

        #region ToolFramework Functions

        /// <summary>
        /// This function sets the tool framwerok interface object
        /// and other objects inherited from the tool framework interface.
        /// This function also sets the parnet entity objects and view names.
        /// </summary>
        /// <param name="objParentEntity"></param>
        /// <param name="objIToolInfrastructure"></param>
        /// <param name="strViewName"></param>
        public void Connect(Entity objParentEntity, IToolInfrastructure objIToolInfrastructure, string strViewName)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            // Connect must run before Initialize: the exception manager and rules manager set here
            // are used throughout. If the plugin container gives no rules manager, m_objIRulesMgr
            // stays unset and FindShapeTypes fails when any shape is present.
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
            if (m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr() != null)
            {
                m_objIRulesMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
            }
            // InsertSymbols reads this floor entity when looking up entity images.
            m_objFloorEntity = objParentEntity;
            m_strViewName = strViewName;
        }

        /// <summary>
        /// This function localizes the Cultural info and resource manager of the object that is
        /// passed through the tool framework
        /// </summary>
        /// <param name="objCultureInfo">Culture Info object</param>
        /// <param name="objRM">Resource Manager object</param>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // Nothing changes unless both arguments are given. This sets the thread's culture,
            // which also controls how symbol and entity numbers in the export are parsed.
            if (objCultureInfo != null && objRM != null)
            {
                //Assigning global resource manager object
                m_objRM = objRM;
                //Assigning global culture info object
                m_objCultureInfo = objCultureInfo;
                //Assigning thread's culture info
                System.Threading.Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                //Assigning thread's UI culture info
                System.Threading.Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        #endregion
    }
    #endregion
}

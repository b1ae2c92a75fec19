using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using static DXFImport.Utilities;

namespace DXFImport
{
    /// <summary>
    /// Core of the DXF parser: its state, the lists it fills, the reader over the file stream and
    /// the handlers for section, table and entity keywords that the other parts call.
    /// A DXF file is a list of pairs of lines: a group code, then its value. Group 0 starts a
    /// section, table entry or entity; the other groups fill the record that is open.
    /// </summary>
    public partial class DXFParser
    {
        #region Fields

        /// <summary>
        /// Result of an import, as DrawingGenerator records it.
        /// </summary>
        public enum ImportStateCode
        {
            OK,
            NO_ELEMENTS,
            INVALID_FILE
        }

        /// <summary>
        /// Polyline flag values (group 70) that MakePline draws: 1 closed, 128 line type pattern
        /// continuous around the vertices, 129 both.
        /// </summary>
        public enum PlineFlag
        {
            FALSE = 1,
            Continuous = 128,
            Arc = 129
        }

        public const int COLORLAYER = BlockDrawing.COLORLAYER;

        public FileStream dxf_fp;
        public states status = states.OFFSECTION;
        public bool isHeaderStarted;

        public IList<HeaderNode> listHeaderNodes = new List<HeaderNode>();
        public IList<TableNode> listTableNodes = new List<TableNode>();
        public IList<BlockNode> listBlockNodes = new List<BlockNode>();
        public IList<DXFElement> listElementNodes = new List<DXFElement>();
        /// <summary>
        /// Entity type names with no handler, with the number of times each was met.
        /// </summary>
        public Hashtable nonSupportedElements = new Hashtable();

        public HeaderNode curHeaderNode;
        public HeaderNode tempHeaderNode;
        public TableNode tablescur;
        public TableEntrySet curtable;
        public TableEntrySet temptable;
        public BlockNode curBlock;
        public DXFElement curElement;
        public DXFElement tempelement;
        public Vertex curVertex;
        public Attrib curAttrib;
        public Attrib tempAttrib;
        public MultiLineVertex curMlineVertex;
        public MultiLineVertex tempMlineVertex;
        public MultiLineElement curMlineElement;
        public MultiLineElement tempMlineElement;
        public MlineStyleElement curMlineStyleElement;
        public MlineStyleElement tempMlineStyleElement;
        public MTextValue curMTextValue;
        public MTextValue tempMTextValue;
        public bool bMlineStyleElementOffset;
        public int curparamcount;
        public int curareaparamcount;
        /// <summary>
        /// Next dash element slot of the line type entry being read (group 49).
        /// </summary>
        public int i;

        /// <summary>
        /// Base point of the block being read; points inside the block are stored relative to it.
        /// </summary>
        public double curBlockBaseX;
        public double curBlockBaseY;
        public double curBlockBaseZ;

        public Dimension m_totalDimension;
        public Dimension m_drawingDimension;
        public int m_iDrawingUnit = (int)Units.UNITLESS;

        /// <summary>
        /// The standard colour palette, the one BlockDrawing holds.
        /// </summary>
        public ColorTable_str[] c_table;

        private int iCurGroup;
        private bool bVertexStored;
        private bool bEof;

        #endregion

        #region Parser

        /// <summary>
        /// Reads the whole stream as an ASCII DXF file. Returns 1 when the file was read up to its
        /// end (EOF), and -1 when a group code is not a number, a value does not fit its group, or
        /// a keyword comes in a place the format does not allow it.
        /// </summary>
        public int Parser(FileStream fs)
        {
            if (c_table == null)
                c_table = new BlockDrawing().c_table;

            status = states.OFFSECTION;
            listHeaderNodes = new List<HeaderNode>();
            listTableNodes = new List<TableNode>();
            listBlockNodes = new List<BlockNode>();
            listElementNodes = new List<DXFElement>();
            nonSupportedElements = new Hashtable();
            curHeaderNode = null;
            curElement = null;
            curBlock = null;
            tablescur = null;
            curtable = null;
            curBlockBaseX = curBlockBaseY = curBlockBaseZ = 0;
            m_totalDimension = new Dimension();
            m_drawingDimension = new Dimension();
            m_iDrawingUnit = (int)Units.UNITLESS;
            bEof = false;
            bool bSectionSeen = false;

            if (fs == null)
                return -1;

            StreamReader reader = new StreamReader(fs, Encoding.Default);
            string strGroup;
            while (!bEof && (strGroup = reader.ReadLine()) != null)
            {
                string strValue = reader.ReadLine();
                int group;
                if (strValue == null || !int.TryParse(strGroup.Trim(), out group))
                    return -1;

                iCurGroup = group;
                states prevStatus = status;
                int rc = ReadGroup(group, group == 0 ? strValue.Trim() : strValue);
                if (rc == -1)
                    return -1;
                if (status == states.INSECTION)
                    bSectionSeen = true;

                // The last header variable is kept when the header ends.
                if (prevStatus == states.INHEADER && status != states.INHEADER &&
                    curHeaderNode != null && curHeaderNode.strVarName != "")
                {
                    listHeaderNodes.Add(curHeaderNode);
                    curHeaderNode = null;
                }
            }

            // A file that never opened a section is not a DXF drawing.
            if (!bSectionSeen || (!bEof && status != states.OFFSECTION))
                return -1;
            return 1;
        }

        /// <summary>
        /// Hands one group to the reader of its code range. Codes with no reader are skipped.
        /// </summary>
        private int ReadGroup(int group, string buffer)
        {
            if (group >= 0 && group <= 9)
                return ReadString1(group, buffer);
            if (group >= 10 && group <= 59)
                return ReadFloat1(group, buffer.Trim());
            if (group >= 60 && group <= 79)
                return ReadInt1(group, buffer.Trim());
            if (group >= 140 && group <= 149)
                return ReadFloat4(group, buffer.Trim());
            if (group >= 170 && group <= 179)
                return ReadInt3(group, buffer.Trim());
            if (group >= 210 && group <= 239)
                return ReadFloat2(group, buffer.Trim());
            if (group >= 270 && group <= 289)
                return ReadInt4(group, buffer.Trim());
            if (group >= 420 && group <= 429)
                return ReadLong1(group, buffer.Trim());
            if (group >= 1000 && group <= 1009)
                return ReadString2(group, buffer);
            if (group >= 1010 && group <= 1059)
                return ReadFloat3(group, buffer.Trim());
            if (group >= 1060 && group <= 1079)
                return ReadInt2(group, buffer.Trim());
            return 0;
        }

        #endregion

        #region State tests

        /// <summary>
        /// True while a block definition or one of its entities is being read.
        /// </summary>
        public bool IsINBALL()
        {
            switch (status)
            {
                case states.INBLOCK:
                case states.INBATTDEF:
                case states.INBTEXT:
                case states.INBMTEXT:
                case states.INBPOINT:
                case states.INBLINE:
                case states.INBMLINE:
                case states.INBCIRCLE:
                case states.INBELLIPSE:
                case states.INBARC:
                case states.INBTRACE:
                case states.INBSOLID:
                case states.INBSHAPE:
                case states.INBINSERT:
                case states.INBATTRIB:
                case states.INBPOLYLINE:
                case states.INBVERTEX:
                case states.INBSEQEND:
                case states.INB3DLINE:
                case states.INB3DFACE:
                case states.INBDIMENSION:
                case states.INBVIEWPORT:
                case states.INBLWPOLYLINE:
                case states.INBINVALID:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True while the ENTITIES section or one of its entities is being read.
        /// </summary>
        public bool IsINEALL()
        {
            switch (status)
            {
                case states.INENTITIES:
                case states.INEATTDEF:
                case states.INETEXT:
                case states.INEMTEXT:
                case states.INEPOINT:
                case states.INELINE:
                case states.INEMLINE:
                case states.INECIRCLE:
                case states.INEELLIPSE:
                case states.INEARC:
                case states.INETRACE:
                case states.INESOLID:
                case states.INESHAPE:
                case states.INEINSERT:
                case states.INEATTRIB:
                case states.INEPOLYLINE:
                case states.INEVERTEX:
                case states.INESEQEND:
                case states.INE3DLINE:
                case states.INE3DFACE:
                case states.INEDIMENSION:
                case states.INEVIEWPORT:
                case states.INELWPOLYLINE:
                case states.INEINVALID:
                    return true;
            }
            return false;
        }

        private bool IsInTable()
        {
            switch (status)
            {
                case states.INTABLE:
                case states.INVPORT:
                case states.INLTYPE:
                case states.INLAYER:
                case states.INSTYLE:
                case states.INVIEW:
                case states.INUCS:
                case states.INDWGMGR:
                case states.INAPPID:
                case states.INDIMSTYLE:
                case states.INDVPORT:
                case states.INDLTYPE:
                case states.INDLAYER:
                case states.INDSTYLE:
                case states.INDVIEW:
                case states.INDUCS:
                case states.INDDWGMGR:
                case states.INDAPPID:
                case states.INDDIMSTYLE:
                    return true;
            }
            return false;
        }

        #endregion

        #region Layers

        /// <summary>
        /// Looks the layer up in the LAYER table and gives its colour number and RGB colour. An
        /// unknown layer leaves both as they were.
        /// </summary>
        public int SearchLayer(string strLayerName, ref int iColorNumber, ref int iRgbColorNumber)
        {
            for (int t = 0; t < listTableNodes.Count; t++)
            {
                TableNode table = listTableNodes[t];
                if (table.strTablename != "LAYER")
                    continue;
                for (int e = 0; e < table.TableEntrySetList.Count; e++)
                {
                    TableEntrySet entry = (TableEntrySet)table.TableEntrySetList[e];
                    if (entry.Entry.Layer.strTablename == strLayerName)
                    {
                        iColorNumber = entry.Entry.Layer.iColorNumber;
                        iRgbColorNumber = entry.Entry.Layer.iRgbColorNumber;
                        return 0;
                    }
                }
            }
            return -1;
        }

        #endregion

        #region Sections and tables

        public int Tables_Fun(string buffer)
        {
            int rc = 0;
            if (status == states.INSECTION)
                status = states.INTABLES;
            else
                rc = -1;
            return rc;
        }

        public int Table_Fun(string buffer)
        {
            int rc = 0;
            if (status == states.INTABLES || IsInTable())
            {
                status = states.INTABLE;
                tablescur = new TableNode();
                listTableNodes.Add(tablescur);
                curtable = null;
            }
            else
                rc = -1;
            return rc;
        }

        public int Endtab_Fun(string buffer)
        {
            int rc = 0;
            if (IsInTable())
                status = states.INTABLES;
            else
                rc = -1;
            return rc;
        }

        /// <summary>
        /// A table keyword right after TABLE names the table; the same keyword inside that table
        /// opens a new entry of it.
        /// </summary>
        private int TableEntry_Fun(states tableState, states entryState)
        {
            if (status == states.INTABLE)
            {
                status = tableState;
                return 0;
            }
            if (status == tableState || status == entryState)
            {
                status = entryState;
                return AppendTabEntry();
            }
            return -1;
        }

        public int VPort_Fun(string buffer)
        {
            int rc = TableEntry_Fun(states.INVPORT, states.INDVPORT);
            if (rc == 0 && status == states.INDVPORT)
                curtable.Entry.Vport.strTablename = "";
            return rc;
        }

        public int Ltype_Fun(string buffer)
        {
            int rc = TableEntry_Fun(states.INLTYPE, states.INDLTYPE);
            if (rc == 0 && status == states.INDLTYPE)
            {
                curtable.Entry.Ltype.strTableName = "";
                // dash elements (group 49) of this entry start again at slot 0
                i = 0;
            }
            return rc;
        }

        public int Layer_Fun(string buffer)
        {
            int rc = TableEntry_Fun(states.INLAYER, states.INDLAYER);
            if (rc == 0 && status == states.INDLAYER)
            {
                curtable.Entry.Layer.strTablename = "";
                curtable.Entry.Layer.strLineType = "CONTINUOUS";
                curtable.Entry.Layer.bLayerONOFFStatus = true;
            }
            return rc;
        }

        public int Style_Fun(string buffer)
        {
            int rc = TableEntry_Fun(states.INSTYLE, states.INDSTYLE);
            if (rc == 0 && status == states.INDSTYLE)
            {
                curtable.Entry.Style.strTablename = "";
                curtable.Entry.Style.dWidthFactor = 1;
            }
            return rc;
        }

        public int View_Fun(string buffer)
        {
            return TableEntry_Fun(states.INVIEW, states.INDVIEW);
        }

        public int Ucs_Fun(string buffer)
        {
            return TableEntry_Fun(states.INUCS, states.INDUCS);
        }

        public int Appid_Fun(string buffer)
        {
            return TableEntry_Fun(states.INAPPID, states.INDAPPID);
        }

        public int Dimstyle_Fun(string buffer)
        {
            int rc = TableEntry_Fun(states.INDIMSTYLE, states.INDDIMSTYLE);
            // A new dimension style starts from the header's dimension variables.
            if (rc == 0 && status == states.INDDIMSTYLE)
                SetDimensionVariables();
            return rc;
        }

        public int Dwgmgr_Fun(string buffer)
        {
            return TableEntry_Fun(states.INDWGMGR, states.INDDWGMGR);
        }

        /// <summary>
        /// A multiline style is an object, not a table entry, but it is kept as an entry of a
        /// table named MLINESTYLE, where the drawing code looks for it.
        /// </summary>
        public int Mlinestyle_Fun(string buffer)
        {
            if (status != states.INSECTION && status != states.INMLINESTYLE)
                return Temp_Fun(buffer);

            TableNode styles = null;
            for (int t = 0; t < listTableNodes.Count; t++)
                if (listTableNodes[t].strTablename == "MLINESTYLE")
                    styles = listTableNodes[t];
            if (styles == null)
            {
                styles = new TableNode();
                styles.strTablename = "MLINESTYLE";
                listTableNodes.Add(styles);
            }
            tablescur = styles;
            AppendTabEntry();
            curtable.Entry.Mlinestyle.strStylename = "";
            curtable.Entry.Mlinestyle.MlineStyleElementList = new ArrayList();
            bMlineStyleElementOffset = false;
            status = states.INMLINESTYLE;
            return 0;
        }

        public int Eof_Fun(string buffer)
        {
            int rc = 0;
            if (status == states.OFFSECTION)
                bEof = true;
            else
                rc = -1;
            return rc;
        }

        /// <summary>
        /// Records with no handler (BLOCK_RECORD, CLASS, unknown entities and objects): their
        /// groups are read and dropped until the next record.
        /// </summary>
        public int Temp_Fun(string buffer)
        {
            if (IsINBALL())
                status = states.INBINVALID;
            else if (IsINEALL())
                status = states.INEINVALID;
            else if (IsInTable())
                status = states.INTABLE;
            else if (status == states.INMLINESTYLE)
                status = states.INSECTION;
            return 0;
        }

        #endregion

        #region Blocks

        public int Block_Fun(string buffer)
        {
            int rc = 0;
            if (status == states.INBLOCKS || status == states.INENDBLK)
            {
                curBlock = new BlockNode();
                listBlockNodes.Add(curBlock);
                status = states.INBLOCK;
                curBlockBaseX = curBlockBaseY = curBlockBaseZ = 0;
                rc = Append_Elem_In_Block();
                SetElementDefaults(buffer);
                tempelement.Data.Block.strBlockName = "";
            }
            else
                rc = -1;
            return rc;
        }

        public int Endblk_Fun(string buffer)
        {
            int rc = 0;
            if (IsINBALL())
            {
                StoreVertex();
                status = states.INENDBLK;
                curBlockBaseX = curBlockBaseY = curBlockBaseZ = 0;
            }
            else
                rc = -1;
            return rc;
        }

        #endregion

        #region Entities

        /// <summary>
        /// Opens a new element in the block or in the entities list and gives it the defaults
        /// every element starts with.
        /// </summary>
        private int Element_Fun(string buffer, states blockState, states entityState)
        {
            int iToken;
            StoreVertex();
            if (IsINBALL())
            {
                status = blockState;
                iToken = Append_Elem_In_Block();
            }
            else if (IsINEALL())
            {
                status = entityState;
                iToken = Append_Elem_In_Entities();
            }
            else
            {
                iToken = -1;
            }
            if (iToken != -1)
                SetElementDefaults(buffer);
            return iToken;
        }

        private void SetElementDefaults(string buffer)
        {
            tempelement.strElemName = buffer;
            tempelement.strLineTypeName = "BYLAYER";
            tempelement.iColorNumber = COLORLAYER;
            tempelement.bColorByLayer = true;
            tempelement.strLayerName = "";
            tempelement.strHexref = "";
            tempelement.dErhebung = 0.0;
            tempelement.dObjectHeight = 0.0;
            tempelement.iModorpap = 0;
            tempelement.Hochzugrichtung.dxValue = 0.0;
            tempelement.Hochzugrichtung.dyValue = 0.0;
            tempelement.Hochzugrichtung.dZvalue = 0.0;
        }

        public int Point_Fun(string buffer)
        {
            return Element_Fun(buffer, states.INBPOINT, states.INEPOINT);
        }

        public int Trace_Fun(string buffer)
        {
            return Element_Fun(buffer, states.INBTRACE, states.INETRACE);
        }

        public int Solid_Fun(string buffer)
        {
            return Element_Fun(buffer, states.INBSOLID, states.INESOLID);
        }

        public int Shape_Fun(string buffer)
        {
            int rc = Element_Fun(buffer, states.INBSHAPE, states.INESHAPE);
            if (rc != -1)
                tempelement.Data.Shape.dRelSizeFactor = 1;
            return rc;
        }

        public int Dline3_Fun(string buffer)
        {
            return Element_Fun(buffer, states.INB3DLINE, states.INE3DLINE);
        }

        public int Dface3_Fun(string buffer)
        {
            return Element_Fun(buffer, states.INB3DFACE, states.INE3DFACE);
        }

        public int ViewPort_Fun(string buffer)
        {
            return Element_Fun(buffer, states.INBVIEWPORT, states.INEVIEWPORT);
        }

        public int Text_Fun(string buffer)
        {
            int rc = Element_Fun(buffer, states.INBTEXT, states.INETEXT);
            if (rc != -1)
            {
                tempelement.Data.Text.strText = "";
                tempelement.Data.Text.strTextStyle = "STANDARD";
                tempelement.Data.Text.dRelXFactor = 1;
            }
            return rc;
        }

        public int Mtext_Fun(string buffer)
        {
            int rc = Element_Fun(buffer, states.INBMTEXT, states.INEMTEXT);
            if (rc != -1)
            {
                tempelement.Data.MText.strTextStyle = "STANDARD";
                tempelement.Data.MText.dRelXFactor = 1;
                tempelement.Data.MText.MTextValues = new ArrayList();
            }
            return rc;
        }

        public int Attdef_Fun(string buffer)
        {
            int rc = Element_Fun(buffer, states.INBATTDEF, states.INEATTDEF);
            if (rc != -1)
            {
                tempelement.Data.Attdef.strDefaultvalue = "";
                tempelement.Data.Attdef.strTagString = "";
                tempelement.Data.Attdef.strPromptString = "";
                tempelement.Data.Attdef.strTextStyle = "STANDARD";
                tempelement.Data.Attdef.dRelXFactor = 1;
                tempelement.Data.Attdef.ExtrusionDirection.dZvalue = 1;
            }
            return rc;
        }

        public int Mline_Fun(string buffer)
        {
            int rc = Element_Fun(buffer, states.INBMLINE, states.INEMLINE);
            if (rc != -1)
                tempelement.Data.MLine.MultiLineVertexList = new ArrayList();
            return rc;
        }

        /// <summary>
        /// An insert scales by 1 on each axis unless groups 41 to 43 say otherwise.
        /// </summary>
        public int Insert_Fun(string buffer)
        {
            int rc = Element_Fun(buffer, states.INBINSERT, states.INEINSERT);
            if (rc != -1)
            {
                tempelement.Data.Insert.strBlockName = "";
                tempelement.Data.Insert.dXSizeFactor = 1;
                tempelement.Data.Insert.dYSizeFactor = 1;
                tempelement.Data.Insert.dZSizeFactor = 1;
                tempelement.Data.Insert.iCntColons = 1;
                tempelement.Data.Insert.iCntRows = 1;
            }
            return rc;
        }

        /// <summary>
        /// Attributes follow their INSERT and are kept in its attribute list.
        /// </summary>
        public int Attrib_Fun(string buffer)
        {
            int rc = 0;
            if (status == states.INBINSERT || status == states.INBATTRIB)
                status = states.INBATTRIB;
            else if (status == states.INEINSERT || status == states.INEATTRIB)
                status = states.INEATTRIB;
            else
                return Temp_Fun(buffer);
            rc = Append_Elem_In_Insert();
            curAttrib.strElemName = buffer;
            curAttrib.strLayerName = "";
            curAttrib.strHexref = "";
            curAttrib.strLineTypeName = "BYLAYER";
            curAttrib.strDefaultValue = "";
            curAttrib.strAttribTag = "";
            curAttrib.iColorNumber = COLORLAYER;
            curAttrib.bColorByLayer = true;
            return rc;
        }

        public int Dimension_Fun(string buffer)
        {
            // A dimension is drawn through its anonymous block; its own groups are skipped.
            StoreVertex();
            if (IsINBALL())
                status = states.INBDIMENSION;
            else if (IsINEALL())
                status = states.INEDIMENSION;
            else
                return -1;
            return 0;
        }

        /// <summary>
        /// POLYLINE is followed by its VERTEX records and ends with SEQEND.
        /// </summary>
        public int Poly_Fun(string buffer)
        {
            int rc = Element_Fun(buffer, states.INBPOLYLINE, states.INEPOLYLINE);
            if (rc != -1)
            {
                tempelement.Data.Polyline.VertexList = new ArrayList();
                bVertexStored = false;
            }
            return rc;
        }

        /// <summary>
        /// LWPOLYLINE holds its vertices as repeated groups 10/20 (and 40 to 42) in one record.
        /// </summary>
        public int Lwpoly_Fun(string buffer)
        {
            int rc = Element_Fun(buffer, states.INBLWPOLYLINE, states.INELWPOLYLINE);
            if (rc != -1)
            {
                tempelement.Data.Polyline.VertexList = new ArrayList();
                NewVertex(buffer);
            }
            return rc;
        }

        /// <summary>
        /// Called with "VERTEX" when a vertex record of a POLYLINE starts, and with the value when
        /// a vertex's Y (group 20) or a lightweight polyline's bulge (group 42) has been read.
        /// The Y completes the point, which is added to the polyline's vertex list; a later bulge
        /// or flag of the same vertex replaces that entry.
        /// </summary>
        public int Vertex_Fun(string buffer)
        {
            if (String.Compare("VERTEX", buffer) == 0 && iCurGroup == 0)
            {
                StoreVertex();
                if (status == states.INBPOLYLINE || status == states.INBVERTEX)
                    status = states.INBVERTEX;
                else if (status == states.INEPOLYLINE || status == states.INEVERTEX)
                    status = states.INEVERTEX;
                else
                    return Temp_Fun(buffer);
                NewVertex(buffer);
                return 0;
            }

            if (curElement == null || curElement.Data.Polyline.VertexList == null)
                return 0;
            if (iCurGroup == 42)
            {
                StoreVertex();
                return 0;
            }
            if (status == states.INBLWPOLYLINE || status == states.INELWPOLYLINE)
            {
                // the bulge and widths of the vertex before do not carry over
                curVertex.dAusbuchtung = 0;
                curVertex.dStartWidth = 0;
                curVertex.dEndWidth = 0;
            }
            int rc = Append_Elem_In_Pline();
            bVertexStored = true;
            return rc;
        }

        public int Seqend_Fun(string buffer)
        {
            StoreVertex();
            if (IsINBALL())
                status = states.INBSEQEND;
            else if (IsINEALL())
                status = states.INESEQEND;
            else
                return -1;
            return 0;
        }

        private void NewVertex(string buffer)
        {
            curVertex = new Vertex();
            curVertex.strElemname = buffer;
            curVertex.strLayername = "";
            curVertex.strHexref = "";
            curVertex.strLineTypeName = "BYLAYER";
            curVertex.iColorNumber = COLORLAYER;
            curVertex.bColorByLayer = true;
            bVertexStored = false;
        }

        /// <summary>
        /// Vertices are structs: the list holds a copy, so groups read after the vertex was added
        /// are written back into the last entry.
        /// </summary>
        private void StoreVertex()
        {
            if (!bVertexStored || curElement == null || curElement.Data.Polyline.VertexList == null)
                return;
            ArrayList vertices = curElement.Data.Polyline.VertexList;
            if (vertices.Count > 0)
                vertices[vertices.Count - 1] = curVertex;
            if (status != states.INBLWPOLYLINE && status != states.INELWPOLYLINE)
                bVertexStored = false;
        }

        #endregion
    }
}

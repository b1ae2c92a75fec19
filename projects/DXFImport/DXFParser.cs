/*
 * Routes each group-code and value pair of a DXF text file into a drawing model that is being
 * built, using a state machine held in the field status. ReadString1 handles one pair at a time.
 * Group 0 values go through IsToken, which matches section, table and entity keywords and calls
 * their handlers. Group 2 values are first offered to IsToken2, and either call may move status.
 * For the other group codes, the current status alone decides which record receives the string:
 * curHeaderNode, curElement, curAttrib, curVertex, curMTextValue, curtable or tablescur. Entity
 * handlers switch status before appending, and keywords with no dedicated handler are tallied in
 * nonSupportedElements.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using static DXFImport.Utilities;

namespace DXFImport
{
    /// <summary>
    /// Parser for decoding DXF files.
    /// </summary>
    public partial class DXFParser
    {
        #region Private Class Members

        /// <summary>
        /// Obtém o valor total de uma string do DXF.
        /// </summary>
        /// <param name="group">Grupo onde a string se insere.</param>
        /// <param name="buffer">String a processar.</param>
        /// <returns>O valor total da string processada.</returns>
        public int ReadString1(int group, string buffer)
        {
            // The result stays 0 unless group 0 sets it from IsToken. Group 2 computes a value but
            // always ends with 0, so a caller can only see a non-zero result from a group 0
            // keyword whose handler returned one.
            int iResult = 0;
            // The group code decides what buffer means: 0 a keyword, 1 and 3 text, 2 a name, 5 a
            // handle, 6 a linetype, 7 a text style, 8 a layer and 9 a header variable. Any other
            // code matches no case, changes nothing and returns 0.
            switch (group)
            {
                // All the work for group 0, including any change of status, happens inside IsToken
                // and the handler it picks.
                case 0:
                    {
                        int iToken;
                        iToken = IsToken(buffer);
                        iResult = iToken;
                        break;
                    }
                // Group 1 is primary text. Its destination depends only on status, and in any
                // state not listed here the value is dropped.
                case 1:
                    {
                        switch (status)
                        {
                            case states.INHEADER:
                                {
                                    // In the header, groups 1, 2, 5, 6, 7 and 8 all write the same
                                    // strName of the current header node, so the last of them seen
                                    // for a variable is the value that remains.
                                    curHeaderNode.Data.strName = buffer;
                                    break;
                                }
                            case states.INBLOCK:
                                {
                                    curElement.Data.Block.strFilepath = buffer;
                                    break;
                                }
                            case states.INBATTDEF:
                            case states.INEATTDEF:
                                {
                                    curElement.Data.Attdef.strDefaultvalue = buffer;
                                    break;
                                }
                            case states.INBATTRIB:
                            case states.INEATTRIB:
                                {
                                    curAttrib.strDefaultValue = buffer;
                                    break;
                                }
                            case states.INBTEXT:
                            case states.INETEXT:
                                {
                                    curElement.Data.Text.strText = buffer;
                                    break;
                                }
                            case states.INBMTEXT:
                            case states.INEMTEXT:
                                {
                                    // Append_Mtextval_In_Mtextentity runs before the assignment,
                                    // so buffer is written into curMTextValue as that call leaves
                                    // it. Group 3 chunks take the same path, with one call per
                                    // chunk.
                                    Append_Mtextval_In_Mtextentity();
                                    curMTextValue.strText = buffer;
                                    break;
                                }
                        }
                        break;
                    }
                // Group 2 is first tried as a section or table keyword. IsToken2 may run a handler
                // that changes status before the switch below reads it.
                case 2:
                    {
                        iResult = IsToken2(buffer);
                        // A non-zero result means the string was not taken as a keyword, or its
                        // handler refused it. The string is then stored as the name of whatever
                        // record status points to.
                        if (iResult != 0)
                        {
                            switch (status)
                            {
                                case states.INHEADER:
                                    {
                                        curHeaderNode.Data.strName = buffer;
                                        break;
                                    }
                                case states.INBLOCK:
                                    {
                                        curElement.Data.Block.strBlockName = buffer;
                                        break;
                                    }
                                // States written as IN plus D, such as INDLAYER, are table entries
                                // and are filled through curtable.Entry. States without the D,
                                // such as INLAYER, belong to tablescur and are handled in the else
                                // branch.
                                case states.INDLTYPE:
                                    {
                                        curtable.Entry.Ltype.strTableName = buffer;
                                        break;
                                    }
                                case states.INDVPORT:
                                    {
                                        curtable.Entry.Vport.strTablename = buffer;
                                        break;
                                    }
                                case states.INDLAYER:
                                    {
                                        curtable.Entry.Layer.strTablename = buffer;
                                        break;
                                    }
                                case states.INDSTYLE:
                                    {
                                        curtable.Entry.Style.strTablename = buffer;
                                        break;
                                    }
                                case states.INDVIEW:
                                    {
                                        curtable.Entry.View.strTablename = buffer;
                                        break;
                                    }
                                case states.INDUCS:
                                    {
                                        curtable.Entry.Ucs.strTablename = buffer;
                                        break;
                                    }
                                case states.INBSHAPE:
                                case states.INESHAPE:
                                    {
                                        curElement.Data.Shape.strSymbolName = buffer;
                                        break;
                                    }
                                case states.INBINSERT:
                                case states.INEINSERT:
                                    {
                                        curElement.Data.Insert.strBlockName = buffer;
                                        break;
                                    }
                                case states.INBATTDEF:
                                case states.INEATTDEF:
                                    {
                                        curElement.Data.Attdef.strTagString = buffer;
                                        break;
                                    }
                                case states.INBATTRIB:
                                case states.INEATTRIB:
                                    {
                                        curAttrib.strAttribTag = buffer;
                                        break;
                                    }
                                case states.INBMLINE:
                                case states.INEMLINE:
                                    {
                                        curElement.Data.MLine.strStylename = buffer;
                                        break;
                                    }
                                case states.INMLINESTYLE:
                                    {
                                        curtable.Entry.Mlinestyle.strStylename = buffer;
                                        break;
                                    }
                                case states.INDAPPID:
                                    {
                                        curtable.Entry.Appid.strApplicname = buffer;
                                        break;
                                    }
                                case states.INDDIMSTYLE:
                                    {
                                        curtable.Entry.Dimstyle.strBemstylename = buffer;
                                        break;
                                    }
                            }
                            // Resetting here means a plain name never reaches the caller as a
                            // non-zero result.
                            iResult = 0;
                        }
                        else
                        {
                            // This is the keyword case, and status is now whatever IsToken2's
                            // handler left. If status is one of these eight table states, the
                            // keyword itself becomes tablescur's table name. For example, if
                            // handling LAYER left status at INLAYER, the text LAYER is stored in
                            // tablescur.strTablename.
                            if ((status == states.INVPORT) || (status == states.INLTYPE) || (status == states.INVIEW) ||
                                (status == states.INLAYER) || (status == states.INSTYLE) || (status == states.INUCS) ||
                                (status == states.INAPPID) || (status == states.INDIMSTYLE))
                            {
                                tablescur.strTablename = buffer;
                            }
                        }
                        break;
                    }
                // Group 3 holds secondary text. In the header it is read and discarded.
                case 3:
                    {
                        switch (status)
                        {
                            case states.INHEADER:
                                {
                                    break;
                                }
                            case states.INBLOCK:
                                {
                                    curElement.Data.Block.strFilename = buffer;
                                    break;
                                }
                            case states.INDLTYPE:
                                {
                                    curtable.Entry.Ltype.strLineType = buffer;
                                    break;
                                }
                            case states.INDSTYLE:
                                {
                                    curtable.Entry.Style.strFontset = buffer;
                                    break;
                                }
                            case states.INBATTDEF:
                            case states.INEATTDEF:
                                {
                                    curElement.Data.Attdef.strPromptString = buffer;
                                    break;
                                }
                            case states.INBMTEXT:
                            case states.INEMTEXT:
                                {
                                    Append_Mtextval_In_Mtextentity();
                                    curMTextValue.strText = buffer;
                                    break;
                                }
                            case states.INDDIMSTYLE:
                                {
                                    curtable.Entry.Dimstyle.strBemnach = buffer;
                                    break;
                                }
                            case states.INMLINESTYLE:
                                {
                                    curtable.Entry.Mlinestyle.strDescription = buffer;
                                    break;
                                }
                        }
                        break;
                    }
                // Group 4 is only used by style and dimension-style table entries, in each case
                // for a second name field.
                case 4:
                    {
                        switch (status)
                        {
                            case states.INDSTYLE:
                                {
                                    curtable.Entry.Style.strBigfont = buffer;
                                    break;
                                }
                            case states.INDDIMSTYLE:
                                {
                                    curtable.Entry.Dimstyle.strBemanach = buffer;
                                    break;
                                }
                        }
                        break;
                    }
                // Group 5 is a handle. It goes to the record currently being built: the element
                // for a block or any listed entity state, the attribute, or the vertex.
                case 5:
                    {
                        switch (status)
                        {
                            case states.INHEADER:
                                {
                                    curHeaderNode.Data.strName = buffer;
                                    break;
                                }
                            // Each B-prefixed state and its E-prefixed partner are the same entity
                            // kind. The B state is set when the entity was appended to a block and
                            // the E state when it went to the entities section, so both share one
                            // branch.
                            case states.INBLOCK:
                            case states.INBLINE:
                            case states.INBPOLYLINE:
                            case states.INBCIRCLE:
                            case states.INBARC:
                            case states.INBINSERT:
                            case states.INBTEXT:
                            case states.INBELLIPSE:
                            case states.INBSOLID:
                            case states.INBLWPOLYLINE:
                            case states.INBTRACE:
                            case states.INBPOINT:
                            case states.INBMTEXT:
                            case states.INBATTDEF:
                            case states.INBMLINE:
                            case states.INBSHAPE:
                            case states.INELINE:
                            case states.INEPOLYLINE:
                            case states.INECIRCLE:
                            case states.INEARC:
                            case states.INEINSERT:
                            case states.INETEXT:
                            case states.INEELLIPSE:
                            case states.INESOLID:
                            case states.INELWPOLYLINE:
                            case states.INETRACE:
                            case states.INEPOINT:
                            case states.INEMTEXT:
                            case states.INEATTDEF:
                            case states.INEMLINE:
                            case states.INESHAPE:
                            case states.INB3DLINE:
                            case states.INB3DFACE:
                            case states.INE3DLINE:
                            case states.INE3DFACE:
                            case states.INEVIEWPORT:
                            case states.INBVIEWPORT:
                                {
                                    curElement.strHexref = buffer;
                                    break;
                                }
                            // Attributes and vertices are held in their own records, curAttrib and
                            // curVertex, rather than in curElement, so their handles are stored
                            // there.
                            case states.INBATTRIB:
                            case states.INEATTRIB:
                                {
                                    curAttrib.strHexref = buffer;
                                    break;
                                }
                            case states.INBVERTEX:
                            case states.INEVERTEX:
                                {
                                    curVertex.strHexref = buffer;
                                    break;
                                }
                            // In a dimension-style entry, groups 3 to 7 fill five different name
                            // fields, strBemnach, strBemanach, strBemblk, strBemblk1 and
                            // strBemblk2, so group 5 here is not stored as a handle.
                            case states.INDDIMSTYLE:
                                {
                                    curtable.Entry.Dimstyle.strBemblk = buffer;
                                    break;
                                }
                        }
                        break;
                    }
                // Group 6 is a linetype name. Elements, attributes, vertices and layer table
                // entries each keep their own copy.
                case 6:
                    {
                        switch (status)
                        {
                            case states.INHEADER:
                                {
                                    curHeaderNode.Data.strName = buffer;
                                    break;
                                }
                            case states.INBLOCK:
                            case states.INBLINE:
                            case states.INBPOLYLINE:
                            case states.INBCIRCLE:
                            case states.INBARC:
                            case states.INBINSERT:
                            case states.INBTEXT:
                            case states.INBELLIPSE:
                            case states.INBSOLID:
                            case states.INBLWPOLYLINE:
                            case states.INBTRACE:
                            case states.INBPOINT:
                            case states.INBMTEXT:
                            case states.INBATTDEF:
                            case states.INBMLINE:
                            case states.INBSHAPE:
                            case states.INELINE:
                            case states.INEPOLYLINE:
                            case states.INECIRCLE:
                            case states.INEARC:
                            case states.INEINSERT:
                            case states.INETEXT:
                            case states.INEELLIPSE:
                            case states.INESOLID:
                            case states.INELWPOLYLINE:
                            case states.INETRACE:
                            case states.INEPOINT:
                            case states.INEMTEXT:
                            case states.INEATTDEF:
                            case states.INEMLINE:
                            case states.INESHAPE:
                            case states.INB3DLINE:
                            case states.INB3DFACE:
                            case states.INE3DLINE:
                            case states.INE3DFACE:
                            case states.INEVIEWPORT:
                            case states.INBVIEWPORT:
                                {
                                    curElement.strLineTypeName = buffer;
                                    break;
                                }
                            // For a layer table entry, the linetype goes into the entry's
                            // strLineType through curtable.
                            case states.INDLAYER:
                                {
                                    curtable.Entry.Layer.strLineType = buffer;
                                    break;
                                }
                            case states.INDDIMSTYLE:
                                {
                                    curtable.Entry.Dimstyle.strBemblk1 = buffer;
                                    break;
                                }
                            case states.INBATTRIB:
                            case states.INEATTRIB:
                                {
                                    curAttrib.strLineTypeName = buffer;
                                    break;
                                }
                            case states.INBVERTEX:
                            case states.INEVERTEX:
                                {
                                    curVertex.strLineTypeName = buffer;
                                    break;
                                }
                            case states.INMLINESTYLE:
                                {
                                    // Inside a multiline style, a linetype is stored only while
                                    // bMlineStyleElementOffset is set. It then goes to
                                    // curMlineStyleElement; otherwise it is dropped.
                                    if (bMlineStyleElementOffset)
                                    {
                                        curMlineStyleElement.strLineType = buffer;
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                // Group 7 is a text style name. Text, mtext and attributes store it, attribute
                // definitions read and discard it, and a dimension style uses it as strBemblk2.
                case 7:
                    {
                        switch (status)
                        {
                            case states.INHEADER:
                                {
                                    curHeaderNode.Data.strName = buffer;
                                    break;
                                }
                            case states.INBTEXT:
                            case states.INETEXT:
                                {
                                    curElement.Data.Text.strTextStyle = buffer;
                                    break;
                                }
                            case states.INBMTEXT:
                            case states.INEMTEXT:
                                {
                                    curElement.Data.MText.strTextStyle = buffer;
                                    break;
                                }
                            case states.INBATTDEF:
                            case states.INEATTDEF:
                                {
                                    break;
                                }
                            case states.INBATTRIB:
                            case states.INEATTRIB:
                                {
                                    curAttrib.strTextStyle = buffer;
                                    break;
                                }
                            case states.INDDIMSTYLE:
                                {
                                    curtable.Entry.Dimstyle.strBemblk2 = buffer;
                                    break;
                                }
                        }
                        break;
                    }
                // Group 8 is a layer name, and for elements and attributes it also triggers a
                // colour lookup.
                case 8:
                    {
                        switch (status)
                        {
                            case states.INHEADER:
                                {
                                    curHeaderNode.Data.strName = buffer;
                                    break;
                                }
                            case states.INBLOCK:
                            case states.INBLINE:
                            case states.INBPOLYLINE:
                            case states.INBCIRCLE:
                            case states.INBARC:
                            case states.INBINSERT:
                            case states.INBTEXT:
                            case states.INBELLIPSE:
                            case states.INBSOLID:
                            case states.INBLWPOLYLINE:
                            case states.INBTRACE:
                            case states.INBPOINT:
                            case states.INBMTEXT:
                            case states.INBATTDEF:
                            case states.INBMLINE:
                            case states.INBSHAPE:
                            case states.INELINE:
                            case states.INEPOLYLINE:
                            case states.INECIRCLE:
                            case states.INEARC:
                            case states.INEINSERT:
                            case states.INETEXT:
                            case states.INEELLIPSE:
                            case states.INESOLID:
                            case states.INELWPOLYLINE:
                            case states.INETRACE:
                            case states.INEPOINT:
                            case states.INEMTEXT:
                            case states.INEATTDEF:
                            case states.INEMLINE:
                            case states.INESHAPE:
                            case states.INB3DLINE:
                            case states.INB3DFACE:
                            case states.INE3DLINE:
                            case states.INE3DFACE:
                            case states.INEVIEWPORT:
                            case states.INBVIEWPORT:
                                {
                                    // The name is stored before SearchLayer runs so the lookup
                                    // reads it. The two colour fields are passed by ref so the
                                    // lookup can overwrite them. The element is then marked as
                                    // coloured by layer whatever the lookup found.
                                    curElement.strLayerName = buffer;
                                    SearchLayer(curElement.strLayerName, ref curElement.iColorNumber, ref curElement.iRgbColorNumber);
                                    curElement.bColorByLayer = true;
                                    break;
                                }
                            case states.INBVERTEX:
                            case states.INEVERTEX:
                                {
                                    // Vertices keep only the layer name, and no colour lookup is
                                    // made for them.
                                    curVertex.strLayername = buffer;
                                    break;
                                }
                            case states.INBATTRIB:
                            case states.INEATTRIB:
                                {
                                    curAttrib.strLayerName = buffer;
                                    // Attributes go through the same layer lookup as elements,
                                    // using their own colour fields iColorNumber and iRgbColor.
                                    SearchLayer(curAttrib.strLayerName, ref curAttrib.iColorNumber, ref curAttrib.iRgbColor);
                                    curAttrib.bColorByLayer = true;
                                    break;
                                }
                        }
                        break;
                    }
                case 9:
                    {
                        // Group 9 starts a new header variable. The node for the previous variable
                        // is added to listHeaderNodes only at this point, so the latest variable
                        // stays in curHeaderNode until the next group 9 arrives.
                        if (status == states.INHEADER)
                        {
                            try
                            {
                                // The new node is created before curHeaderNode is checked. If that
                                // check throws, for example because curHeaderNode is null, the
                                // exception is swallowed, and the lines after the try still find
                                // tempHeaderNode ready to use.
                                tempHeaderNode = new HeaderNode();
                                if (curHeaderNode.strVarName != "")
                                {
                                    listHeaderNodes.Add(curHeaderNode);
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // The new node starts with its integer value at 0 and an empty
                            // strName. Later groups 1 to 8 in the header fill strName for this
                            // node.
                            tempHeaderNode.strVarName = buffer;
                            tempHeaderNode.Data.iIntValue = 0;
                            tempHeaderNode.Data.strName = "";
                            curHeaderNode = tempHeaderNode;
                        }
                        else if (status == states.INDLTYPE)
                        {
                            // In a linetype table entry, group 9 carries the entry's text string
                            // rather than a header variable name.
                            curtable.Entry.Ltype.strLineTextString = buffer;
                        }
                        else if (status == states.INSECTION)
                        {

                            // In a bare section with no sub-state, group 9 changes nothing and the
                            // result stays 0.
                            iResult = 0;
                        }
                        break;
                    }
            }
            return iResult;
        }

        /// <summary>
        /// Determina se a string pertence à lista de todos os tipos de entidades
        /// possíveis.
        /// </summary>
        /// <param name="buffer">String a colocar na lista.</param>
        /// <returns>Um número true caso seja possível inseri-la.</returns>
        public int IsToken(string buffer)
        {
            int iToken = 0;
            // Each test is a full-string equality through String.Compare, which is case-sensitive,
            // so the order of tests does not matter and only exact upper-case keywords match. The
            // first match runs its handler, and the handler's return value becomes the result.
            if (String.Compare("SECTION", buffer) == 0)
            {
                iToken = Section_Fun(buffer);
            }
            else if (String.Compare("ENDSEC", buffer) == 0)
            {
                iToken = Endsec_Fun(buffer);
            }
            else if (String.Compare("TABLE", buffer) == 0)
            {
                iToken = Table_Fun(buffer);
            }
            else if (String.Compare("ENDTAB", buffer) == 0)
            {
                iToken = Endtab_Fun(buffer);
            }
            else if (String.Compare("BLOCK", buffer) == 0)
            {
                iToken = Block_Fun(buffer);
            }
            else if (String.Compare("ENDBLK", buffer) == 0)
            {
                iToken = Endblk_Fun(buffer);
            }
            else if (String.Compare("VPORT", buffer) == 0)
            {
                iToken = VPort_Fun(buffer);
            }
            else if (String.Compare("LTYPE", buffer) == 0)
            {
                iToken = Ltype_Fun(buffer);
            }
            else if (String.Compare("LAYER", buffer) == 0)
            {
                iToken = Layer_Fun(buffer);
            }
            else if (String.Compare("STYLE", buffer) == 0)
            {
                iToken = Style_Fun(buffer);
            }
            else if (String.Compare("MLINESTYLE", buffer) == 0)
            {
                iToken = Mlinestyle_Fun(buffer);
            }
            else if (String.Compare("VIEW", buffer) == 0)
            {
                iToken = View_Fun(buffer);
            }
            else if (String.Compare("UCS", buffer) == 0)
            {
                iToken = Ucs_Fun(buffer);
            }
            else if (String.Compare("APPID", buffer) == 0)
            {
                iToken = Appid_Fun(buffer);
            }
            else if (String.Compare("DIMSTYLE", buffer) == 0)
            {
                iToken = Dimstyle_Fun(buffer);
            }
            else if (String.Compare("DWGMGR", buffer) == 0)
            {
                iToken = Dwgmgr_Fun(buffer);
            }
            else if (String.Compare("ATTDEF", buffer) == 0)
            {
                iToken = Attdef_Fun(buffer);
            }
            else if (String.Compare("ATTRIB", buffer) == 0)
            {
                iToken = Attrib_Fun(buffer);
            }
            else if (String.Compare("INSERT", buffer) == 0)
            {
                iToken = Insert_Fun(buffer);
            }
            else if (String.Compare("SEQEND", buffer) == 0)
            {
                iToken = Seqend_Fun(buffer);
            }
            else if (String.Compare("3DLINE", buffer) == 0)
            {
                iToken = Dline3_Fun(buffer);
            }
            else if (String.Compare("3DFACE", buffer) == 0)
            {
                iToken = Dface3_Fun(buffer);
            }
            else if (String.Compare("TEXT", buffer) == 0)
            {
                iToken = Text_Fun(buffer);
            }
            else if (String.Compare("MTEXT", buffer) == 0)
            {
                iToken = Mtext_Fun(buffer);
            }
            else if (String.Compare("LINE", buffer) == 0)
            {
                iToken = Line_Fun(buffer);
            }
            else if (String.Compare("MLINE", buffer) == 0)
            {
                iToken = Mline_Fun(buffer);
            }
            else if (String.Compare("CIRCLE", buffer) == 0)
            {
                iToken = Circle_Fun(buffer);
            }
            else if (String.Compare("ELLIPSE", buffer) == 0)
            {
                iToken = Ellipse_Fun(buffer);
            }
            else if (String.Compare("ARC", buffer) == 0)
            {
                iToken = Arc_Fun(buffer);
            }
            else if (String.Compare("POLYLINE", buffer) == 0)
            {
                iToken = Poly_Fun(buffer);
            }
            else if (String.Compare("POINT", buffer) == 0)
            {
                iToken = Point_Fun(buffer);
            }
            else if (String.Compare("TRACE", buffer) == 0)
            {
                iToken = Trace_Fun(buffer);
            }
            else if (String.Compare("SOLID", buffer) == 0)
            {
                iToken = Solid_Fun(buffer);
            }
            else if (String.Compare("SHAPE", buffer) == 0)
            {
                iToken = Shape_Fun(buffer);
            }
            else if (String.Compare("VERTEX", buffer) == 0)
            {
                iToken = Vertex_Fun(buffer);
            }
            else if (String.Compare("VIEWPORT", buffer) == 0)
            {
                iToken = ViewPort_Fun(buffer);
            }
            else if (String.Compare("EOF", buffer) == 0)
            {
                iToken = Eof_Fun(buffer);
            }
            else if (String.Compare("HEADER", buffer) == 0)
            {
                iToken = Header_Fun(buffer);
            }
            else if (String.Compare("TABLES", buffer) == 0)
            {
                iToken = Tables_Fun(buffer);
            }
            else if (String.Compare("VPORT", buffer) == 0)
            {
                iToken = VPort_Fun(buffer);
            }
            else if (String.Compare("ENTITIES", buffer) == 0)
            {
                iToken = Entities_Fun(buffer);
            }
            else if (String.Compare("BLOCKS", buffer) == 0)
            {
                iToken = Blocks_Fun(buffer);
            }
            else if (String.Compare("LWPOLYLINE", buffer) == 0)
            {
                iToken = Lwpoly_Fun(buffer);
            }
            else if (String.Compare("BLOCK_RECORD", buffer) == 0)
            {
                // BLOCK_RECORD and CLASS go to Temp_Fun like unknown names, but unlike them they
                // are not counted in nonSupportedElements.
                iToken = Temp_Fun(buffer);
            }
            else if (String.Compare("CLASS", buffer) == 0)
            {
                iToken = Temp_Fun(buffer);
            }
            else if (String.Compare("DIMENSION", buffer) == 0)
            {
                // DIMENSION has its own handler but is still counted below, so it appears in
                // nonSupportedElements next to names that have no handler.
                iToken = Dimension_Fun(buffer);
                // Store non-supported element types     
                if (this.nonSupportedElements.ContainsKey(buffer))
                {
                    // The count is replaced by removing the key and adding it back one higher. The
                    // break leaves the loop at once, because continuing to enumerate a dictionary
                    // after changing it makes its enumerator throw InvalidOperationException. For
                    // example, the third DIMENSION turns a stored 2 into 3.
                    foreach (DictionaryEntry entry in this.nonSupportedElements)
                    {
                        if (entry.Key.Equals(buffer))
                        {
                            int count = (int)entry.Value;
                            this.nonSupportedElements.Remove(buffer);
                            this.nonSupportedElements.Add(buffer, ++count);
                            break;
                        }
                    }
                }
                else
                {
                    // The first time a name is seen, its count is 1.
                    this.nonSupportedElements.Add(buffer, 1);
                }
            }
            else
            {
                // Store non-supported element types     
                if (this.nonSupportedElements.ContainsKey(buffer))
                {
                    // Unknown names are counted in the same way, with one key per exact string.
                    // For example, a file with two HATCH entities ends with HATCH mapped to 2.
                    foreach (DictionaryEntry entry in this.nonSupportedElements)
                    {
                        if (entry.Key.Equals(buffer))
                        {
                            int count = (int)entry.Value;
                            this.nonSupportedElements.Remove(buffer);
                            this.nonSupportedElements.Add(buffer, ++count);
                            break;
                        }
                    }
                }
                else
                {
                    this.nonSupportedElements.Add(buffer, 1);
                }
                // Counting happens before Temp_Fun, so the tally is kept whatever that call
                // returns.
                iToken = Temp_Fun(buffer);
            }
            return iToken;
        }

        /// <summary>
        /// Determina se a string pertence à lista de todos os tipos de entidades
        /// possíveis.
        /// </summary>
        /// <param name="buffer">String a colocar na lista.</param>
        /// <returns>Um número true caso seja possível inseri-la.</returns>
        public int IsToken2(string buffer)
        {
            // Only section and table names are recognised here. Anything else, including entity
            // names, returns -1 without calling any handler, and ReadString1 then treats the
            // string as an ordinary name to store.
            int iToken = 0;
            if (String.Compare("HEADER", buffer) == 0)
            {
                iToken = Header_Fun(buffer);
            }
            else if (String.Compare("TABLES", buffer) == 0)
            {
                iToken = Tables_Fun(buffer);
            }
            else if (String.Compare("VPORT", buffer) == 0)
            {
                iToken = VPort_Fun(buffer);
            }
            else if (String.Compare("LTYPE", buffer) == 0)
            {
                iToken = Ltype_Fun(buffer);
            }
            else if (String.Compare("LAYER", buffer) == 0)
            {
                iToken = Layer_Fun(buffer);
            }
            else if (String.Compare("STYLE", buffer) == 0)
            {
                iToken = Style_Fun(buffer);
            }
            else if (String.Compare("VIEW", buffer) == 0)
            {
                iToken = View_Fun(buffer);
            }
            else if (String.Compare("UCS", buffer) == 0)
            {
                iToken = Ucs_Fun(buffer);
            }
            else if (String.Compare("APPID", buffer) == 0)
            {
                iToken = Appid_Fun(buffer);
            }
            else if (String.Compare("DIMSTYLE", buffer) == 0)
            {
                iToken = Dimstyle_Fun(buffer);
            }
            else if (String.Compare("DWGMGR", buffer) == 0)
            {
                iToken = Dwgmgr_Fun(buffer);
            }
            else if (String.Compare("ENTITIES", buffer) == 0)
            {
                iToken = Entities_Fun(buffer);
            }
            else if (String.Compare("BLOCKS", buffer) == 0)
            {
                iToken = Blocks_Fun(buffer);
            }
            else
            {
                iToken = -1;
            }
            return iToken;
        }

        #region  Métodos para o estado OFFSECTION

        /// <summary>
        /// Obtém informação da secção de entidades ou blocos.
        /// </summary>
        /// <param name="buffer">String a processar.</param>
        /// <returns>True caso não ocorra nenhum erro no processamento.</returns>
        public int Section_Fun(string buffer)
        {
            // SECTION is accepted after ENDSEC has set OFFSECTION, or while already INSECTION. In
            // any other state, status is left as it is and -1 is returned; for example, SECTION
            // arriving while INHEADER gives -1.
            int iToken = 0;
            if ((status == states.OFFSECTION) || (status == states.INSECTION))
            {
                status = states.INSECTION;
            }
            else
            {
                iToken = -1;
            }
            return iToken;
        }
        #endregion
        #region  Métodos para o estado INSECTION

        /// <summary>
        /// Introduz um nó vazio na árvore DXF ao encontrar o fim de uma secção.
        /// </summary>
        /// <param name="buffer">String que foi lida antes da actual.</param>
        /// <returns>Um número maior que 0 caso não ocorra nenhum erro.</returns>
        public int Endsec_Fun(string buffer)
        {
            // ENDSEC is never refused. Whichever branch runs, status becomes OFFSECTION and 0 is
            // returned, which lets the next SECTION be accepted.
            int iToken = 0;
            if ((status == states.INHEADER) || (status == states.INTABLES) ||
                (status == states.INENDBLK) || (status == states.INBLOCKS) || IsINEALL())
            {
                IsINEALL();
                status = states.OFFSECTION;
            }
            else
            {
                status = states.OFFSECTION;
            }
            return iToken;
        }
        #endregion

        #region  Métodos para separar os diferentes tokens para o estado entities
        /// <summary>
        /// Guarda o nome da secção actual.
        /// </summary>
        /// <param name="buffer">Nome da secção actual.</param>
        /// <returns>True caso não ocorra nenhum erro.</returns>
        public int Header_Fun(string buffer)
        {
            // HEADER counts only directly after SECTION, that is, in INSECTION. isHeaderStarted
            // records that a header section was entered and is not reset by this method.
            int iToken = 0;
            if (status == states.INSECTION)
            {
                status = states.INHEADER;
                isHeaderStarted = true;
            }
            else
            {
                iToken = -1;
            }
            return iToken;
        }

        /// <summary>
        /// Guarda o nome da secção actual.
        /// </summary>
        /// <param name="buffer">Nome da secção actual.</param>
        /// <returns>True caso não ocorra nenhum erro.</returns>
        public int Entities_Fun(string buffer)
        {
            // ENTITIES is accepted only in INSECTION, where it gives INENTITIES. In any other
            // state it returns -1 and leaves status unchanged.
            int iToken = 0;
            if (status == states.INSECTION)
            {
                status = states.INENTITIES;
            }
            else
            {
                iToken = -1;
            }
            // curElement and curBlock are cleared whether or not the state was accepted, so
            // nothing built earlier stays current once the ENTITIES name is read.
            curElement = null;
            curBlock = null;
            return iToken;
        }


        #region Methods for parsing elements
        /// <summary>
        /// Obtém informação da entidade line. 
        /// </summary>
        /// <param name="buffer">String a processar.</param>
        /// <returns>True caso não ocorra nenhum erro no processamento.</returns>
        public int Line_Fun(string buffer)
        {
            // IsINBALL is tested before IsINEALL, so when it reports true the line goes into the
            // block. Status is switched before the append, so the append and every later
            // ReadString1 call for this line see INBLINE or INELINE, which the group 5, 6 and 8
            // branches list. If neither test holds, -1 is returned and status is not touched.
            int iToken = 0;
            if (IsINBALL())
            {
                status = states.INBLINE;
                iToken = Append_Elem_In_Block();
            }
            else if (IsINEALL())
            {
                status = states.INELINE;
                iToken = Append_Elem_In_Entities();
            }
            else
            {
                iToken = -1;
            }
            // Defaults are written only when the state was accepted and the append did not return
            // -1. They are linetype BYLAYER, colour COLORLAYER marked by layer, an empty layer
            // name and handle, and zero for dErhebung, dObjectHeight, iModorpap and all three
            // Hochzugrichtung components.
            if (iToken != -1)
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
            return iToken;
        }// fim method line_fun

        /// <summary>
        /// Obtém informação da entidade circle. 
        /// </summary>
        /// <param name="buffer">String a processar.</param>
        /// <returns>True caso não ocorra nenhum erro no processamento.</returns>
        public int Circle_Fun(string buffer)
        {
            // Works the same way as Line_Fun with INBCIRCLE and INECIRCLE. The keyword passed in
            // buffer, CIRCLE, becomes strElemName.
            int iToken = 0;
            if (IsINBALL())
            {
                status = states.INBCIRCLE;
                iToken = Append_Elem_In_Block();
            }
            else if (IsINEALL())
            {
                status = states.INECIRCLE;
                iToken = Append_Elem_In_Entities();

            }
            else
            {
                iToken = -1;
            }
            // The same defaults as for a line are applied, and again only when the append did not
            // return -1.
            if (iToken != -1)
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
            return iToken;
        }

        /// <summary>
        /// Obtém informação da entidade ellipse. 
        /// </summary>
        /// <param name="buffer">String a processar.</param>
        /// <returns>True caso não ocorra nenhum erro no processamento.</returns>
        public int Ellipse_Fun(string buffer)
        {
            // Follows the Line_Fun pattern, choosing between INBELLIPSE inside a block and
            // INEELLIPSE in the entities context, and returns -1 when neither applies.
            int iToken = 0;
            if (IsINBALL())
            {
                status = states.INBELLIPSE;
                iToken = Append_Elem_In_Block();
            }
            else if (IsINEALL())
            {
                status = states.INEELLIPSE;
                iToken = Append_Elem_In_Entities();

            }
            else
            {
                iToken = -1;
            }
            // Defaults are written only on success, and strElemName receives the keyword ELLIPSE.
            if (iToken != -1)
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
            return iToken;
        }// fim method ellipse_fun

        /// <summary>
        /// Obtém informação da entidade arc.
        /// </summary>
        /// <param name="buffer">String a processar.</param>
        /// <returns>True caso não ocorra nenhum erro no processamento.</returns>
        public int Arc_Fun(string buffer)
        {
            // Follows the same pattern with INBARC and INEARC. The state is set first so that the
            // append and later group codes for the arc are routed by it.
            int iToken = 0;
            if (IsINBALL())
            {
                status = states.INBARC;
                iToken = Append_Elem_In_Block();
            }
            else if (IsINEALL())
            {
                status = states.INEARC;
                iToken = Append_Elem_In_Entities();
            }
            else
            {
                iToken = -1;
            }
            // Defaults are applied only when the arc was appended without -1, and strElemName
            // becomes ARC.
            if (iToken != -1)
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
            return iToken;
        }// fim method arc_fun

        #endregion
        #endregion

        #endregion

    }
}

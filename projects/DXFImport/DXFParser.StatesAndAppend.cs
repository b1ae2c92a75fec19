/*
 * Routes parsed DXF group values into whichever object the parser's current state points at. Each
 * Read* method parses one buffer, then uses the group code and the shared status field to decide
 * where the value goes, mostly fields of curtable.Entry.Dimstyle. The strict readers return -1
 * when the buffer doesn't parse, and every reader otherwise returns 0. The Append* methods create
 * a child object, make it current through the cur* fields and add it to its parent's list, so
 * later Read* calls fill that object in. SetDimensionVariables copies header variables collected
 * earlier in listHeaderNodes into the current table entry's dimension style.
 */
using System;
using System.Globalization;
using System.Drawing;
using static DXFImport.Utilities;

namespace DXFImport
{
	public partial class DXFParser
	{		
		#region Constant

		// Status enum
		public enum states
		{
			/// <summary>
			/// The shared status field holds one of these values. The Read* and Append* methods
			/// switch on it to pick the target object, and Blocks_Fun moves it from INSECTION to
			/// INBLOCKS.
			/// </summary>
			INSECTION,
			INHEADER,
            INTABLES,
            INTABLE,
			INBLOCKS,
			INBLOCK,
			INENTITIES,
			INVPORT,			
			INLAYER,
            INSTYLE,
            INVIEW,
            INLTYPE,
            INUCS,
            INDWGMGR,

            /// <summary>
            /// The dimension-style readers act only on INDDIMSTYLE, never on INDIMSTYLE. ReadLong1
            /// treats INLAYER and INDLAYER alike.
            /// </summary>
            INDVPORT,
			INDLAYER,
            INDSTYLE,
            INDVIEW,
            INDLTYPE,
            INDUCS,
            INDDWGMGR,
            
            /// <summary>
            /// Element states come in INB and INE pairs per element kind. ReadLong1 routes group
            /// 420 the same way for both members of each pair.
            /// </summary>
            INBATTDEF,
			INBTEXT,
			INBMTEXT,
            INBPOINT,
            INBLINE,
            INBMLINE,
            INBCIRCLE,
            INBELLIPSE,
            INBARC,
            INBTRACE,
            INBSOLID,
            INBSHAPE,
            INBINSERT,
			INBATTRIB,
            INBPOLYLINE,
            INBVERTEX,
            INBSEQEND,  
            INB3DLINE,
            INB3DFACE,
            INBDIMENSION,
            
            INEATTDEF,
            INETEXT,
            INEMTEXT,
            INEPOINT,
            INELINE,
            INEMLINE,
            INECIRCLE,
            INEELLIPSE,
            INEARC,
            INETRACE,
            INESOLID,
            INESHAPE,
            INEINSERT,
            INEATTRIB,
            INEPOLYLINE,
            INEVERTEX,
            INESEQEND,
            INE3DLINE,
            INE3DFACE,
            INEDIMENSION,

            OFFSECTION,
            INENDBLK,
            INAPPID,
            INDIMSTYLE,
            INDAPPID,
            INDDIMSTYLE,
            /// <summary>
            /// ReadLong1 gives both viewport states a colour from group 420, while ReadInt2 and
            /// ReadString2 consume their extended-data groups without storing anything.
            /// </summary>
            INEVIEWPORT,
            INBVIEWPORT,
            INBLWPOLYLINE,
            INELWPOLYLINE,
            INMLINESTYLE,
            INBINVALID,
            INEINVALID
		};

		public enum elemetTypes
		{
			BLOCK,
			LINE,
			POLYLINE,
			CIRCLE,
			ARC,
			SOLID,
			TRACE,
			D3FACE,
			D3LINE,
            PONT,
            MLINE,
            TEXT,
            MTEXT,
            ELLIPSE
		}

        #endregion

        #region Interface Implementation
		// read group: int
		public int ReadInt2(int group, string buffer)
		{
			// Returns -1 before touching any field when the buffer isn't a whole number in Int32
			// range; a null or empty buffer also lands in the catch. Otherwise it returns 0
			// whatever the group, and surrounding whitespace is accepted, so " 42 " reads as 42.
			int outi, tempi = 0;

			try
			{ tempi = Int32.Parse(buffer); }
			catch (Exception e)
			{ return -1; }
			switch (group)
			{
				// Group 1070 is stored only for a dimension-style table entry, into iBemalt. Group
				// 170 in ReadInt3 sets the same field, so whichever of the two is read last wins.
				case 1070:
					switch (status)
					{
						case states.INEVIEWPORT:
							break;
						case states.INBVIEWPORT:
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.iBemalt = tempi;
							break;
					}
					break;
				case 1071:
					// Shares iBemaltd with group 171 in ReadInt3, with the same last-write-wins
					// effect.
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemaltd = tempi;
					break;
				case 1072:
					// Groups 1072 to 1075 are checked against INDDIMSTYLE, but nothing is stored
					// for them.
					if (status == states.INDDIMSTYLE)
					{
					}
					break;
				case 1073:
					if (status == states.INDDIMSTYLE)
					{
					}
					break;
				case 1074:
					if (status == states.INDDIMSTYLE)
					{
					}
					break;
				case 1075:
					if (status == states.INDDIMSTYLE)
					{
					}
					break;

				// The remaining 106x and 107x groups, and any group not listed at all, pass
				// through with no effect, and the method still returns 0.
				case 1060:
					break;
				case 1061:
					break;
				case 1062:
					break;
				case 1063:
					break;
				case 1064:
					break;
				case 1065:
					break;
				case 1066:
					break;
				case 1067:
					break;
				case 1068:
					break;
				case 1069:
					break;
				case 1076:
					break;
				case 1077:
					break;
				case 1078:
					break;
				case 1079:
					break;
			}

			outi = 0;
			return outi;
		}
		// read long
		public int ReadLong1(int group, string buffer)
		{
			int outi, tempi = 0;
            Color tempColor;
			// parse the input integer value
			try
			{ tempi = Int32.Parse(buffer); }
			catch (Exception e)
			{ }

			switch (group)
			{
				case 420:
                    // int.Parse(tempi.ToString()) gives back tempi unchanged. Color.FromArgb(int)
                    // then splits it into bytes: the top byte becomes alpha and the low three
                    // become red, green and blue.
                    tempColor = Color.FromArgb(int.Parse(tempi.ToString()));
					// The current state decides which object receives the colour: the current
					// element, the layer entry, the attribute, the vertex, or the mline style and
					// its element.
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
						case states.INBPOLYLINE:
						case states.INB3DLINE:
						case states.INB3DFACE:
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
						case states.INEPOLYLINE:
						case states.INE3DLINE:
                        case states.INE3DFACE:
                        case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                        case states.INBLWPOLYLINE:
                        case states.INELWPOLYLINE:
                            // Building a new colour from (B, G, R) swaps the red and blue bytes
                            // and sets alpha to 255. For buffer 255 (0x0000FF), tempColor is R=0,
                            // G=0, B=255, the rebuilt colour is R=255, G=0, B=0, and ToArgb stores
                            // 0xFFFF0000, which is -65536.
                            curElement.iRgbColorNumber = Color.FromArgb(tempColor.B, tempColor.G, tempColor.R).ToArgb();
							break;
						// Both layer states write into curtable, so AppendTabEntry must already
						// have made the layer entry current.
						case states.INLAYER:
                        case states.INDLAYER:
                            curtable.Entry.Layer.iRgbColorNumber = Color.FromArgb(tempColor.B, tempColor.G, tempColor.R).ToArgb();
							break;
						// curAttrib is set by Append_Elem_In_Insert, so that call must come before
						// any colour group in an attribute state.
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.iRgbColor = Color.FromArgb(tempColor.B, tempColor.G, tempColor.R).ToArgb();
							break;
						// curVertex is replaced by a fresh Vertex in Append_Elem_In_Entities and
						// Append_Elem_In_Block. The vertex coloured here is whichever one is
						// current at this moment.
						case states.INBVERTEX:
						case states.INEVERTEX:
                            curVertex.iRgbColor = Color.FromArgb(tempColor.B, tempColor.G, tempColor.R).ToArgb();
							break;

                        case states.INMLINESTYLE:
                            // bMlineStyleElementOffset picks the target. While it is false the
                            // colour becomes the style's fill colour; while it is true it goes to
                            // the element most recently added by
                            // Append_Mlinestyleelement_In_Mlinestyle.
                            if (!bMlineStyleElementOffset)
                            {
                                curtable.Entry.Mlinestyle.iFillRgbColor = Color.FromArgb(tempColor.B, tempColor.G, tempColor.R).ToArgb();
                            }
                            else
                            {
                                curMlineStyleElement.iEleRgbColor = Color.FromArgb(tempColor.B, tempColor.G, tempColor.R).ToArgb();
                            }
                            break;
					}
					break;
				// Groups 421 to 429 are accepted with no effect.
				case 421:
					break;
				case 422:
					break;
				case 423:
					break;
				case 424:
					break;
				case 425:
					break;
				case 426:
					break;
				case 427:
					break;
				case 428:
					break;
				case 429:
					break;
			}

			outi = 0;
			return outi;
		}
		// read string
		public int ReadString2(int group, string buffer)
		{
			// Never inspects the buffer and always returns 0. Extended-data string groups 1000 to
			// 1009 are consumed with no effect in every state.
			int outi = 0;
			switch (group)
			{
				case 1000:
				case 1001:
				case 1002:
				case 1003:
					switch (status)
					{
						case states.INEVIEWPORT:
							break;
						case states.INBVIEWPORT:
							break;
					}
					break;
				case 1004:
					break;
				case 1005:
					break;
				case 1006:
					break;
				case 1007:
					break;
				case 1008:
					break;
				case 1009:
					break;
			}

			return outi;
		}

		public int Blocks_Fun(string buffer)
		{
			int rc = 0;
			// Valid only directly after entering a section. From INSECTION it switches status to
			// INBLOCKS and returns 0; from any other state it returns -1 and leaves status
			// unchanged. The buffer is not read.
			if (status == states.INSECTION)
				status = states.INBLOCKS;
			else
				rc = -1;
			return rc;
		}

		public int Append_Elem_In_Entities()
		{
			int rc = 0;
			// Create a new DXFElement and make it the current one
			tempelement = new DXFElement();
			// A fresh Vertex is made together with the element, so vertex groups for the new
			// element never write into a vertex already stored under the previous one.
			curVertex = new Vertex();
			curElement = tempelement;

			// Add the element to the list, if we have a list
			if (curElement != null)
				listElementNodes.Add(curElement);
			return rc;
		}

		public int AppendTabEntry()
		{
			int rc = 0;
            temptable = new TableEntrySet();

            // Each new entry gets its own 256-slot array of line-type stroke values, all starting
            // at 0.0. Code that fills it must keep indices from 0 to 255.
            temptable.Entry.Ltype.dStrokelem = new double[256];

			// The new entry becomes curtable, which every dimension-style, layer and mline-style
			// write in this file targets. Call this before reading the groups of a new table
			// entry.
			curtable = temptable;

			tablescur.TableEntrySetList.Add(curtable);//ADD

            return rc;
		}

		public int Append_Elem_In_Pline()
		{
			int rc = 0;
			// Add the current vertex to the vertex list for the block
			curElement.Data.Polyline.VertexList.Add(curVertex);

			return rc;
		}

        public int Append_Mlinevertex_In_Mlineentity()
        {
            int rc = 0;
            // Creates a vertex, makes it current and appends it to the current element's mline
            // vertex list. Append_Melement_In_Mvertexentity adds elements under curMlineVertex, so
            // this call must come first.
            tempMlineVertex = new MultiLineVertex();
            curMlineVertex = tempMlineVertex;
            curElement.Data.MLine.MultiLineVertexList.Add(curMlineVertex);
            return rc;
        }

        public int Append_Mtextval_In_Mtextentity()
        {
            int rc = 0;
            // Starts a new text value on the current MText element. The value made current here
            // stays current until the next call.
            tempMTextValue = new MTextValue();
            curMTextValue = tempMTextValue;
            curElement.Data.MText.MTextValues.Add(curMTextValue);
            return rc;
        }

        public int Append_Elem_In_Insert()
        {
            int rc = 0;
            // Appends an Attrib, not an element, to the current insert's attribute list and makes
            // it curAttrib. ReadLong1 colours it in the attribute states.
            tempAttrib = new Attrib();
            curAttrib = tempAttrib;
            curElement.Data.Insert.Attriblist.Add(curAttrib);
            return rc;
        }

        public int Append_Melement_In_Mvertexentity()
        {
            int rc = 0;
            // Attaches the new element to curMlineVertex rather than to curElement, so it belongs
            // to whichever mline vertex was appended last.
            tempMlineElement = new MultiLineElement();
            curMlineElement = tempMlineElement;
            curMlineVertex.MultiLineElementList.Add(curMlineElement);
            return rc;
        }

        /// <summary>
        /// Has no access modifier, so it is private and callable only inside DXFParser.
        /// </summary>
        int Append_Mlinestyleelement_In_Mlinestyle()
        {
            int rc = 0;
            // Adds the element to the current table entry's mline style, then makes it current.
            // ReadLong1 colours it while bMlineStyleElementOffset is true.
            tempMlineStyleElement = new MlineStyleElement();
            curtable.Entry.Mlinestyle.MlineStyleElementList.Add(tempMlineStyleElement);
            curMlineStyleElement = tempMlineStyleElement;
            return rc;
        }

        public int Append_Elem_In_Block()
        {
            int rc = 0;
            // Create a new DXFElement and make it the current one
            tempelement = new DXFElement();
            curVertex = new Vertex();
            curElement = tempelement;
            // Add the element to the list, if we have a list
            if (curElement != null)
                curBlock.ElementNodeList.Add(curElement);
            return rc;
        }

        public bool IsValidDrawingBlock(string strBlockName)
        {
            // Rejects any name containing one of these twelve characters; for example, "A/B" gives
            // IndexOfAny 1 and returns false. An empty name contains none of them and is accepted.
            char[] invalidName = { '<', '>', '/', '\\', '"', ':', '?', '*', '|', ',', '=', '\'' };

            if (strBlockName.IndexOfAny(invalidName) != -1)
                return false;

            return true;
        }

		// read float: array, struct
		public int ReadFloat4(int group, string buffer)
		{
			double outd, tempd = 0.0;
			int outi = 0;

			try
			{ tempd = Double.Parse(buffer, CultureInfo.InvariantCulture.NumberFormat); }
			catch (Exception e)
			{ return -1; }


			switch (group)
			{
				// Groups 140 to 148 each map onto one real-valued dimension-style field and are
				// stored only in INDDIMSTYLE. In any other state the parsed value is dropped.
				case 140:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.dBemtextheight = tempd;
					break;
				case 141:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.dBemcen = tempd;
					break;
				case 142:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.dBemtsz = tempd;
					break;
				case 143:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.dBemaltf = tempd;
					break;
				case 144:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.dBemlfac = tempd;
					break;
				case 145:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.dBemtvp = tempd;
					break;
				case 146:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.dBemtfac = tempd;
					break;
				case 147:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.dBemgap = tempd;
					break;
				case 148:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.dBemaltrnd = tempd;
					break;
			}

			outd = 0.0;
			return outi;
		}
		// read integer
		public int ReadInt3(int group, string buffer)
		{
			// Follows the same pattern for groups 170 to 179: -1 on a bad buffer, otherwise 0,
			// with the value stored only for a dimension-style entry.
			int outi, tempi = 0;
			// parse the input integer value
			try
			{ tempi = Int32.Parse(buffer); }
			catch (Exception e)
			{ return -1; }

			switch (group)
			{
				// Groups 170 and 171 write the same fields as groups 1070 and 1071 in ReadInt2.
				case 170:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemalt = tempi;
					break;
				case 171:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemaltd = tempi;
					break;
				case 172:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemtofl = tempi;
					break;
				case 173:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemsah = tempi;
					break;
				case 174:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemtix = tempi;
					break;
				case 175:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemsoxd = tempi;
					break;
				case 176:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemclrd = tempi;
					break;
				case 177:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemclre = tempi;
					break;
				case 178:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemclrt = tempi;
					break;
				case 179:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemadec = tempi;
					break;
			}
			outi = 0;
			return outi;
		}
		// read long: array, struct
		public int ReadInt4(int group, string buffer)
		{
			// Handles groups 270 to 289 the same way. Int32.Parse here uses the current culture,
			// unlike the invariant culture passed in ReadFloat4.
			int outi, tempi = 0;
			// parse the input integer value
			try
			{ tempi = Int32.Parse(buffer); }
			catch (Exception e)
			{ return -1; }

			switch (group)
			{
				case 270:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemunit = tempi;
					break;
				case 271:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemdec = tempi;
					break;
				case 272:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemtdec = tempi;
					break;
				case 273:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemaltu = tempi;
					break;
				case 274:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemalttd = tempi;
					break;
				case 275:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemaunit = tempi;
					break;
				case 276:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemfrac = tempi;
					break;
				case 277:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemlunit = tempi;
					break;
				case 278:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemdsep = tempi;
					break;
				case 279:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemmove = tempi;
					break;
				// Groups 280 to 289 keep the same one-field mapping. A group outside 270 to 289 is
				// parsed, ignored, and still returns 0.
				case 280:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemjust = tempi;
					break;
				case 281:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemsd1 = tempi;
					break;
				case 282:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemsd2 = tempi;
					break;
				case 283:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemtolj = tempi;
					break;
				case 284:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemtzin = tempi;
					break;
				case 285:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemaltz = tempi;
					break;
				case 286:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemalttz = tempi;
					break;
				case 287:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemfit = tempi;
					break;
				case 288:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBemupt = tempi;
					break;
				case 289:
					if (status == states.INDDIMSTYLE)
                        curtable.Entry.Dimstyle.iBematfit = tempi;
					break;
			}
			outi = 0;
			return outi;
		}

		// set dim var value
		public int SetDimensionVariables()
		{
			// Walks every header node in list order and copies each recognised $DIM variable into
			// curtable's dimension style, so curtable must point at the entry to fill. Unknown
			// names and $DIMSHO are skipped, and an empty list leaves every field as it was.
			int rc = 0;
			for (int i = 0; i < listHeaderNodes.Count; i++)
			{
				// tempHeaderNode is a field, so after the loop it still refers to the last node in
				// the list.
				tempHeaderNode = listHeaderNodes[i];
				switch (tempHeaderNode.strVarName)
				{
                    #region comment
					// Integer variables read Data.iIntValue, real ones Data.dRealValue and name
					// variables Data.strName. The member read must match how that variable's value
					// was stored when the header was parsed.
					case "$DIMADEC":
                        curtable.Entry.Dimstyle.iBemadec = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMALT":
                        curtable.Entry.Dimstyle.iBemalt = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMALTD":
                        curtable.Entry.Dimstyle.iBemaltd = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMALTF":
                        curtable.Entry.Dimstyle.dBemaltf = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMALTRND":
                        curtable.Entry.Dimstyle.dBemaltrnd = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMALTTD":
                        curtable.Entry.Dimstyle.iBemalttd = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMALTTZ":
                        curtable.Entry.Dimstyle.iBemalttz = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMALTU":
                        curtable.Entry.Dimstyle.iBemaltu = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMALTZ":
                        curtable.Entry.Dimstyle.iBemaltz = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMAPOST":
                        curtable.Entry.Dimstyle.strBemanach = tempHeaderNode.Data.strName;
						break;
					case "$DIMASZ":
                        curtable.Entry.Dimstyle.dBemplg = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMATFIT":
                        curtable.Entry.Dimstyle.iBematfit = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMAUNIT":
                        curtable.Entry.Dimstyle.iBemaunit = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMAZIN":
                        curtable.Entry.Dimstyle.iBemazin = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMBLK":
                        curtable.Entry.Dimstyle.strBemblk = tempHeaderNode.Data.strName;
						break;
					case "$DIMBLK1":
                        curtable.Entry.Dimstyle.strBemblk1 = tempHeaderNode.Data.strName;
						break;
					case "$DIMBLK2":
                        curtable.Entry.Dimstyle.strBemblk2 = tempHeaderNode.Data.strName;
						break;
					case "$DIMCEN":
                        curtable.Entry.Dimstyle.dBemcen = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMCLRD":
                        curtable.Entry.Dimstyle.iBemclrd = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMCLRE":
                        curtable.Entry.Dimstyle.iBemclre = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMCLRT":
                        curtable.Entry.Dimstyle.iBemclrt = tempHeaderNode.Data.iIntValue;
						break;
                    case "$DIMDEC":
                        curtable.Entry.Dimstyle.iBemdec = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMDLE":
                        curtable.Entry.Dimstyle.dBemvml = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMDLI":
                        curtable.Entry.Dimstyle.dBemiml = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMDSEP":
                        curtable.Entry.Dimstyle.iBemdsep = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMEXE":
                        curtable.Entry.Dimstyle.dBemveh = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMEXO":
                        curtable.Entry.Dimstyle.dBemabh = tempHeaderNode.Data.dRealValue;
						break;
					// $DIMFAC and $DIMSCALE both set dBemfktr, so whichever comes later in
					// listHeaderNodes wins. $DIMTAD and $DIMZIN share iBemnz in the same way.
					case "$DIMFAC":
                        curtable.Entry.Dimstyle.dBemfktr = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMGAP":
                        curtable.Entry.Dimstyle.dBemgap = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMJUST":
                        curtable.Entry.Dimstyle.iBemjust = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMLFAC":
                        curtable.Entry.Dimstyle.dBemlfac = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMLIM":
                        curtable.Entry.Dimstyle.iBemgre = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMLUNIT":
                        curtable.Entry.Dimstyle.iBemlunit = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMPOST":
                        curtable.Entry.Dimstyle.strBemnach = tempHeaderNode.Data.strName;
						break;
					case "$DIMRND":
                        curtable.Entry.Dimstyle.dBemrnd = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMSAH":
                        curtable.Entry.Dimstyle.iBemsah = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMSCALE":
                        curtable.Entry.Dimstyle.dBemfktr = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMSD1":
                        curtable.Entry.Dimstyle.iBemsd1 = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMSD2":
                        curtable.Entry.Dimstyle.iBemsd2 = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMSE1":
                        curtable.Entry.Dimstyle.iBemh1u = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMSE2":
                        curtable.Entry.Dimstyle.iBemh2u = tempHeaderNode.Data.iIntValue;
						break;
                    case "$DIMSHO":
                        break;
					case "$DIMSOXD":
                        curtable.Entry.Dimstyle.iBemsoxd = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMSTYLE":
                        curtable.Entry.Dimstyle.strBemstylename = tempHeaderNode.Data.strName;
						break;
					case "$DIMTAD":
                        curtable.Entry.Dimstyle.iBemnz = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMTDEC":
                        curtable.Entry.Dimstyle.iBemtdec = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMTFAC":
                        curtable.Entry.Dimstyle.dBemtfac = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMTIH":
                        curtable.Entry.Dimstyle.iBemtih = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMTIX":
                        curtable.Entry.Dimstyle.iBemtix = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMTM":
                        curtable.Entry.Dimstyle.dBemtm = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMTMOVE":
                        curtable.Entry.Dimstyle.iBemmove = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMTOFL":
                        curtable.Entry.Dimstyle.iBemtofl = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMTOH":
                        curtable.Entry.Dimstyle.iBemtah = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMTOL":
                        curtable.Entry.Dimstyle.iBemtol = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMTOLJ":
                        curtable.Entry.Dimstyle.iBemtolj = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMTP":
                        curtable.Entry.Dimstyle.dBemtp = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMTSZ":
                        curtable.Entry.Dimstyle.dBemtsz = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMTVP":
                        curtable.Entry.Dimstyle.dBemtvp = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMTXT":
                        curtable.Entry.Dimstyle.dBemtextheight = tempHeaderNode.Data.dRealValue;
						break;
					case "$DIMTZIN":
                        curtable.Entry.Dimstyle.iBemtzin = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMUPT":
                        curtable.Entry.Dimstyle.iBemupt = tempHeaderNode.Data.iIntValue;
						break;
					case "$DIMZIN":
                        curtable.Entry.Dimstyle.iBemnz = tempHeaderNode.Data.iIntValue;
						break;
                        #endregion
				}
			}
			return rc;
		}
		#endregion
	}
}

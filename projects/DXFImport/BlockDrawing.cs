/*
 * Turns parsed DXF entities into calls on the inherited drawing primitives and tracks how far the
 * contents of each block extend. DrawObject picks a Make method from curElement's entity name.
 * Each Make method reads curElement's geometry and runs one copy of its points through matDrawing,
 * then draws it shifted by iOffSetX and iOffSetY. A second copy goes through matBlock and, while
 * lInBlock is above zero, widens the MatrixStructure's bounds through GetBlockDimensions.
 * MakeSymbol handles INSERT: it finds the block in listBlockNodes, composes the insert's
 * translation, scale and rotation onto the shared matrices, calls DrawObject for each element of
 * the block, then undoes those transforms and stores the bounds in the block's header element.
 * curElement, curBlock, listAttribs, tablescur and curtable are shared cursors that these calls
 * overwrite and partly restore, so listTableNodes, listBlockNodes and curElement must be assigned
 * before DrawObject runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using static DXFImport.Utilities;
using System.Collections.Generic;

namespace DXFImport
{
	/// <summary>
	/// Draws through the primitives inherited from ImageDrawing (DrawLine, DrawArc, DrawString and
	/// others) and uses its fields fMaxX, iOffSetX, iOffSetY and the preview sizes.
	/// </summary>
	public class BlockDrawing : ImageDrawing
	{
		/// <summary>
		/// Colour number meaning "by layer". GetElementColor sends both this value and COLORBLOCK
		/// to the layer-table lookup in GetColor.
		/// </summary>
		public const int COLORLAYER = 256;
		/// <summary>
		/// Colour number meaning "by block". GetColor answers it from the header element of
		/// curBlock, but only when it is called with this value directly.
		/// </summary>
		public const int COLORBLOCK = 0;

		public ArrayList curListElementNodes;
		/// <summary>
		/// Tables searched by name: "STYLE" for text styles, "LAYER" for layer colours and
		/// "MLINESTYLE" for multiline fills. Nothing in this class assigns it, so the owner must
		/// fill it before any drawing.
		/// </summary>
		public IList<TableNode> listTableNodes;
		/// <summary>
		/// Block definitions searched by MakeSymbol. Element 0 of each block is its header: the
		/// header's strBlockName and iBlockflags are read, and its dMinX..dMaxY receive the bounds
		/// measured while the block is expanded.
		/// </summary>
		public IList<BlockNode> listBlockNodes;
		/// <summary>
		/// Scratch cursors for table lookups. After GetStyleAttribute, GetColor or MlineStyleFill
		/// return, they still point at the last table and entry those methods visited.
		/// </summary>
		public TableEntrySet curtable;
		public TableNode tablescur;
		/// <summary>
		/// The element being drawn and the input of every Make method. MakeSymbol points it at each
		/// element of an inserted block in turn and sets it back to the INSERT element before
		/// returning.
		/// </summary>
		public DXFElement curElement;
		/// <summary>
		/// The block being expanded. Nested inserts overwrite it, so MakeSymbol resets it after
		/// each nested DrawObject. GetColor reads its header for by-block colours.
		/// </summary>
		public BlockNode curBlock;
		/// <summary>
		/// The attribute value matched by tag in MakeAttdef. It keeps its value between calls.
		/// </summary>
		public Attrib curAttrib;
		public MultiLineVertex curMlineVertex;
		public MultiLineElement curMlineElement;
		public MlineStyleElement curMlineStyleElement;
		public ArrayList listVertices;
		/// <summary>
		/// Attribute values of the INSERT currently being expanded, which MakeAttdef matches by
		/// tag. MakeSymbol replaces it on entry and restores the outer list on every path that
		/// passes its early checks.
		/// </summary>
		public ArrayList listAttribs;
		/// <summary>
		/// Cursor over polyline vertices in MakePline. For closed polylines it also holds the first
		/// vertex that is appended again to close the ring.
		/// </summary>
		public Vertex curVertex;
		/// <summary>
		/// When true, MakeAttdef also records each drawn attribute in attribList.
		/// </summary>
		public bool bImagePreviewSection;
		public bool bAttribpresent;
		/// <summary>
		/// Work value that MakeAttdef fills for each attribute. Adding a struct to an ArrayList
		/// boxes a copy, so refilling this field later does not change entries already in
		/// attribList.
		/// </summary>
		public AttribValue attrvalue;
		public ArrayList attribList = new ArrayList();
		/// <summary>
		/// Names of blocks whose contents are being drawn right now, innermost last. MakeSymbol
		/// pushes a name before drawing the block's elements and pops it in a finally block, so a
		/// block that inserts itself, directly or through other blocks, is refused.
		/// </summary>
		private readonly List<string> activeBlockNames = new List<string>();

		// Standard 256 entry colour palette (index, red, green, blue)
		public ColorTable_str[] c_table = new ColorTable_str[]
		{
			new ColorTable_str(0, 0, 0, 0, 0), new ColorTable_str(255, 0, 0, 1, 0), new ColorTable_str(255, 255, 0, 2, 0), new ColorTable_str(0, 255, 0, 3, 0), new ColorTable_str(0, 255, 255, 4, 0),
			new ColorTable_str(0, 0, 255, 5, 0), new ColorTable_str(255, 0, 255, 6, 0), new ColorTable_str(255, 255, 255, 7, 0), new ColorTable_str(128, 128, 128, 8, 0), new ColorTable_str(192, 192, 192, 9, 0),
			new ColorTable_str(255, 0, 0, 10, 0), new ColorTable_str(255, 127, 127, 11, 0), new ColorTable_str(204, 0, 0, 12, 0), new ColorTable_str(204, 102, 102, 13, 0), new ColorTable_str(153, 0, 0, 14, 0),
			new ColorTable_str(153, 76, 76, 15, 0), new ColorTable_str(127, 0, 0, 16, 0), new ColorTable_str(127, 63, 63, 17, 0), new ColorTable_str(76, 0, 0, 18, 0), new ColorTable_str(76, 38, 38, 19, 0),
			new ColorTable_str(255, 63, 0, 20, 0), new ColorTable_str(255, 159, 127, 21, 0), new ColorTable_str(204, 51, 0, 22, 0), new ColorTable_str(204, 127, 102, 23, 0), new ColorTable_str(153, 38, 0, 24, 0),
			new ColorTable_str(153, 95, 76, 25, 0), new ColorTable_str(127, 31, 0, 26, 0), new ColorTable_str(127, 79, 63, 27, 0), new ColorTable_str(76, 19, 0, 28, 0), new ColorTable_str(76, 47, 38, 29, 0),
			new ColorTable_str(255, 127, 0, 30, 0), new ColorTable_str(255, 191, 127, 31, 0), new ColorTable_str(204, 102, 0, 32, 0), new ColorTable_str(204, 153, 102, 33, 0), new ColorTable_str(153, 76, 0, 34, 0),
			new ColorTable_str(153, 114, 76, 35, 0), new ColorTable_str(127, 63, 0, 36, 0), new ColorTable_str(127, 95, 63, 37, 0), new ColorTable_str(76, 38, 0, 38, 0), new ColorTable_str(76, 57, 38, 39, 0),
			new ColorTable_str(255, 191, 0, 40, 0), new ColorTable_str(255, 223, 127, 41, 0), new ColorTable_str(204, 153, 0, 42, 0), new ColorTable_str(204, 178, 102, 43, 0), new ColorTable_str(153, 114, 0, 44, 0),
			new ColorTable_str(153, 133, 76, 45, 0), new ColorTable_str(127, 95, 0, 46, 0), new ColorTable_str(127, 111, 63, 47, 0), new ColorTable_str(76, 57, 0, 48, 0), new ColorTable_str(76, 66, 38, 49, 0),
			new ColorTable_str(255, 255, 0, 50, 0), new ColorTable_str(255, 255, 127, 51, 0), new ColorTable_str(204, 204, 0, 52, 0), new ColorTable_str(204, 204, 102, 53, 0), new ColorTable_str(153, 153, 0, 54, 0),
			new ColorTable_str(153, 153, 76, 55, 0), new ColorTable_str(127, 127, 0, 56, 0), new ColorTable_str(127, 127, 63, 57, 0), new ColorTable_str(76, 76, 0, 58, 0), new ColorTable_str(76, 76, 38, 59, 0),
			new ColorTable_str(191, 255, 0, 60, 0), new ColorTable_str(223, 255, 127, 61, 0), new ColorTable_str(153, 204, 0, 62, 0), new ColorTable_str(178, 204, 102, 63, 0), new ColorTable_str(114, 153, 0, 64, 0),
			new ColorTable_str(133, 153, 76, 65, 0), new ColorTable_str(95, 127, 0, 66, 0), new ColorTable_str(111, 127, 63, 67, 0), new ColorTable_str(57, 76, 0, 68, 0), new ColorTable_str(66, 76, 38, 69, 0),
			new ColorTable_str(127, 255, 0, 70, 0), new ColorTable_str(191, 255, 127, 71, 0), new ColorTable_str(102, 204, 0, 72, 0), new ColorTable_str(153, 204, 102, 73, 0), new ColorTable_str(76, 153, 0, 74, 0),
			new ColorTable_str(114, 153, 76, 75, 0), new ColorTable_str(63, 127, 0, 76, 0), new ColorTable_str(95, 127, 63, 77, 0), new ColorTable_str(38, 76, 0, 78, 0), new ColorTable_str(57, 76, 38, 79, 0),
			new ColorTable_str(63, 255, 0, 80, 0), new ColorTable_str(159, 255, 127, 81, 0), new ColorTable_str(51, 204, 0, 82, 0), new ColorTable_str(127, 204, 102, 83, 0), new ColorTable_str(38, 153, 0, 84, 0),
			new ColorTable_str(95, 153, 76, 85, 0), new ColorTable_str(31, 127, 0, 86, 0), new ColorTable_str(79, 127, 63, 87, 0), new ColorTable_str(19, 76, 0, 88, 0), new ColorTable_str(47, 76, 38, 89, 0),
			new ColorTable_str(0, 255, 0, 90, 0), new ColorTable_str(127, 255, 127, 91, 0), new ColorTable_str(0, 204, 0, 92, 0), new ColorTable_str(102, 204, 102, 93, 0), new ColorTable_str(0, 153, 0, 94, 0),
			new ColorTable_str(76, 153, 76, 95, 0), new ColorTable_str(0, 127, 0, 96, 0), new ColorTable_str(63, 127, 63, 97, 0), new ColorTable_str(0, 76, 0, 98, 0), new ColorTable_str(38, 76, 38, 99, 0),
			new ColorTable_str(0, 255, 63, 100, 0), new ColorTable_str(127, 255, 159, 101, 0), new ColorTable_str(0, 204, 51, 102, 0), new ColorTable_str(102, 204, 127, 103, 0), new ColorTable_str(0, 153, 38, 104, 0),
			new ColorTable_str(76, 153, 95, 105, 0), new ColorTable_str(0, 127, 31, 106, 0), new ColorTable_str(63, 127, 79, 107, 0), new ColorTable_str(0, 76, 19, 108, 0), new ColorTable_str(38, 76, 47, 109, 0),
			new ColorTable_str(0, 255, 127, 110, 0), new ColorTable_str(127, 255, 191, 111, 0), new ColorTable_str(0, 204, 102, 112, 0), new ColorTable_str(102, 204, 153, 113, 0), new ColorTable_str(0, 153, 76, 114, 0),
			new ColorTable_str(76, 153, 114, 115, 0), new ColorTable_str(0, 127, 63, 116, 0), new ColorTable_str(63, 127, 95, 117, 0), new ColorTable_str(0, 76, 38, 118, 0), new ColorTable_str(38, 76, 57, 119, 0),
			new ColorTable_str(0, 255, 191, 120, 0), new ColorTable_str(127, 255, 223, 121, 0), new ColorTable_str(0, 204, 153, 122, 0), new ColorTable_str(102, 204, 178, 123, 0), new ColorTable_str(0, 153, 114, 124, 0),
			new ColorTable_str(76, 153, 133, 125, 0), new ColorTable_str(0, 127, 95, 126, 0), new ColorTable_str(63, 127, 111, 127, 0), new ColorTable_str(0, 76, 57, 128, 0), new ColorTable_str(38, 76, 66, 129, 0),
			new ColorTable_str(0, 255, 255, 130, 0), new ColorTable_str(127, 255, 255, 131, 0), new ColorTable_str(0, 204, 204, 132, 0), new ColorTable_str(102, 204, 204, 133, 0), new ColorTable_str(0, 153, 153, 134, 0),
			new ColorTable_str(76, 153, 153, 135, 0), new ColorTable_str(0, 127, 127, 136, 0), new ColorTable_str(63, 127, 127, 137, 0), new ColorTable_str(0, 76, 76, 138, 0), new ColorTable_str(38, 76, 76, 139, 0),
			new ColorTable_str(0, 191, 255, 140, 0), new ColorTable_str(127, 255, 255, 141, 0), new ColorTable_str(0, 153, 204, 142, 0), new ColorTable_str(102, 178, 204, 143, 0), new ColorTable_str(0, 114, 153, 144, 0),
			new ColorTable_str(76, 133, 153, 145, 0), new ColorTable_str(0, 95, 127, 146, 0), new ColorTable_str(63, 111, 127, 147, 0), new ColorTable_str(0, 57, 76, 148, 0), new ColorTable_str(38, 66, 76, 149, 0),
			new ColorTable_str(0, 127, 255, 150, 0), new ColorTable_str(127, 191, 255, 151, 0), new ColorTable_str(0, 102, 204, 152, 0), new ColorTable_str(102, 153, 204, 153, 0), new ColorTable_str(0, 76, 153, 154, 0),
			new ColorTable_str(76, 114, 153, 155, 0), new ColorTable_str(0, 63, 127, 156, 0), new ColorTable_str(63, 95, 127, 157, 0), new ColorTable_str(0, 38, 76, 158, 0), new ColorTable_str(38, 57, 76, 159, 0),
			new ColorTable_str(0, 63, 255, 160, 0), new ColorTable_str(127, 159, 255, 161, 0), new ColorTable_str(0, 51, 204, 162, 0), new ColorTable_str(102, 127, 204, 163, 0), new ColorTable_str(0, 38, 153, 164, 0),
			new ColorTable_str(76, 95, 153, 165, 0), new ColorTable_str(0, 31, 127, 166, 0), new ColorTable_str(63, 79, 127, 167, 0), new ColorTable_str(0, 19, 76, 168, 0), new ColorTable_str(38, 47, 76, 169, 0),
			new ColorTable_str(0, 0, 255, 170, 0), new ColorTable_str(127, 127, 255, 171, 0), new ColorTable_str(0, 0, 204, 172, 0), new ColorTable_str(102, 102, 204, 173, 0), new ColorTable_str(0, 0, 153, 174, 0),
			new ColorTable_str(76, 76, 153, 175, 0), new ColorTable_str(0, 0, 127, 176, 0), new ColorTable_str(63, 63, 127, 177, 0), new ColorTable_str(0, 0, 76, 178, 0), new ColorTable_str(38, 38, 76, 179, 0),
			new ColorTable_str(63, 0, 255, 180, 0), new ColorTable_str(159, 127, 255, 181, 0), new ColorTable_str(51, 0, 204, 182, 0), new ColorTable_str(127, 102, 204, 183, 0), new ColorTable_str(38, 0, 153, 184, 0),
			new ColorTable_str(95, 76, 153, 185, 0), new ColorTable_str(31, 0, 127, 186, 0), new ColorTable_str(79, 63, 127, 187, 0), new ColorTable_str(19, 0, 76, 188, 0), new ColorTable_str(47, 38, 76, 189, 0),
			new ColorTable_str(127, 0, 255, 190, 0), new ColorTable_str(191, 127, 255, 191, 0), new ColorTable_str(102, 0, 204, 192, 0), new ColorTable_str(153, 102, 204, 193, 0), new ColorTable_str(76, 0, 153, 194, 0),
			new ColorTable_str(114, 76, 153, 195, 0), new ColorTable_str(63, 0, 127, 196, 0), new ColorTable_str(95, 63, 127, 197, 0), new ColorTable_str(38, 0, 76, 198, 0), new ColorTable_str(57, 38, 76, 199, 0),
			new ColorTable_str(191, 0, 255, 200, 0), new ColorTable_str(223, 127, 255, 201, 0), new ColorTable_str(153, 0, 204, 202, 0), new ColorTable_str(178, 102, 204, 203, 0), new ColorTable_str(114, 0, 153, 204, 0),
			new ColorTable_str(133, 76, 153, 205, 0), new ColorTable_str(95, 0, 127, 206, 0), new ColorTable_str(111, 63, 127, 207, 0), new ColorTable_str(57, 0, 76, 208, 0), new ColorTable_str(66, 38, 76, 209, 0),
			new ColorTable_str(255, 0, 255, 210, 0), new ColorTable_str(255, 127, 255, 211, 0), new ColorTable_str(204, 0, 204, 212, 0), new ColorTable_str(204, 102, 204, 213, 0), new ColorTable_str(153, 0, 153, 214, 0),
			new ColorTable_str(153, 76, 153, 215, 0), new ColorTable_str(127, 0, 127, 216, 0), new ColorTable_str(127, 63, 127, 217, 0), new ColorTable_str(76, 0, 76, 218, 0), new ColorTable_str(76, 38, 76, 219, 0),
			new ColorTable_str(255, 0, 191, 220, 0), new ColorTable_str(255, 127, 223, 221, 0), new ColorTable_str(204, 0, 153, 222, 0), new ColorTable_str(204, 102, 178, 223, 0), new ColorTable_str(153, 0, 114, 224, 0),
			new ColorTable_str(153, 76, 133, 225, 0), new ColorTable_str(127, 0, 95, 226, 0), new ColorTable_str(127, 63, 111, 227, 0), new ColorTable_str(76, 0, 57, 228, 0), new ColorTable_str(76, 38, 76, 229, 0),
			new ColorTable_str(255, 0, 127, 230, 0), new ColorTable_str(255, 127, 191, 231, 0), new ColorTable_str(204, 0, 102, 232, 0), new ColorTable_str(204, 102, 153, 233, 0), new ColorTable_str(153, 0, 76, 234, 0),
			new ColorTable_str(153, 76, 114, 235, 0), new ColorTable_str(127, 0, 63, 236, 0), new ColorTable_str(127, 63, 95, 237, 0), new ColorTable_str(76, 0, 38, 238, 0), new ColorTable_str(76, 38, 57, 239, 0),
			new ColorTable_str(255, 0, 63, 240, 0), new ColorTable_str(255, 127, 159, 241, 0), new ColorTable_str(204, 0, 51, 242, 0), new ColorTable_str(204, 102, 127, 243, 0), new ColorTable_str(153, 0, 38, 244, 0),
			new ColorTable_str(153, 76, 95, 245, 0), new ColorTable_str(127, 0, 31, 246, 0), new ColorTable_str(127, 63, 79, 247, 0), new ColorTable_str(76, 0, 19, 248, 0), new ColorTable_str(76, 38, 47, 249, 0),
			new ColorTable_str(51, 51, 51, 250, 0), new ColorTable_str(91, 91, 91, 251, 0), new ColorTable_str(132, 132, 132, 252, 0), new ColorTable_str(173, 173, 173, 253, 0), new ColorTable_str(214, 214, 214, 254, 0),
			new ColorTable_str(255, 255, 255, 255, 0)
		};

		/// <summary>
		/// Sets fixed preview limits. Both image dimensions are derived from iPreviewXMaxSize, so
		/// width and height both become 100 * 2 = 200.
		/// </summary>
		public BlockDrawing()
		{
			fMaxX = 150.0f;
			fMaxY = 150.0f;
			iPreviewXMaxSize = 100;  
			iPreviewYMaxSize = 100;
			iImageHeight = iPreviewXMaxSize * 2;
			iImageWidth = iPreviewXMaxSize * 2; 
			listAttribs = new ArrayList();
		}

		/// <summary>
		/// Dispatches curElement to the Make method for its entity name and returns that method's
		/// result. xScale and yScale are the outer scale factors that some Make methods apply to
		/// raw coordinates before the matrix. elementCountInBlock only reaches MakeSymbol, which
		/// adds the element count of each block it expands.
		/// </summary>
		public int DrawObject(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername, float lInsertX, float lInsertY, ref int elementCountInBlock)
		{
			int result = 0;
			try
			{
				// string.Compare without options is case-sensitive, so entity names must match the
				// upper-case spellings here exactly. The first matching name decides, and the
				// later tests are skipped.
				if (string.Compare(curElement.strElemName, "LINE") == 0)
					return MakeLine(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "CIRCLE") == 0)
					return MakeCircle(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "ELLIPSE") == 0)
					return MakeEllipse(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "ARC") == 0)
					return MakeArc(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "POINT") == 0)
					return MakePoint(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "TRACE") == 0)
					return MakeTrace(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "SOLID") == 0)
					return MakeSolid(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "TEXT") == 0)
					return MakeVecText(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "MTEXT") == 0)
					return MakeMultiLineVecText(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "POLYLINE") == 0)
					return MakePline(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "3DLINE") == 0)
					return Make3dLine(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "3DFACE") == 0)
					return Make3dFace(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "ATTDEF") == 0)
					return MakeAttdef(curBlockMatrix, lInBlock, xScale, yScale, layername);
				// DIMENSION, VIEWPORT and SHAPE are recognised but draw nothing and report 0, the
				// same as an unknown name.
				if (string.Compare(curElement.strElemName, "DIMENSION") == 0)
					return result;
				if (string.Compare(curElement.strElemName, "VIEWPORT") == 0)
					return result;
				if (string.Compare(curElement.strElemName, "SHAPE") == 0)
					return result;
				// INSERT expands a block by calling back into DrawObject for each of its elements,
				// so this branch is the recursive step of the whole drawing walk.
				if (string.Compare(curElement.strElemName, "INSERT") == 0)
					return MakeSymbol(curBlockMatrix, lInBlock, xScale, yScale, layername, ref elementCountInBlock);
				// LWPOLYLINE shares MakePline with POLYLINE, so both must supply their vertices in
				// Data.Polyline.VertexList.
				if (string.Compare(curElement.strElemName, "LWPOLYLINE") == 0)
					return MakePline(curBlockMatrix, lInBlock, xScale, yScale, layername);
				if (string.Compare(curElement.strElemName, "MLINE") == 0)
					return MakeMline(curBlockMatrix, lInBlock, xScale, yScale, layername);
			}
			catch (Exception)
			{
			}
			// Returned for unlisted names and after any exception thrown inside a Make method,
			// both as 0. A Make method's -1 reaches the caller only when that method returns
			// normally.
			return result;
		}

		/// <summary>
		/// Resolves the colour in three steps, each able to replace the one before. It starts from
		/// the layer colour when iColorNumber is 256 or 0, otherwise from the element's own RGB. A
		/// block matrix colour other than -1 then takes over, and an element with bColorByLayer
		/// false always ends with its own iRgbColorNumber. Example: colour 256, bColorByLayer true
		/// and matrix colour -1 gives the layer's RGB; the same element inside a matrix with colour
		/// 5 gives 5.
		/// </summary>
		private int GetElementColor(MatrixStructure curBlockMatrix)
		{
			int color;
			if (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)
				color = GetColor(COLORLAYER, curElement.strLayerName);
			else
				color = curElement.iRgbColorNumber;

			if (curBlockMatrix.iRgbColorNumber != -1)
				color = curBlockMatrix.iRgbColorNumber;
			if (!curElement.bColorByLayer)
				color = curElement.iRgbColorNumber;
			return color;
		}

		/// <summary>
		/// Draws a LINE and measures it for block bounds. xScale and yScale are not applied here,
		/// so all scaling comes from the matrices that MakeSymbol built.
		/// </summary>
		public int MakeLine(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			int color = GetElementColor(curBlockMatrix);

			// Two arrays are needed because Matrix.TransformPoints overwrites its argument in
			// place: one copy goes to drawing space, the other to block-bounds space.
			PointF[] drawPoints = new PointF[2];
			drawPoints[0].X = (float)curElement.Data.Line.StartPoint.dxValue;
			drawPoints[0].Y = (float)curElement.Data.Line.StartPoint.dyValue;
			drawPoints[1].X = (float)curElement.Data.Line.EndPoint.dxValue;
			drawPoints[1].Y = (float)curElement.Data.Line.EndPoint.dyValue;

			PointF[] blockPoints = new PointF[2];
			blockPoints[0].X = (float)curElement.Data.Line.StartPoint.dxValue;
			blockPoints[0].Y = (float)curElement.Data.Line.StartPoint.dyValue;
			blockPoints[1].X = (float)curElement.Data.Line.EndPoint.dxValue;
			blockPoints[1].Y = (float)curElement.Data.Line.EndPoint.dyValue;

			// The offsets are added after the transform, so they shift the final drawing
			// coordinates and are not scaled or rotated by the block matrix.
			curBlockMatrix.matDrawing.TransformPoints(drawPoints);
			DrawLine(layername, drawPoints[0].X + iOffSetX, drawPoints[0].Y + iOffSetY, drawPoints[1].X + iOffSetX, drawPoints[1].Y + iOffSetY, color);

			curBlockMatrix.matBlock.TransformPoints(blockPoints);
			// Bounds are gathered only inside an expanded block, where lInBlock counts the nesting
			// depth. At the top level matBlock is still transformed but the result is discarded.
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, blockPoints);
			return result;
		}

		/// <summary>
		/// Turns an ellipse parameter in radians into a degree angle through atan(ratio * tan t),
		/// rounded to whole degrees, then shifts it by quadrant. The 0.0001 tolerance treats values
		/// that are nearly zero as zero. Example: parameter 0 gives sine 0, which matches the
		/// near-zero sine test and returns 180. Parameter pi/4 with ratio 1 gives atan(1) = 45 in
		/// the first quadrant and returns 225. defaultAngle is returned only when no comparison
		/// holds, as happens when the parameter is NaN or infinite and both sine and cosine are
		/// NaN.
		/// </summary>
		private static float EllipseParameterToAngle(double parameter, double ratio, float defaultAngle)
		{
			float sine = (float)Math.Sin(parameter);
			float cosine = (float)Math.Cos(parameter);
			float angle = (float)Math.Round(Math.Atan(ratio * sine / cosine) * 180d / Math.PI);

			if (sine > 0f && cosine > 0f)
				return 180f + angle;
			if (sine > 0f && cosine < -0.0001)
				return 360f + angle;
			if (sine < -0.0001 && cosine < -0.0001)
				return angle;
			if (sine < -0.0001 && cosine > 0f)
				return 180f + angle;
			if (sine <= 0f && sine >= -0.0001)
				return 180f;
			if (cosine <= 0f && cosine >= -0.0001)
				return 90f;
			if (sine >= 0f && sine <= 0.0001)
				return 0f;
			if (cosine >= 0f && cosine <= 0.0001)
				return 270f;
			return defaultAngle;
		}

		/// <summary>
		/// Draws an ELLIPSE from its centre, the major-axis endpoint stored relative to that
		/// centre, the minor-to-major ratio and its start and end parameters. Sizes are multiplied
		/// by the absolute matrix scale factors, so a mirrored insert does not give negative axes.
		/// </summary>
		public int MakeEllipse(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			int color = GetElementColor(curBlockMatrix);
			double axisX = curElement.Data.Ellipse.MajorAxisEndPoint.dxValue;
			double axisY = curElement.Data.Ellipse.MajorAxisEndPoint.dyValue;

			PointF[] center = new PointF[1];
			center[0].X = (float)curElement.Data.Ellipse.Center.dxValue;
			center[0].Y = (float)curElement.Data.Ellipse.Center.dyValue;
			PointF[] blockCenter = new PointF[1];
			blockCenter[0].X = (float)curElement.Data.Ellipse.Center.dxValue;
			blockCenter[0].Y = (float)curElement.Data.Ellipse.Center.dyValue;

			// Twice the length of the axis vector gives the full major-axis length. Example: axis
			// (3, 4) has length 5, so majorAxis is 10, and a ratio of 0.5 gives minorAxis 5.
			float majorAxis = (float)(2d * Math.Pow(Math.Pow(axisX, 2d) + Math.Pow(axisY, 2d), 0.5));
			float minorAxis = (float)(majorAxis * curElement.Data.Ellipse.dRatioMinorToMajor);
			// Math.Atan covers only -90 to 90 degrees, so the adjustment below moves a leftward
			// axis into the other half-plane. Example: axis (-3, 4) gives round(-53.13) = -53, and
			// adding 180 gives 127. An axis lying flat on the X axis keeps 0.
			float rotation = (float)Math.Round(Math.Atan(axisY / axisX) * 180d / Math.PI);

			curBlockMatrix.matDrawing.TransformPoints(center);

			if (axisX < 0d && (axisY > 0d || axisY < 0d))
				rotation += 180f;

			// The start falls back to 0 and the end to 360, so a NaN parameter still gives a
			// usable sweep.
			float startAngle = EllipseParameterToAngle(curElement.Data.Ellipse.dStartParameter, curElement.Data.Ellipse.dRatioMinorToMajor, 0f);
			float endAngle = EllipseParameterToAngle(curElement.Data.Ellipse.dEndParameter, curElement.Data.Ellipse.dRatioMinorToMajor, 360f);

			DrawEllipse(layername, center[0].X + iOffSetX, center[0].Y + iOffSetY, majorAxis * (float)Math.Abs(curBlockMatrix.dScalingFactorX), minorAxis * (float)Math.Abs(curBlockMatrix.dScalingFactorY), rotation, startAngle, endAngle, color);

			// The bounds are a square of half-side majorAxis around the centre. majorAxis is the
			// full axis length, so this square holds the ellipse at any rotation.
			PointF[] boundPoints = new PointF[2];
			boundPoints[0].X = blockCenter[0].X + majorAxis;
			boundPoints[0].Y = blockCenter[0].Y + majorAxis;
			boundPoints[1].X = blockCenter[0].X - majorAxis;
			boundPoints[1].Y = blockCenter[0].Y - majorAxis;
			curBlockMatrix.matBlock.TransformPoints(boundPoints);
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, boundPoints);
			return result;
		}

		/// <summary>
		/// Draws a CIRCLE with radius dRadius times the absolute X scale factor. The transformed
		/// second point is not used for drawing, only the transformed centre.
		/// </summary>
		public int MakeCircle(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			int color = GetElementColor(curBlockMatrix);

			PointF[] drawPoints = new PointF[2];
			drawPoints[0].X = (float)curElement.Data.Circle.Center.dxValue;
			drawPoints[0].Y = (float)curElement.Data.Circle.Center.dyValue;
			drawPoints[1].X = (float)curElement.Data.Circle.dRadius;
			drawPoints[1].Y = (float)curElement.Data.Circle.dRadius;

			PointF[] blockPoints = new PointF[2];
			blockPoints[0].X = (float)curElement.Data.Circle.Center.dxValue;
			blockPoints[0].Y = (float)curElement.Data.Circle.Center.dyValue;
			blockPoints[1].X = (float)curElement.Data.Circle.dRadius;
			blockPoints[1].Y = (float)curElement.Data.Circle.dRadius;

			PointF[] boundPoints = new PointF[2];
			curBlockMatrix.matDrawing.TransformPoints(drawPoints);
			DrawCircle(layername, drawPoints[0].X + iOffSetX, drawPoints[0].Y + iOffSetY, (float)(curElement.Data.Circle.dRadius * (float)Math.Abs(curBlockMatrix.dScalingFactorX)), color);

			curBlockMatrix.matBlock.TransformPoints(blockPoints);
			// The corners are the transformed centre plus and minus the transformed radius point.
			// Example: centre (10, 10) and radius 2 under identity matrices give corners (12, 12)
			// and (8, 8).
			boundPoints[0].X = blockPoints[0].X + blockPoints[1].X;
			boundPoints[0].Y = blockPoints[0].Y + blockPoints[1].Y;
			boundPoints[1].X = blockPoints[0].X - blockPoints[1].X;
			boundPoints[1].Y = blockPoints[0].Y - blockPoints[1].Y;
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, boundPoints);
			return result;
		}

		/// <summary>
		/// Draws a POINT as a circle of radius 1 in drawing units, whatever the block scale. Only
		/// the point itself goes into the bounds.
		/// </summary>
		public int MakePoint(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			int color = GetElementColor(curBlockMatrix);

			PointF[] drawPoints = new PointF[1];
			drawPoints[0].X = (float)curElement.Data.Point.Point.dxValue;
			drawPoints[0].Y = (float)curElement.Data.Point.Point.dyValue;
			PointF[] blockPoints = new PointF[1];
			blockPoints[0].X = (float)curElement.Data.Point.Point.dxValue;
			blockPoints[0].Y = (float)curElement.Data.Point.Point.dyValue;

			curBlockMatrix.matDrawing.TransformPoints(drawPoints);
			curBlockMatrix.matBlock.TransformPoints(blockPoints);
			DrawCircle(layername, drawPoints[0].X + iOffSetX, drawPoints[0].Y + iOffSetY, 1f, color);
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, blockPoints);
			return result;
		}

		/// <summary>
		/// Draws a SOLID as a closed five-point ring. The fifth point repeats the first to close
		/// it, and the fourth corner is placed before the third, following the way DXF orders SOLID
		/// and TRACE corners.
		/// </summary>
		public int MakeSolid(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			ArrayList xValues = new ArrayList();
			ArrayList yValues = new ArrayList();
			int color = GetElementColor(curBlockMatrix);

			PointF[] drawPoints = new PointF[5];
			PointF[] blockPoints = new PointF[5];
			blockPoints[0].X = drawPoints[0].X = (float)curElement.Data.Solid.FirstEdge.dxValue;
			blockPoints[0].Y = drawPoints[0].Y = (float)curElement.Data.Solid.FirstEdge.dyValue;
			blockPoints[1].X = drawPoints[1].X = (float)curElement.Data.Solid.SecondEdge.dxValue;
			blockPoints[1].Y = drawPoints[1].Y = (float)curElement.Data.Solid.SecondEdge.dyValue;
			blockPoints[2].X = drawPoints[2].X = (float)curElement.Data.Solid.FourthEdge.dxValue;
			blockPoints[2].Y = drawPoints[2].Y = (float)curElement.Data.Solid.FourthEdge.dyValue;
			blockPoints[3].X = drawPoints[3].X = (float)curElement.Data.Solid.ThirdEdge.dxValue;
			blockPoints[3].Y = drawPoints[3].Y = (float)curElement.Data.Solid.ThirdEdge.dyValue;
			blockPoints[4].X = drawPoints[4].X = (float)curElement.Data.Solid.FirstEdge.dxValue;
			blockPoints[4].Y = drawPoints[4].Y = (float)curElement.Data.Solid.FirstEdge.dyValue;

			curBlockMatrix.matDrawing.TransformPoints(drawPoints);
			curBlockMatrix.matBlock.TransformPoints(blockPoints);
			for (int index = 0; index < 5; index++)
			{
				xValues.Add(drawPoints[index].X + iOffSetX);
				yValues.Add(drawPoints[index].Y + iOffSetY);
			}
			DrawSolid(layername, xValues, yValues, color);
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, blockPoints);
			return result;
		}

		/// <summary>
		/// Same ring as MakeSolid, but each corner is multiplied by xScale and yScale before the
		/// matrix transform. DrawTrace receives the result.
		/// </summary>
		public int MakeTrace(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			ArrayList xValues = new ArrayList();
			ArrayList yValues = new ArrayList();
			int color = GetElementColor(curBlockMatrix);

			PointF[] drawPoints = new PointF[5];
			PointF[] blockPoints = new PointF[5];
			blockPoints[0].X = drawPoints[0].X = (float)(curElement.Data.Trace.FirstEdge.dxValue * xScale);
			blockPoints[0].Y = drawPoints[0].Y = (float)(curElement.Data.Trace.FirstEdge.dyValue * yScale);
			blockPoints[1].X = drawPoints[1].X = (float)(curElement.Data.Trace.SecondEdge.dxValue * xScale);
			blockPoints[1].Y = drawPoints[1].Y = (float)(curElement.Data.Trace.SecondEdge.dyValue * yScale);
			blockPoints[2].X = drawPoints[2].X = (float)(curElement.Data.Trace.FourthEdge.dxValue * xScale);
			blockPoints[2].Y = drawPoints[2].Y = (float)(curElement.Data.Trace.FourthEdge.dyValue * yScale);
			blockPoints[3].X = drawPoints[3].X = (float)(curElement.Data.Trace.ThirdEdge.dxValue * xScale);
			blockPoints[3].Y = drawPoints[3].Y = (float)(curElement.Data.Trace.ThirdEdge.dyValue * yScale);
			blockPoints[4].X = drawPoints[4].X = (float)(curElement.Data.Trace.FirstEdge.dxValue * xScale);
			blockPoints[4].Y = drawPoints[4].Y = (float)(curElement.Data.Trace.FirstEdge.dyValue * yScale);

			curBlockMatrix.matDrawing.TransformPoints(drawPoints);
			curBlockMatrix.matBlock.TransformPoints(blockPoints);
			for (int index = 0; index < 5; index++)
			{
				xValues.Add(drawPoints[index].X + iOffSetX);
				yValues.Add(drawPoints[index].Y + iOffSetY);
			}
			DrawTrace(layername, xValues, yValues, color);
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, blockPoints);
			return result;
		}

		/// <summary>
		/// Draws a 3DFACE with its corners in stored order 1, 2, 3, 4 and the first again. Unlike
		/// the solid and trace rings, no iOffSetX or iOffSetY is added. iFlags goes to Draw3DFace
		/// unchanged.
		/// </summary>
		public int Make3dFace(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			ArrayList xValues = new ArrayList();
			ArrayList yValues = new ArrayList();
			int color = GetElementColor(curBlockMatrix);
			int flags = curElement.Data.Dface3.iFlags;

			PointF[] drawPoints = new PointF[5];
			PointF[] blockPoints = new PointF[5];
			blockPoints[0].X = drawPoints[0].X = (float)curElement.Data.Dface3.FirstEdge.dxValue;
			blockPoints[0].Y = drawPoints[0].Y = (float)curElement.Data.Dface3.FirstEdge.dyValue;
			blockPoints[1].X = drawPoints[1].X = (float)curElement.Data.Dface3.SecondEdge.dxValue;
			blockPoints[1].Y = drawPoints[1].Y = (float)curElement.Data.Dface3.SecondEdge.dyValue;
			blockPoints[2].X = drawPoints[2].X = (float)curElement.Data.Dface3.ThirdEdge.dxValue;
			blockPoints[2].Y = drawPoints[2].Y = (float)curElement.Data.Dface3.ThirdEdge.dyValue;
			blockPoints[3].X = drawPoints[3].X = (float)curElement.Data.Dface3.FourthEdge.dxValue;
			blockPoints[3].Y = drawPoints[3].Y = (float)curElement.Data.Dface3.FourthEdge.dyValue;
			blockPoints[4].X = drawPoints[4].X = (float)curElement.Data.Dface3.FirstEdge.dxValue;
			blockPoints[4].Y = drawPoints[4].Y = (float)curElement.Data.Dface3.FirstEdge.dyValue;

			curBlockMatrix.matDrawing.TransformPoints(drawPoints);
			curBlockMatrix.matBlock.TransformPoints(blockPoints);
			for (int index = 0; index < 5; index++)
			{
				xValues.Add(drawPoints[index].X);
				yValues.Add(drawPoints[index].Y);
			}
			Draw3DFace(layername, xValues, yValues, flags, color);
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, blockPoints);
			return result;
		}

		/// <summary>
		/// Draws an attribute definition as text. It uses the definition's own values unless the
		/// enclosing INSERT supplied attributes, in which case the attribute with the matching tag
		/// supplies style, angle, height, width factor, slant, text and position. GetStyleAttribute
		/// writes its first reference argument from the style's width factor, so width holds that
		/// factor here and is then multiplied by the relative X factor.
		/// </summary>
		public int MakeAttdef(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			double height = 1d;
			double width = 0d;
			double slant = 0d;
			double angle = 0d;
			string value = "";
			string textStyle = "";
			string fontset = "";
			int direction = 0;
			float posX, posY;
			int color = 0;
			PointF[] drawPoints = new PointF[2];
			PointF[] blockPoints = new PointF[2];

			textStyle = curElement.Data.Attdef.strTextStyle;
			GetStyleAttribute(ref width, ref slant, ref direction, ref fontset, textStyle);
			angle = curElement.Data.Attdef.dRotationAngle;
			height = curElement.Data.Attdef.dHeight;
			width *= curElement.Data.Attdef.dRelXFactor;
			slant = curElement.Data.Attdef.dObliqueAngle;
			color = GetElementColor(curBlockMatrix);

			value = curElement.Data.Attdef.strDefaultvalue;
			// A non-empty listAttribs means this ATTDEF is being drawn inside an INSERT that
			// carries attribute values. MakeSymbol passes such ATTDEFs with attribMatrix, whose
			// matrix stops at the outer transform.
			if (listAttribs.Count != 0)
			{
				for (int attribIndex = 0; attribIndex < listAttribs.Count; attribIndex++)
				{
					if (((Attrib)listAttribs[attribIndex]).strAttribTag == curElement.Data.Attdef.strTagString)
					{
						curAttrib = (Attrib)listAttribs[attribIndex];
						break;
					}
				}
				textStyle = curAttrib.strTextStyle;
				GetStyleAttribute(ref width, ref slant, ref direction, ref fontset, textStyle);
				angle = curAttrib.dRotationAngle;
				height = curAttrib.dHeight;
				width *= curAttrib.dRelXFactor;
				slant = curAttrib.dObliqueAngle;
				value = curAttrib.strDefaultValue;
				// An empty attribute value draws nothing and returns -1. An empty default value on
				// the plain definition branch is still passed to DrawString.
				if (value == "")
					return -1;
				posX = (float)curAttrib.Position.dxValue;
				posY = (float)curAttrib.Position.dyValue;
			}
			else
			{
				posX = (float)curElement.Data.Attdef.Position.dxValue;
				posY = (float)curElement.Data.Attdef.Position.dyValue;
			}

			// The anchor moves up by one text height, and the far corner of the box is estimated
			// as one height of width per character. Example: value "AB", height 2.5 and position
			// (10, 20) give corners (10, 22.5) and (15, 20).
			posY += (float)(1d * height);
			drawPoints[0].X = posX;
			drawPoints[0].Y = posY;
			drawPoints[1].X = posX + value.Length * (float)height;
			drawPoints[1].Y = posY - (float)height;
			blockPoints[0].X = posX;
			blockPoints[0].Y = posY;
			blockPoints[1].X = posX + value.Length * (float)height;
			blockPoints[1].Y = posY - (float)height;

			curBlockMatrix.matDrawing.TransformPoints(drawPoints);
			// The block rotation is added to the text angle, because the matrix turns only the
			// anchor point and not the glyphs.
			angle += curBlockMatrix.dAngleOfRotation;
			DrawString(layername, drawPoints[0].X + iOffSetX, drawPoints[0].Y + iOffSetY, (float)width, (float)height, (float)height, color, value, (float)angle, fontset);

			// In preview mode each drawn attribute is also kept as an AttribValue, with its
			// position already transformed and offsets not applied, and bold, italic and underline
			// always cleared.
			if (bImagePreviewSection)
			{
				bAttribpresent = true;
				attrvalue.fX_Pos = drawPoints[0].X;
				attrvalue.fY_Pos = drawPoints[0].Y;
				attrvalue.fWidth = (float)width;
				attrvalue.fHeight = (float)height;
				attrvalue.fFontHeight = (float)height;
				attrvalue.iColor = color;
				attrvalue.strVal = value;
				attrvalue.fAngle = (float)angle;
				attrvalue.strFontset = fontset;
				attrvalue.bBold = false;
				attrvalue.bItalic = false;
				attrvalue.bUnderline = false;
				attribList.Add(attrvalue);
			}

			curBlockMatrix.matBlock.TransformPoints(blockPoints);
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, blockPoints);
			return result;
		}

		/// <summary>
		/// Draws single-line TEXT. The style lookup must come first, because GetTextAttribute
		/// multiplies the style's width factor by the element's relative X factor. An empty string
		/// returns -1 before anything is drawn.
		/// </summary>
		public int MakeVecText(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			double height = 1d;
			double width = 0d;
			double slant = 0d;
			double angle = 0d;
			string text = "";
			string textStyle = "";
			string fontset = "";
			int direction = 0;
			float posX, posY;
			int textColor = 0;
			int color = 0;
			PointF[] drawPoints = new PointF[2];
			PointF[] blockPoints = new PointF[2];

			textStyle = curElement.Data.Text.strTextStyle;
			GetStyleAttribute(ref width, ref slant, ref direction, ref fontset, textStyle);
			GetTextAttribute(ref textColor, ref angle, ref height, ref width, ref slant);
			color = GetElementColor(curBlockMatrix);

			text = curElement.Data.Text.strText;
			if (text == "")
				return -1;

			// The insertion point is rounded to whole units before use. Math.Round rounds halves
			// to even, so 10.6 gives 11 and 10.5 gives 10.
			posX = (float)Math.Round(curElement.Data.Text.InputPoint.dxValue);
			posY = (float)Math.Round(curElement.Data.Text.InputPoint.dyValue);
			posY += (float)(1d * height);
			drawPoints[0].X = posX;
			drawPoints[0].Y = posY;
			drawPoints[1].X = posX + text.Length * (float)height;
			drawPoints[1].Y = posY - (float)height;
			blockPoints[0].X = posX;
			blockPoints[0].Y = posY;
			blockPoints[1].X = posX + text.Length * (float)height;
			blockPoints[1].Y = posY - (float)height;

			curBlockMatrix.matDrawing.TransformPoints(drawPoints);
			curBlockMatrix.matBlock.TransformPoints(blockPoints);
			// Only the font height passed to DrawString is multiplied by the Y scale factor. The
			// box height and the bounds use the unscaled height.
			DrawString(layername, drawPoints[0].X + iOffSetX, drawPoints[0].Y + iOffSetY, (float)width, (float)height, (float)height * (float)curBlockMatrix.dScalingFactorY, color, text, (float)angle, fontset);
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, blockPoints);
			return result;
		}

		/// <summary>
		/// Draws MTEXT by splitting each chunk of MTextValues into runs at inline codes. \P starts
		/// a new line. \H&lt;n&gt;x; scales height and width. \C&lt;n&gt;; picks a palette colour.
		/// \F&lt;name&gt;|...; sets the font. { and } group codes, and } resets colour, scale, font
		/// and height. Text between codes builds up in segment. When a backslash or brace arrives
		/// and segment is not empty, the run is drawn with the state in force before that code.
		/// Position, scale and colour state carry across chunks.
		/// </summary>
		public int MakeMultiLineVecText(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			double height = 0d;
			double width = 0d;
			double slant = 0d;
			double angle = 0d;
			double baseHeight = 0d;
			string text = "";
			string textStyle = "";
			string fontset = "";
			string rest = "";
			string segment = "";
			int direction = 0;
			float posX = 0f;
			float posY = 0f;
			float startX = 0f;
			int textColor = 0;
			int color = 0;
			string character = "";
			string code = "";
			bool scaleChanged = false;
			int index = 0;
			int colorIndex = 7;
			bool newLine = false;
			float scale = 1f;
			string fontName = "txt";
			bool firstSegment = true;
			int lineSpacing = 0;
			int lastHeight = 0;
			int lastWidth = 0;
			int dotIndex;

			textStyle = curElement.Data.MText.strTextStyle;
			GetStyleAttribute(ref width, ref slant, ref direction, ref fontset, textStyle);
			GetMultilineTextAttribute(ref textColor, ref angle, ref height, ref width, ref slant);
			// Keeps the style height so that a closing brace can undo any \H scaling applied
			// inside the group.
			baseHeight = height;
			color = GetElementColor(curBlockMatrix);

			posX = (float)Math.Round(curElement.Data.MText.InputPoint.dxValue);
			posY = (float)Math.Round(curElement.Data.MText.InputPoint.dyValue);
			// MTEXT is placed one height below its insertion point, unlike TEXT, which is placed
			// one height above.
			posY -= (float)(1d * height);
			startX = posX;

			PointF[] drawPoints = new PointF[2];
			PointF[] blockPoints = new PointF[2];
			foreach (MTextValue mtextValue in curElement.Data.MText.MTextValues)
			{
				index = 0;
				text = mtextValue.strText;
				while (index != text.Length)
				{
					character = text.Substring(index++, 1);
					// The flush happens before the switch below, so a code never affects the text
					// written before it.
					if ((character == "\\" || character == "{" || character == "}") && segment.Length != 0)
					{
						// A pending \H factor is multiplied in once per flush, so nested \H codes
						// compound. Example: \H2x; on height 2.5 draws 5, and a later \H2x;
						// without a closing brace draws 10.
						if (scaleChanged)
						{
							width *= scale;
							height *= scale;
							scaleChanged = false;
						}
						// The font set is the font name cut just after its first dot, with the dot
						// kept. Example: "arial.ttf" gives "arial." and "txt" stays "txt".
						dotIndex = fontName.IndexOf(".");
						if (dotIndex == -1)
							dotIndex = fontName.Length;
						else
							dotIndex++;
						fontset = fontName.Substring(0, dotIndex);

						// After \P the run starts again at the left edge, one previous height
						// lower in drawing units divided by the Y scale.
						if (newLine)
						{
							posX = startX;
							posY -= (float)Math.Floor(lastHeight / yScale);
							newLine = false;
						}
						else if (!firstSegment)
						{
							posX += (float)Math.Floor(lastWidth / xScale);
							lineSpacing = (int)(height * yScale) + (int)Math.Ceiling(height * yScale / 4.3);
							posY = posY - (float)Math.Floor(lastHeight / yScale) + (float)(lineSpacing / yScale);
						}
						// The run colour comes from the palette entry colorIndex, which replaces
						// the colour GetElementColor returned. Color.FromArgb with three
						// components gives a fully opaque colour.
						color = Color.FromArgb(c_table[colorIndex].iRedno, c_table[colorIndex].iGreenno, c_table[colorIndex].iBlueno).ToArgb();

						drawPoints[0].X = posX;
						drawPoints[0].Y = posY;
						// The bounds box uses the length of the whole chunk, not of the run being
						// drawn.
						drawPoints[1].X = posX + text.Length * (float)height;
						drawPoints[1].Y = posY - (float)height;
						blockPoints[0].X = posX;
						blockPoints[0].Y = posY;
						blockPoints[1].X = posX + text.Length * (float)height;
						blockPoints[1].Y = posY - (float)height;
						curBlockMatrix.matDrawing.TransformPoints(drawPoints);
						DrawString(layername, drawPoints[0].X + iOffSetX, drawPoints[0].Y + iOffSetY, (float)width, (float)height, (float)height * (float)curBlockMatrix.dScalingFactorY, color, segment, (float)angle, fontset);
						lastHeight = (int)height;
						// lastHeight and lastWidth are truncated to integers, so fractional
						// heights shift later runs by whole units only.
						lastWidth = (int)(height * segment.Length);
						segment = "";
						firstSegment = false;
						curBlockMatrix.matBlock.TransformPoints(blockPoints);
						if (lInBlock > 0)
							GetBlockDimensions(ref curBlockMatrix, blockPoints);
					}

					switch (character)
					{
						case "{":
							break;
						// Closing a group resets colour, scale, font and height but not width, so
						// a width scaled by \H inside the group stays scaled.
						case "}":
							colorIndex = 7;
							scale = 1f;
							fontName = "txt";
							height = baseHeight;
							break;
						// The letter after a backslash is consumed here. Letters with no case
						// below are dropped, and their arguments then become ordinary text: "\A1;"
						// adds "1;" to the run.
						case "\\":
							code = text.Substring(index++, 1);
							switch (code)
							{
								case "p":
								case "P":
									newLine = true;
									break;
								case "h":
								case "H":
									// The scale is parsed up to the first 'x' with the current
									// culture's number format, then the loop skips to just past
									// ';'. Without an 'x' the length is -1 and Substring throws,
									// and the rest of the element is abandoned inside DrawObject's
									// catch.
									rest = text.Substring(index);
									scale = (float)double.Parse(rest.Substring(0, rest.IndexOf("x")));
									scaleChanged = true;
									while (code != ";")
										code = text.Substring(index++, 1);
									break;
								case "c":
								case "C":
									rest = text.Substring(index);
									// The colour number runs up to the next ';'. Values of 0 or
									// less, or past the end of the palette, fall back to 7.
									// Example: "\C1;" selects entry 1 and "\C300;" selects 7.
									colorIndex = int.Parse(rest.Substring(0, rest.IndexOf(";")));
									if (colorIndex <= 0 || colorIndex >= c_table.Length)
										colorIndex = 7;
									while (code != ";")
										code = text.Substring(index++, 1);
									break;
								case "f":
								case "F":
									// A font code resets the colour to 7 and rebuilds fontName
									// from every character up to ';'. After '|', a b or i flag and
									// its digit are read and discarded, and c sets the colour as
									// \C does. Example: "\Farial|b1|i0;" leaves fontName "arial".
									colorIndex = 7;
									fontName = "";
									while (code != ";")
									{
										code = text.Substring(index++, 1);
										if (code == ";")
											continue;
										if (code == "|")
										{
											code = text.Substring(index++, 1);
											switch (code)
											{
												case "b":
												case "B":
													// The digit after b or i is read only to step past
													// it. The result is not stored.
													char.GetNumericValue(text.Substring(index++, 1), 0);
													break;
												case "i":
												case "I":
													char.GetNumericValue(text.Substring(index++, 1), 0);
													break;
												case "c":
												case "C":
													rest = text.Substring(index);
													colorIndex = int.Parse(rest.Substring(0, rest.IndexOf(";")));
													if (colorIndex <= 0 || colorIndex >= c_table.Length)
														colorIndex = 7;
													// This inner loop consumes the closing ';', which
													// also ends the outer font loop.
													while (code != ";")
														code = text.Substring(index++, 1);
													break;
											}
										}
										else
										{
											fontName += code;
										}
									}
									break;
							}
							break;
						default:
							// Any other character, including a space, is added to the run waiting
							// to be drawn.
							segment += character;
							break;
					}
				}

				// Draws what is left of the chunk. Here fontset takes the full font name with no
				// dot cut. Width, height and angle are truncated to integers, so a height of 2.5
				// draws as 2. firstSegment is not cleared on this path.
				if (segment.Length != 0)
				{
					if (scaleChanged)
					{
						width *= scale;
						height *= scale;
						scaleChanged = false;
					}
					fontset = fontName;
					if (newLine)
					{
						posX = startX;
						posY -= (float)Math.Floor(lastHeight / yScale);
						newLine = false;
					}
					else if (!firstSegment)
					{
						posX += (float)Math.Floor(lastWidth / xScale);
						lineSpacing = (int)(height * yScale) + (int)Math.Ceiling(height * yScale / 4.3);
						posY = posY - (float)Math.Floor(lastHeight / yScale) + (float)(lineSpacing / yScale);
					}
					color = Color.FromArgb(c_table[colorIndex].iRedno, c_table[colorIndex].iGreenno, c_table[colorIndex].iBlueno).ToArgb();

					drawPoints[0].X = posX;
					drawPoints[0].Y = posY;
					drawPoints[1].X = posX + text.Length * (float)height;
					drawPoints[1].Y = posY - (float)height;
					blockPoints[0].X = posX;
					blockPoints[0].Y = posY;
					blockPoints[1].X = posX + text.Length * (float)height;
					blockPoints[1].Y = posY - (float)height;
					curBlockMatrix.matDrawing.TransformPoints(drawPoints);
					DrawString(layername, drawPoints[0].X + iOffSetX, drawPoints[0].Y + iOffSetY, (int)width, (int)height, (int)height * (float)curBlockMatrix.dScalingFactorY, color, segment, (int)angle, fontset);
					lastHeight = (int)(height * 1d);
					lastWidth = (int)(height * segment.Length);
					segment = "";
					curBlockMatrix.matBlock.TransformPoints(blockPoints);
					if (lInBlock > 0)
						GetBlockDimensions(ref curBlockMatrix, blockPoints);
				}
			}
			return result;
		}

		/// <summary>
		/// Draws POLYLINE and LWPOLYLINE vertices as straight runs, with an arc for each vertex
		/// that has a nonzero dAusbuchtung. Only flags 0, 1, 5 and 128 are handled; any other flag
		/// draws nothing and returns 0. Straight points are multiplied by xScale and yScale,
		/// gathered in pointsX and pointsY, and drawn as one polyline each time an arc interrupts
		/// them and again at the end.
		/// </summary>
		public int MakePline(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			ArrayList xValues = new ArrayList();
			ArrayList yValues = new ArrayList();
			float pointX = 0f;
			float pointY = 0f;
			int flag = 0;
			float midX = 0f;
			float midY = 0f;
			float centerX = 0f;
			float centerY = 0f;
			float startAngle = 0f;
			float endAngle = 0f;
			int vertexIndex = 0;
			int color = GetElementColor(curBlockMatrix);

			flag = curElement.Data.Polyline.iPolylineflg;
			ArrayList vertexList = curElement.Data.Polyline.VertexList;

			Vertex previousVertex, nextVertex;
			ArrayList pointsX, pointsY;
			PointF[] drawPoints, blockPoints;
			Vector halfChord = new Vector();
			Vector bulgeOffset = new Vector();

			if (flag == 1 || flag == 0 || flag == 128 || flag == 5)
			{
				// Flag 5 is handled as flag 1, so both close the outline by repeating the first
				// vertex.
				if (flag == 5)
					flag = 1;
				try
				{
					// An empty vertex list throws here, and the method returns -1 without drawing.
					curVertex = (Vertex)vertexList[vertexIndex];
					if (flag == 1)
					{
						// The first vertex is appended to the element's own list, and the flag is
						// cleared so that drawing the same element again does not append a second
						// copy.
						Vertex closingVertex = curVertex;
						vertexList.Add(closingVertex);
						curElement.Data.Polyline.iPolylineflg = 0;
					}
				}
				catch (Exception)
				{
					return -1;
				}

				pointsX = new ArrayList();
				pointsY = new ArrayList();
				try
				{
					previousVertex = (Vertex)vertexList[vertexIndex];
					curVertex = (Vertex)vertexList[vertexIndex];
					nextVertex = (Vertex)vertexList[vertexIndex + 1];
					vertexIndex++;
					// The loop reads up to one index past the last vertex. That read throws, and
					// the empty catch below ends the walk; the points gathered so far are still
					// drawn after it.
					for (; vertexIndex < vertexList.Count + 1; vertexIndex++)
					{
						// Once any arc appears, flag becomes 0, so every polyline drawn
						// afterwards, including the final one, is open.
						if (curVertex.dAusbuchtung != 0d)
						{
							flag = 0;
							// A run needs at least two points before it is drawn. It is cleared
							// either way so that the arc splits the outline.
							if (pointsX.Count > 1)
							{
								drawPoints = new PointF[pointsX.Count];
								blockPoints = new PointF[pointsX.Count];
								for (int pointIndex = 0; pointIndex < pointsX.Count; pointIndex++)
								{
									drawPoints[pointIndex].X = (float)pointsX[pointIndex];
									drawPoints[pointIndex].Y = (float)pointsY[pointIndex];
									blockPoints[pointIndex].X = (float)pointsX[pointIndex];
									blockPoints[pointIndex].Y = (float)pointsY[pointIndex];
								}
								curBlockMatrix.matDrawing.TransformPoints(drawPoints);
								curBlockMatrix.matBlock.TransformPoints(blockPoints);
								for (int pointIndex = 0; pointIndex < drawPoints.Length; pointIndex++)
								{
									xValues.Add(drawPoints[pointIndex].X + iOffSetX);
									yValues.Add(drawPoints[pointIndex].Y + iOffSetY);
								}
								DrawPolyLine(layername, xValues, yValues, flag, color);
								if (lInBlock > 0)
									GetBlockDimensions(ref curBlockMatrix, blockPoints);
							}
							pointsX.Clear();
							pointsY.Clear();
							xValues.Clear();
							yValues.Clear();

							// Arc segment defined by the bulge of the current vertex
							drawPoints = new PointF[2];
							blockPoints = new PointF[2];
							drawPoints[0].X = (float)previousVertex.Location.dxValue;
							drawPoints[0].Y = (float)previousVertex.Location.dyValue;
							drawPoints[1].X = (float)nextVertex.Location.dxValue;
							drawPoints[1].Y = (float)nextVertex.Location.dyValue;
							curBlockMatrix.matDrawing.TransformPoints(drawPoints);
							previousVertex.Location.dxValue = drawPoints[0].X;
							previousVertex.Location.dyValue = drawPoints[0].Y;
							nextVertex.Location.dxValue = drawPoints[1].X;
							nextVertex.Location.dyValue = drawPoints[1].Y;

							// The arc's middle point lies perpendicular to the chord at its
							// midpoint, at a distance of bulge times half the chord. Example:
							// endpoints (0, 0) and (2, 0) with bulge 1 give half chord (1, 0),
							// offset (0, -1) and arc point (1, -1).
							midX = (float)((previousVertex.Location.dxValue + nextVertex.Location.dxValue) / 2d);
							midY = (float)((previousVertex.Location.dyValue + nextVertex.Location.dyValue) / 2d);
							halfChord.dxValue = nextVertex.Location.dxValue - midX;
							halfChord.dyValue = nextVertex.Location.dyValue - midY;
							bulgeOffset.dxValue = halfChord.dyValue;
							bulgeOffset.dyValue = -halfChord.dxValue;
							bulgeOffset.dxValue = bulgeOffset.dxValue * curVertex.dAusbuchtung;
							bulgeOffset.dyValue = bulgeOffset.dyValue * curVertex.dAusbuchtung;
							midX += (float)bulgeOffset.dxValue;
							midY += (float)bulgeOffset.dyValue;

							float startX = (float)(previousVertex.Location.dxValue * xScale);
							float startY = (float)(previousVertex.Location.dyValue * yScale);
							float arcX = (float)(midX * xScale);
							float arcY = (float)(midY * yScale);
							float endX = (float)(nextVertex.Location.dxValue * xScale);
							float endY = (float)(nextVertex.Location.dyValue * yScale);
							// Solves for the circle through start, arc point and end. A zero
							// determinant means the three points are collinear, and no arc is
							// drawn. Example: (0, 0), (1, -1) and (2, 0) give determinant 2,
							// centre (1, 0) and radius 1.
							float determinant = (arcX - startX) * (endY - startY) - (arcY - startY) * (endX - startX);
							if (determinant != 0f)
							{
								float numeratorX = (arcX * arcX + arcY * arcY - (startX * startX + startY * startY)) * (endY - startY) - (endX * endX + endY * endY - (startX * startX + startY * startY)) * (arcY - startY);
								float numeratorY = (arcX - startX) * (endX * endX + endY * endY - (startX * startX + startY * startY)) - (endX - startX) * (arcX * arcX + arcY * arcY - (startX * startX + startY * startY));
								centerX = numeratorX / (2f * determinant);
								centerY = numeratorY / (2f * determinant);
								float radius = (float)Math.Pow((double)((centerX - arcX) * (centerX - arcX) + (centerY - arcY) * (centerY - arcY)), 0.5);
								// Angles are measured from the +X ray at the centre and negated.
								// In the example the start gives -180 and the end gives 0. A
								// negative bulge swaps start and end to reverse the sweep.
								startAngle = -CalculateAngle(startX, startY, centerX, centerY, centerX + radius, centerY);
								endAngle = -CalculateAngle(endX, endY, centerX, centerY, centerX + radius, centerY);
								if (curVertex.dAusbuchtung < 0d)
									DrawArc(layername, centerX + iOffSetX, centerY + iOffSetY, radius, endAngle, startAngle, color);
								else
									DrawArc(layername, centerX + iOffSetX, centerY + iOffSetY, radius, startAngle, endAngle, color);

								PointF[] boundPoints = new PointF[2];
								boundPoints[0].X = blockPoints[0].X + blockPoints[1].X;
								boundPoints[0].Y = blockPoints[0].Y + blockPoints[1].Y;
								boundPoints[1].X = blockPoints[0].X - blockPoints[1].X;
								boundPoints[1].Y = blockPoints[0].Y - blockPoints[1].Y;
								curBlockMatrix.matBlock.TransformPoints(boundPoints);
								if (lInBlock > 0)
									GetBlockDimensions(ref curBlockMatrix, boundPoints);
							}
							// After an arc the walk jumps ahead one vertex: the arc's far vertex
							// becomes both previous and current. nextVertex changes only while one
							// more vertex exists.
							previousVertex = (Vertex)vertexList[vertexIndex];
							curVertex = (Vertex)vertexList[vertexIndex];
							if (vertexIndex + 1 < vertexList.Count)
								nextVertex = (Vertex)vertexList[vertexIndex + 1];
							vertexIndex++;
						}

						// The current vertex always starts or extends the straight run, including
						// the end vertex of an arc just drawn.
						pointX = (float)(curVertex.Location.dxValue * xScale);
						pointY = (float)(curVertex.Location.dyValue * yScale);
						pointsX.Add(pointX);
						pointsY.Add(pointY);
						if (vertexIndex < vertexList.Count)
						{
							previousVertex = (Vertex)vertexList[vertexIndex - 1];
							curVertex = (Vertex)vertexList[vertexIndex];
							if (vertexIndex < vertexList.Count - 1)
								nextVertex = (Vertex)vertexList[vertexIndex + 1];
						}
					}
				}
				catch (Exception)
				{
				}

				// Draws the last run. The flag is still 0 or 1 unless an arc reset it. A single
				// point is transformed but not drawn, and an empty array leaves the bounds
				// unchanged.
				drawPoints = new PointF[pointsX.Count];
				blockPoints = new PointF[pointsX.Count];
				for (int pointIndex = 0; pointIndex < pointsX.Count; pointIndex++)
				{
					drawPoints[pointIndex].X = (float)pointsX[pointIndex];
					drawPoints[pointIndex].Y = (float)pointsY[pointIndex];
					blockPoints[pointIndex].X = (float)pointsX[pointIndex];
					blockPoints[pointIndex].Y = (float)pointsY[pointIndex];
				}
				if (drawPoints.Length > 0)
				{
					curBlockMatrix.matDrawing.TransformPoints(drawPoints);
					curBlockMatrix.matBlock.TransformPoints(blockPoints);
				}
				for (int pointIndex = 0; pointIndex < drawPoints.Length; pointIndex++)
				{
					xValues.Add(drawPoints[pointIndex].X + iOffSetX);
					yValues.Add(drawPoints[pointIndex].Y + iOffSetY);
				}
				if (drawPoints.Length > 1)
					DrawPolyLine(layername, xValues, yValues, flag, color);
				if (lInBlock > 0)
					GetBlockDimensions(ref curBlockMatrix, blockPoints);
			}
			return result;
		}

		/// <summary>
		/// Returns the signed angle in degrees at B from ray BA to ray BC, in the range -180 to
		/// 180. A dot product near zero is taken as exactly 90 degrees before the sign is applied.
		/// Example: A (0, 0), B (1, 0), C (2, 0) gives dot -1 and cross 0, so pi minus 0, which is
		/// 180. A (0, 1), B (0, 0), C (1, 0) gives dot 0 and cross -1, so -90.
		/// </summary>
		public float CalculateAngle(float ax, float ay, float bx, float by, float cx, float cy)
		{
			float firstX = ax - bx;
			float firstY = ay - by;
			float secondX = cx - bx;
			float secondY = cy - by;
			float dotProduct = firstX * secondX + firstY * secondY;
			float crossProduct = firstX * secondY - firstY * secondX;
			float angle;
			if (Math.Abs(dotProduct) < 0.0001)
				angle = 1.5707964f;
			else
				angle = (float)Math.Abs(Math.Atan((double)(crossProduct / dotProduct)));
			if (dotProduct < 0f)
				angle = 3.1415927f - angle;
			if (crossProduct < 0f)
				angle = -angle;
			angle = angle * 180f / 3.1415927f;
			return angle;
		}

		/// <summary>
		/// Draws an MLINE as one polyline per style element. Each vertex is moved along its miter
		/// direction by the element's first parameter, the second parameter is added to both
		/// coordinates, and the result is multiplied by xScale and yScale and transformed. Nothing
		/// is drawn unless flag bit 1 or bit 2 is set.
		/// </summary>
		public int MakeMline(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			int elementCount = curElement.Data.MLine.iElementCount;
			ArrayList[] linesX = new ArrayList[elementCount];
			ArrayList[] linesY = new ArrayList[elementCount];
			ArrayList fillX = new ArrayList();
			ArrayList fillY = new ArrayList();
			float vertexX, vertexY, pointX, pointY, firstX, firstY;
			string styleName;
			int flags;
			int color = 0;

			styleName = curElement.Data.MLine.strStylename;
			color = GetElementColor(curBlockMatrix);
			flags = curElement.Data.MLine.iFlag;

			float elementX, elementY;
			Vector miter;
			for (int elementIndex = 0; elementIndex < elementCount; elementIndex++)
			{
				linesX[elementIndex] = new ArrayList();
				linesY[elementIndex] = new ArrayList();
			}

			if ((flags & 1) == 1 || (flags & 2) == 2)
			{
				PointF[] drawPoint, blockPoint;
				for (int vertexIndex = 0; vertexIndex < curElement.Data.MLine.iVerticesCount; vertexIndex++)
				{
					drawPoint = new PointF[1];
					blockPoint = new PointF[1];
					curMlineVertex = (MultiLineVertex)curElement.Data.MLine.MultiLineVertexList[vertexIndex];
					vertexX = (float)curMlineVertex.Vertex.dxValue;
					vertexY = (float)curMlineVertex.Vertex.dyValue;
					miter = curMlineVertex.MiterDirectionVector;
					// blockPoint is overwritten for each element, so only the last element's point
					// at each vertex is passed to the bounds.
					for (int elementIndex = 0; elementIndex < elementCount; elementIndex++)
					{
						curMlineElement = (MultiLineElement)curMlineVertex.MultiLineElementList[elementIndex];
						elementX = (float)((vertexX + (miter.dxValue * curMlineElement.dParameter[0] + curMlineElement.dParameter[1])) * xScale);
						elementY = (float)((vertexY + (miter.dyValue * curMlineElement.dParameter[0] + curMlineElement.dParameter[1])) * yScale);
						drawPoint[0].X = elementX;
						drawPoint[0].Y = elementY;
						blockPoint[0].X = elementX;
						blockPoint[0].Y = elementY;
						curBlockMatrix.matDrawing.TransformPoints(drawPoint);
						linesX[elementIndex].Add(drawPoint[0].X + iOffSetX);
						linesY[elementIndex].Add(drawPoint[0].Y + iOffSetY);
					}
					curBlockMatrix.matBlock.TransformPoints(blockPoint);
					if (lInBlock > 0)
						GetBlockDimensions(ref curBlockMatrix, blockPoint);
				}

				int lineColor = color;
				int fillColor = color;
				int pointIndex = 0;
				// With a filled style, the fill outline runs forward along element 0, back along
				// the last element, and then to the first point again. Example: three vertices
				// give the seven points e0[0], e0[1], e0[2], eL[2], eL[1], eL[0] and e0[0].
				if (MlineStyleFill(styleName, ref fillColor))
				{
					// Outline: along the first element, back along the last one
					firstX = (float)linesX[0][pointIndex];
					firstY = (float)linesY[0][pointIndex];
					pointX = firstX;
					pointY = firstY;
					while (pointIndex != linesX[0].Count)
					{
						fillX.Add(pointX);
						fillY.Add(pointY);
						pointIndex++;
						if (pointIndex == linesX[0].Count)
							break;
						pointX = (float)linesX[0][pointIndex];
						pointY = (float)linesY[0][pointIndex];
					}
					do
					{
						pointIndex--;
						pointX = (float)linesX[elementCount - 1][pointIndex];
						pointY = (float)linesY[elementCount - 1][pointIndex];
						fillX.Add(pointX);
						fillY.Add(pointY);
					} while (pointIndex != 0);
					fillX.Add(firstX);
					fillY.Add(firstY);
					DrawSolid(layername, fillX, fillY, fillColor);
				}

				// The element lines are drawn after the fill, as open polylines in the element
				// colour. The fill uses the style's colour.
				for (int elementIndex = 0; elementIndex < elementCount; elementIndex++)
					DrawPolyLine(layername, linesX[elementIndex], linesY[elementIndex], 0, lineColor);
			}
			return result;
		}

		/// <summary>
		/// Looks in the first MLINESTYLE table for the first entry with this style name and fill
		/// bit 1 set, and returns its fill RGB. The search stops after that table. On false,
		/// lfillrgbcolor keeps the caller's value.
		/// </summary>
		public bool MlineStyleFill(string mlinestylename, ref int lfillrgbcolor)
		{
			for (int tableIndex = 0; tableIndex != listTableNodes.Count; tableIndex++)
			{
				tablescur = listTableNodes[tableIndex];
				if (tablescur.strTablename == "MLINESTYLE")
				{
					int entryIndex = 0;
					while (entryIndex != tablescur.TableEntrySetList.Count)
					{
						curtable = (TableEntrySet)tablescur.TableEntrySetList[entryIndex++];
						if (curtable.Entry.Mlinestyle.strStylename == mlinestylename && (curtable.Entry.Mlinestyle.iFlag & 1) == 1)
						{
							lfillrgbcolor = curtable.Entry.Mlinestyle.iFillRgbColor;
							return true;
						}
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Draws an ARC. The centre is multiplied by xScale and yScale and then transformed, and
		/// the radius is multiplied by the absolute X scale factor. Example: radius 3 with scale
		/// factor -2 draws radius 6. The bounds come from matBlock before the drawing transform is
		/// applied.
		/// </summary>
		public int MakeArc(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			float centerX, centerY, radius, startAngle, endAngle;
			PointF[] drawPoints = new PointF[2];
			PointF[] blockPoints = new PointF[2];
			int color = GetElementColor(curBlockMatrix);

			centerX = (float)(curElement.Data.Arc.Center.dxValue * xScale);
			centerY = (float)(curElement.Data.Arc.Center.dyValue * yScale);
			radius = (float)curElement.Data.Arc.dRadius;
			if (curBlockMatrix.dScalingFactorX < 0d)
				radius *= -(float)curBlockMatrix.dScalingFactorX;
			else
				radius *= (float)curBlockMatrix.dScalingFactorX;
			startAngle = (float)curElement.Data.Arc.dStartAngle;
			endAngle = (float)curElement.Data.Arc.dEndAngle;

			drawPoints[0].X = centerX;
			drawPoints[0].Y = centerY;
			drawPoints[1].X = (float)curElement.Data.Arc.dRadius;
			drawPoints[1].Y = (float)curElement.Data.Arc.dRadius;
			blockPoints[0].X = centerX;
			blockPoints[0].Y = centerY;
			blockPoints[1].X = (float)curElement.Data.Arc.dRadius;
			blockPoints[1].Y = (float)curElement.Data.Arc.dRadius;

			curBlockMatrix.matBlock.TransformPoints(blockPoints);
			PointF[] boundPoints = new PointF[2];
			boundPoints[0].X = blockPoints[0].X + blockPoints[1].X;
			boundPoints[0].Y = blockPoints[0].Y + blockPoints[1].Y;
			boundPoints[1].X = blockPoints[0].X - blockPoints[1].X;
			boundPoints[1].Y = blockPoints[0].Y - blockPoints[1].Y;
			if (lInBlock > 0)
				GetBlockDimensions(ref curBlockMatrix, boundPoints);

			curBlockMatrix.matDrawing.TransformPoints(drawPoints);
			// A positive X scale only turns the arc by the block rotation. A zero or negative
			// scale mirrors it: the angles are swapped, negated and turned by 180. Example: an arc
			// from 0 to 90 with rotation 0 becomes 90 to 180.
			if (curBlockMatrix.dScalingFactorX > 0d)
				DrawArc(layername, drawPoints[0].X + iOffSetX, drawPoints[0].Y + iOffSetY, radius, startAngle + (float)curBlockMatrix.dAngleOfRotation, endAngle + (float)curBlockMatrix.dAngleOfRotation, color);
			else
				DrawArc(layername, drawPoints[0].X + iOffSetX, drawPoints[0].Y + iOffSetY, radius, -endAngle + (float)curBlockMatrix.dAngleOfRotation + 180f, -startAngle + (float)curBlockMatrix.dAngleOfRotation + 180f, color);
			return result;
		}

		/// <summary>
		/// Draws nothing and reports 0, so 3DLINE elements are accepted and skipped.
		/// </summary>
		private int Make3dLine(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			return 0;
		}

		/// <summary>
		/// Expands an INSERT by drawing every element of the named block through matrices extended
		/// by the insert's position, scale and rotation. The insert point is multiplied by xScale
		/// and yScale. The total scale is the outer xScale times the insert's own factor. A name
		/// containing a character rejected by IsValidDrawingBlock returns 0 without drawing. A
		/// block that is not found, or one already being expanded, returns -1.
		/// </summary>
		public int MakeSymbol(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername, ref int elementCountInBlock)
		{
			int result = 0;
			float insertX, insertY, angle;
			string blockName;
			double scaleX, scaleY, totalScaleX, totalScaleY;
			MatrixStructure attribMatrix = new MatrixStructure();
			string blockLayer;
			DXFElement insertElement = curElement;
			ArrayList outerAttribs = listAttribs;

			insertX = (float)(curElement.Data.Insert.InputPoint.dxValue * xScale);
			insertY = (float)(curElement.Data.Insert.InputPoint.dyValue * yScale);
			angle = (float)curElement.Data.Insert.dTurnAngle;
			scaleX = curElement.Data.Insert.dXSizeFactor;
			scaleY = curElement.Data.Insert.dYSizeFactor;
			blockName = curElement.Data.Insert.strBlockName;
			if (!IsValidDrawingBlock(blockName))
				return result;
			// A block that is already being expanded further up is not inserted again
			if (activeBlockNames.Contains(blockName))
				return -1;

			// attribMatrix copies the outer state before this insert's transforms are added, and
			// Clone gives it its own drawing matrix. Attribute positions therefore get only the
			// outer transform. Its matBlock stays a new identity matrix, and its bounds start at
			// the sentinels and are merged back below.
			if (curElement.Data.Insert.Attriblist.Count > 0)
			{
				listAttribs = curElement.Data.Insert.Attriblist;
				attribMatrix.dAngleOfRotation = curBlockMatrix.dAngleOfRotation;
				attribMatrix.matDrawing = curBlockMatrix.matDrawing.Clone();
				attribMatrix.dMaxX = curBlockMatrix.dMaxX;
				attribMatrix.dMaxY = curBlockMatrix.dMaxY;
				attribMatrix.dMinX = curBlockMatrix.dMinX;
				attribMatrix.dMinY = curBlockMatrix.dMinY;
				attribMatrix.iRgbColorNumber = curBlockMatrix.iRgbColorNumber;
				attribMatrix.dScalingFactorX = curBlockMatrix.dScalingFactorX;
				attribMatrix.dScalingFactorY = curBlockMatrix.dScalingFactorY;
			}
			else
				listAttribs = new ArrayList();
			// Angle and scale are stacked onto the shared state now, and every later return path
			// divides or subtracts them out again.
			curBlockMatrix.dAngleOfRotation += angle;
			curBlockMatrix.dScalingFactorX = curBlockMatrix.dScalingFactorX * scaleX;
			curBlockMatrix.dScalingFactorY = curBlockMatrix.dScalingFactorY * scaleY;

			BlockNode insertBlock;
			int blockIndex = 0;
			int elementIndex = 0;
			curBlock = listBlockNodes[blockIndex];
			curElement = (DXFElement)curBlock.ElementNodeList[elementIndex];
			// Scans blocks in list order and compares each header's strBlockName; the first match
			// wins. Element 0 of every block is read, so each block needs its header in place.
			while (blockIndex != listBlockNodes.Count && blockName != curElement.Data.Block.strBlockName)
			{
				blockIndex++;
				if (blockIndex == listBlockNodes.Count)
				{
					curElement = insertElement;
					break;
				}
				curBlock = listBlockNodes[blockIndex];
				curElement = (DXFElement)curBlock.ElementNodeList[elementIndex];
			}
			insertBlock = curBlock;
			// Not found: every change made so far is undone before returning -1.
			if (blockIndex == listBlockNodes.Count)
			{
				curElement = insertElement;
				curBlockMatrix.dAngleOfRotation -= angle;
				curBlockMatrix.dScalingFactorX /= scaleX;
				curBlockMatrix.dScalingFactorY /= scaleY;
				listAttribs = outerAttribs;
				return -1;
			}

			// The count includes the header element.
			elementCountInBlock = elementCountInBlock + curBlock.ElementNodeList.Count;
			// Only block flags 0, 1 and 2 are expanded. Other flags draw nothing, and the else
			// branch at the end undoes the angle and scale.
			if (curElement.Data.Block.iBlockflags == 0 || curElement.Data.Block.iBlockflags == 1 || curElement.Data.Block.iBlockflags == 2)
			{
				blockLayer = layername;
				totalScaleX = xScale * scaleX;
				totalScaleY = yScale * scaleY;

				// System.Drawing matrices prepend by default, so a block point is rotated first,
				// then scaled, then translated, and only then passed through the outer transform.
				// A mirrored insert with a nonzero angle rotates by 360 - angle instead.
				curBlockMatrix.matDrawing.Translate(insertX, insertY);
				curBlockMatrix.matDrawing.Scale((float)totalScaleX, (float)totalScaleY);
				if (angle != 0f && scaleX < 0d)
					curBlockMatrix.matDrawing.Rotate(360f - angle);
				else
					curBlockMatrix.matDrawing.Rotate(angle);

				if (lInBlock > 0)
				{
					curBlockMatrix.matBlock.Translate(insertX, insertY);
					curBlockMatrix.matBlock.Scale((float)totalScaleX, (float)totalScaleY);
					// In the mirrored case, angle itself becomes 360 - angle here, and the undo
					// steps, the dAngleOfRotation subtraction and dAngleOfRotationForArc all use
					// that changed value.
					if (angle != 0f && scaleX < 0d)
					{
						curBlockMatrix.matBlock.Rotate(360f - angle);
						angle = 360f - angle;
					}
					else
					{
						curBlockMatrix.matBlock.Rotate(angle);
					}
					curBlockMatrix.dAngleOfRotationForArc += angle;
				}

				elementIndex++;
				// Elements start at index 1, after the header. A block holding only its header is
				// not walked, so its name is never pushed.
				if (curBlock.ElementNodeList.Count > 1)
				{
					// Raising lInBlock makes the nested Make methods record bounds through
					// matBlock. It is lowered again once the walk ends.
					lInBlock++;
					curElement = (DXFElement)curBlock.ElementNodeList[elementIndex];
					activeBlockNames.Add(blockName);
					try
					{
						while (elementIndex != curBlock.ElementNodeList.Count)
						{
							// ATTDEF elements are drawn with attribMatrix so that attribute text
							// skips this insert's transforms. All other elements use the
							// transformed curBlockMatrix.
							if (curElement.strElemName != "ATTDEF")
								DrawObject(curBlockMatrix, lInBlock, xScale, yScale, blockLayer, insertX, insertY, ref elementCountInBlock);
							else
								DrawObject(attribMatrix, lInBlock, xScale, yScale, blockLayer, insertX, insertY, ref elementCountInBlock);
							// A nested INSERT changes curBlock, so it is reset to this block
							// before the next element is read.
							curBlock = insertBlock;
							elementIndex++;
							if (elementIndex >= curBlock.ElementNodeList.Count)
								break;
							curElement = (DXFElement)curBlock.ElementNodeList[elementIndex];
						}
					}
					finally
					{
						activeBlockNames.RemoveAt(activeBlockNames.Count - 1);
					}
					lInBlock--;
				}

				// Nested calls moved curElement through the block's elements, so the INSERT
				// element is put back for DrawObject's caller.
				curElement = insertElement;
				// The insert transforms are undone in reverse order (rotate, then scale, then
				// translate), so the shared matrices return to their state before this insert.
				// Sibling elements and the caller depend on that state. This step undoes the same
				// rotation that was applied above.
				curBlockMatrix.matDrawing.Rotate(lInBlock == 0 && scaleX < 0d ? angle : -angle);
				curBlockMatrix.matDrawing.Scale((float)(1d / totalScaleX), (float)(1d / totalScaleY));
				curBlockMatrix.matDrawing.Translate(-insertX, -insertY);
				// lInBlock is back to its value on entry here, so matBlock is undone exactly when
				// it was changed.
				if (lInBlock > 0)
				{
					curBlockMatrix.matBlock.Rotate(-angle);
					curBlockMatrix.matBlock.Scale((float)(1d / totalScaleX), (float)(1d / totalScaleY));
					curBlockMatrix.matBlock.Translate(-insertX, -insertY);
				}
				// This divides out the insert's own scale, which the entry step multiplied in.
				// With scaleX 2, the value goes 1 to 2 and back to 1.
				curBlockMatrix.dScalingFactorX /= scaleX;
				curBlockMatrix.dScalingFactorY /= scaleY;
				// Uses angle as it stands now, which the mirrored branch may have changed.
				curBlockMatrix.dAngleOfRotation -= angle;

				PointF[] boundPoints = new PointF[2];
				// listAttribs is still this insert's list here, so this branch runs only when the
				// INSERT carried attributes. A side still holding its float.MinValue or
				// float.MaxValue sentinel takes the attribute bound directly; otherwise the wider
				// of the two is kept.
				if (listAttribs.Count != 0)
				{
					if (curBlockMatrix.dMaxX != float.MinValue)
					{
						if (curBlockMatrix.dMaxX < attribMatrix.dMaxX)
							curBlockMatrix.dMaxX = attribMatrix.dMaxX;
					}
					else
						curBlockMatrix.dMaxX = attribMatrix.dMaxX;

					if (curBlockMatrix.dMaxY != float.MinValue)
					{
						if (curBlockMatrix.dMaxY < attribMatrix.dMaxY)
							curBlockMatrix.dMaxY = attribMatrix.dMaxY;
					}
					else
						curBlockMatrix.dMaxY = attribMatrix.dMaxY;

					if (curBlockMatrix.dMinX != float.MaxValue)
					{
						if (curBlockMatrix.dMinX > attribMatrix.dMinX)
							curBlockMatrix.dMinX = attribMatrix.dMinX;
					}
					else
						curBlockMatrix.dMinX = attribMatrix.dMinX;

					if (curBlockMatrix.dMinY != float.MaxValue)
					{
						if (curBlockMatrix.dMinY > attribMatrix.dMinY)
							curBlockMatrix.dMinY = attribMatrix.dMinY;
					}
					else
						curBlockMatrix.dMinY = attribMatrix.dMinY;
				}
				// curBlockMatrix's bounds accumulate over every element drawn through this matrix,
				// so the header receives the running totals, sentinels included when nothing was
				// measured.
				boundPoints[0].X = (float)curBlockMatrix.dMaxX;
				boundPoints[0].Y = (float)curBlockMatrix.dMaxY;
				boundPoints[1].X = (float)curBlockMatrix.dMinX;
				boundPoints[1].Y = (float)curBlockMatrix.dMinY;
				((DXFElement)curBlock.ElementNodeList[0]).Data.Block.dMaxX = boundPoints[0].X;
				((DXFElement)curBlock.ElementNodeList[0]).Data.Block.dMinX = boundPoints[1].X;
				((DXFElement)curBlock.ElementNodeList[0]).Data.Block.dMaxY = boundPoints[0].Y;
				((DXFElement)curBlock.ElementNodeList[0]).Data.Block.dMinY = boundPoints[1].Y;
			}
			else
			{
				curBlockMatrix.dAngleOfRotation -= angle;
				curBlockMatrix.dScalingFactorX /= scaleX;
				curBlockMatrix.dScalingFactorY /= scaleY;
			}
			listAttribs = outerAttribs;
			return result;
		}

		/// <summary>
		/// Finds the first STYLE table, then the first entry whose name matches textstyle ignoring
		/// case. The first reference argument receives the width factor, the second the slant
		/// angle, then the flags and the font set. When nothing matches, the arguments keep their
		/// values. The result is always 0.
		/// </summary>
		public int GetStyleAttribute(ref double textslant, ref double textwidth, ref int direction, ref string fontset, string textstyle)
		{
			bool found = false;
			for (int tableIndex = 0; tableIndex < listTableNodes.Count; tableIndex++)
			{
				tablescur = listTableNodes[tableIndex];
				if (tablescur.strTablename == "STYLE")
				{
					found = true;
					break;
				}
			}
			if (found)
			{
				for (int entryIndex = 0; entryIndex < tablescur.TableEntrySetList.Count; entryIndex++)
				{
					curtable = (TableEntrySet)tablescur.TableEntrySetList[entryIndex];
					if (curtable.Entry.Style.strTablename.ToUpper() == textstyle.ToUpper())
					{
						textslant = curtable.Entry.Style.dWidthFactor;
						textwidth = curtable.Entry.Style.dSlantAngle;
						direction = curtable.Entry.Style.iTabEntryFlgs;
						fontset = curtable.Entry.Style.strFontset;
						break;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Loads TEXT angle, height and slant from curElement and multiplies the width already
		/// passed in by the relative X factor. Example: style width factor 0.8 and relative factor
		/// 1.25 give 1.0. A width left at 0 stays 0.
		/// </summary>
		public int GetTextAttribute(ref int color, ref double textangle, ref double textheight, ref double textwidth, ref double textslant)
		{
			color = curElement.iRgbColorNumber;
			textangle = curElement.Data.Text.dTurnangle;
			textheight = curElement.Data.Text.dHeight;
			textwidth = textwidth * curElement.Data.Text.dRelXFactor;
			textslant = curElement.Data.Text.dSlantAngle;
			return 0;
		}

		/// <summary>
		/// The same as GetTextAttribute for MTEXT, except that width is multiplied by the reference
		/// rectangle width instead of a relative factor.
		/// </summary>
		public int GetMultilineTextAttribute(ref int color, ref double textangle, ref double textheight, ref double textwidth, ref double textslant)
		{
			color = curElement.iRgbColorNumber;
			textangle = curElement.Data.MText.dTurnAngle;
			textheight = curElement.Data.MText.dHeight;
			textwidth = textwidth * curElement.Data.MText.dRefRectWidth;
			textslant = curElement.Data.MText.dSlantAngle;
			return 0;
		}

		/// <summary>
		/// For 256, returns the RGB of the first entry in the first LAYER table whose name equals
		/// curElement.strLayerName exactly, case included. For 0, returns the RGB of the current
		/// block's header. Any other number, a missing table or an unmatched layer gives 0.
		/// </summary>
		public int GetColor(int colnumber, string layername)
		{
			if (colnumber == COLORLAYER)
			{
				bool found = false;
				for (int tableIndex = 0; tableIndex < listTableNodes.Count; tableIndex++)
				{
					tablescur = listTableNodes[tableIndex];
					if (tablescur.strTablename == "LAYER")
					{
						found = true;
						break;
					}
				}
				if (found)
				{
					for (int entryIndex = 0; entryIndex < tablescur.TableEntrySetList.Count; entryIndex++)
					{
						curtable = (TableEntrySet)tablescur.TableEntrySetList[entryIndex];
						if (curtable.Entry.Layer.strTablename == curElement.strLayerName)
							return curtable.Entry.Layer.iRgbColorNumber;
					}
				}
			}
			else if (colnumber == COLORBLOCK)
			{
				return ((DXFElement)curBlock.ElementNodeList[0]).iRgbColorNumber;
			}
			return 0;
		}

		/// <summary>
		/// Accepts any name without the listed characters, including an empty name.
		/// </summary>
		public bool IsValidDrawingBlock(string strBlockName)
		{
			char[] invalidChars = new char[] { '<', '>', '/', '\\', '"', ':', '?', '*', '|', ',', '=', '\'' };
			if (strBlockName.IndexOfAny(invalidChars) != -1)
				return false;
			return true;
		}

		/// <summary>
		/// Takes the min and max of the given points and widens the matrix bounds only where they
		/// reach further. Example: bounds 0 to 5 and points with X 3 and 8 give 0 to 8. An empty
		/// array leaves min at float.MaxValue and max at float.MinValue, so nothing changes.
		/// </summary>
		public void GetBlockDimensions(ref MatrixStructure curBlockMatrix, PointF[] pointsBoundArray)
		{
			float minX = float.MaxValue;
			float minY = float.MaxValue;
			float maxX = float.MinValue;
			float maxY = float.MinValue;
			for (int index = 0; index < pointsBoundArray.Length; index++)
			{
				minX = Math.Min(minX, pointsBoundArray[index].X);
				maxX = Math.Max(maxX, pointsBoundArray[index].X);
				minY = Math.Min(minY, pointsBoundArray[index].Y);
				maxY = Math.Max(maxY, pointsBoundArray[index].Y);
			}
			if ((float)curBlockMatrix.dMinX > minX)
				curBlockMatrix.dMinX = minX;
			if ((float)curBlockMatrix.dMinY > minY)
				curBlockMatrix.dMinY = minY;
			if ((float)curBlockMatrix.dMaxX < maxX)
				curBlockMatrix.dMaxX = maxX;
			if ((float)curBlockMatrix.dMaxY < maxY)
				curBlockMatrix.dMaxY = maxY;
		}

		/// <summary>
		/// Transform and bounds state shared by reference across a drawing walk. Every Make method
		/// called with the same instance changes its bounds, and MakeSymbol changes its matrices,
		/// angle and scale and undoes the transforms before returning.
		/// </summary>
		public class MatrixStructure
		{
			/// <summary>
			/// Maps element coordinates to drawing coordinates, before iOffSetX and iOffSetY are
			/// added.
			/// </summary>
			public Matrix matDrawing;
			/// <summary>
			/// Maps element coordinates into the space where block bounds are measured. MakeSymbol
			/// changes it only while lInBlock is above zero.
			/// </summary>
			public Matrix matBlock;
			/// <summary>
			/// Sum of the insert angles in effect, in degrees. Text, attribute and arc drawing add
			/// it, because the matrix turns only their anchor points.
			/// </summary>
			public double dAngleOfRotation;
			/// <summary>
			/// Product of the nested insert scale factors, starting at 1. Radii and font heights
			/// are multiplied by it, and a negative X value marks a mirrored insert.
			/// </summary>
			public double dScalingFactorX;
			public double dScalingFactorY;
			/// <summary>
			/// MakeSymbol adds the insert angle to it while inside a block and does not subtract it
			/// again.
			/// </summary>
			public double dAngleOfRotationForArc;
			/// <summary>
			/// Starts at the opposite float extremes so that the first measured point sets each
			/// side. MakeSymbol treats a side still at its start value as unset.
			/// </summary>
			public double dMaxX;
			public double dMinX;
			public double dMaxY;
			public double dMinY;
			/// <summary>
			/// -1 means no block colour override. Any other value replaces the element colour in
			/// GetElementColor unless the element is not coloured by layer.
			/// </summary>
			public int iRgbColorNumber;

			public MatrixStructure()
			{
				matDrawing = new Matrix();
				matBlock = new Matrix();
				dAngleOfRotation = 0d;
				dScalingFactorX = 1d;
				dScalingFactorY = 1d;
				dMaxX = float.MinValue;
				dMinX = float.MaxValue;
				dMaxY = float.MinValue;
				dMinY = float.MaxValue;
				iRgbColorNumber = -1;
			}
		}

		/// <summary>
		/// A snapshot of one drawn attribute for the preview: transformed position before offsets,
		/// sizes, colour, text, angle and font set. Bold, italic and underline are always false
		/// when MakeAttdef fills it.
		/// </summary>
		public struct AttribValue
		{
			public float fX_Pos;
			public float fY_Pos;
			public float fWidth;
			public float fHeight;
			public float fFontHeight;
			public int iColor;
			public string strVal;
			public float fAngle;
			public string strFontset;
			public bool bBold;
			public bool bItalic;
			public bool bUnderline;
		}
	}
}

/*
 * Turns the text of one numeric DXF group into a double and writes it into whichever record the
 * parser is filling. The target is picked by the group code first and by the parser's status
 * second. The records live in fields the partial class shares: curHeaderNode, curElement,
 * curVertex, curAttrib, curMlineVertex, curMlineElement and curtable, along with the block base
 * values and the two dimension rectangles. Other parts of the parser must set status and point
 * those fields at the right record before each value arrives. Some values also trigger work:
 * Vertex_Fun runs for vertex and lightweight polyline coordinates, and the MLINE and MLINE style
 * helpers append a new record before its first value is stored.
 */
using System;

namespace DXFImport
{
  public partial class DXFParser
  {
    /// <summary>
    /// Parses one numeric group value and stores it in the record that the parser state points at.
    /// It returns -1 if the text is not a number and 0 otherwise. Group codes 10-17, 20-27 and
    /// 30-37 carry the X, Y and Z of up to eight points. Codes 38-59 carry sizes, factors and
    /// angles. Any group or state without a case is read and then dropped.
    /// </summary>
    public int ReadFloat1(int group, string buffer)
		{
			// dValue keeps this 0 only until the parse. Every path that reaches the switch below
			// has already overwritten it with the parsed number.
			double dValue = 0;

			int iResult = 0;

			// Only the parse sits inside the try. A null buffer or text such as "abc" ends here
			// with -1. An exception thrown later while storing, for example from an array index,
			// is not caught here and goes on to the caller. The default number style for
			// double.Parse accepts surrounding white space and thousands separators, so " 1,250.5
			// " parses as 1250.5.
			try
			{
				// InvariantCulture makes "1.5" parse the same on every system locale. A
				// comma-decimal locale would otherwise misread it or throw.
				dValue = double.Parse(buffer, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			catch(System.Exception)
			{
        // The caller gets -1 and nothing is stored, so the parser state stays as it was before
        // this group.
        return -1;
			}
			// The outer switch picks the field by group code, and each inner switch picks the
			// record by status. Codes n, n+10 and n+20 fill the X, Y and Z of the same field: 12,
			// 22 and 32 together give a trace its ThirdEdge. Codes 18, 19, 28 and 29 have no case
			// of their own and fall to default.
			switch(group)
			{
				case 10:
					// status is the parser state shared with the rest of the class. The same group
					// 10 value becomes a line start, a circle center, a header point or a table
					// point depending only on the value status holds here.
					switch(status)
					{
						case states.INHEADER:
							// Every header point keeps its X in the node whatever the variable is,
							// before the name checks decide whether a dimension rectangle takes it
							// as well. For example, $EXTMIN with X -5 leaves -5 both in the node
							// and in m_drawingDimension.dxMin.
							curHeaderNode.Data.Coordinates.dxValue = dValue;
							// The header variable name must already be set in curHeaderNode when
							// its group 10 arrives. $LIMMIN and $LIMMAX fill the total dimension,
							// and $EXTMIN and $EXTMAX fill the drawing dimension. The other header
							// points are stored only in the node.
							if(string.Compare(curHeaderNode.strVarName, "$LIMMIN") == 0)
								m_totalDimension.dxMin = dValue;
							else if(string.Compare(curHeaderNode.strVarName, "$LIMMAX") == 0)
								m_totalDimension.dxMax = dValue;
							else if(string.Compare(curHeaderNode.strVarName, "$EXTMIN") == 0)
								m_drawingDimension.dxMin = dValue;
							else if(string.Compare(curHeaderNode.strVarName, "$EXTMAX") == 0)
								m_drawingDimension.dxMax = dValue;
							break;
						case states.INBLOCK:
							curElement.Data.Block.BlockBasePoint.dxValue = 0;
							// The block base is kept in the parser, and the block's own stored
							// base point is set to 0. Every INB* state below subtracts
							// curBlockBaseX, so the base must be read before the block's entities.
							// For example, base X 100 and a line start X 130 give
							// StartPoint.dxValue 30.
							curBlockBaseX = dValue;
							// The block's own extent min takes the absolute base. A base X of 100
							// leaves dxMin at 100, while BlockBasePoint.dxValue stays 0.
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INBLINE:
							// The stored point is relative to the block base, but
							// elementCoordinates keeps the absolute file value. With base X 100
							// and a value of 130, the point holds 30 and dxMin holds 130.
							curElement.Data.Line.StartPoint.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INELINE:
							// Entities outside a block (INE* states) keep the file value unchanged
							// in both the point and the extents.
							curElement.Data.Line.StartPoint.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INBPOINT:
							curElement.Data.Point.Point.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INEPOINT:
							curElement.Data.Point.Point.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						// For a circle the extent min is just the center X as read. The radius
						// from group 40 is not applied to elementCoordinates by this method.
						case states.INBCIRCLE:
							curElement.Data.Circle.Center.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INECIRCLE:
							curElement.Data.Circle.Center.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INBELLIPSE:
							curElement.Data.Ellipse.Center.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INEELLIPSE:
							curElement.Data.Ellipse.Center.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INBARC:
							curElement.Data.Arc.Center.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INEARC:
							curElement.Data.Arc.Center.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						// For traces, and in the same way for solids and 3D faces, only FirstEdge
						// and SecondEdge feed the extents. The third and fourth edges under groups
						// 12 and 13 leave elementCoordinates as it is.
						case states.INBTRACE:
							curElement.Data.Trace.FirstEdge.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INETRACE:
							curElement.Data.Trace.FirstEdge.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.FirstEdge.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INESOLID:
							curElement.Data.Solid.FirstEdge.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						// Text, MText and shapes all keep their first point in InputPoint. Text
						// and MText take an extent max from Ausrichtpunkt under group 11, but
						// shapes have no group 11 case, so a shape only ever sets dxMin and dyMin.
						case states.INBTEXT:
							curElement.Data.Text.InputPoint.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INETEXT:
							curElement.Data.Text.InputPoint.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INBMTEXT:
							curElement.Data.MText.InputPoint.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INEMTEXT:
							curElement.Data.MText.InputPoint.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INBSHAPE:
							curElement.Data.Shape.InputPoint.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INESHAPE:
							curElement.Data.Shape.InputPoint.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						// Vertices write to curVertex and leave elementCoordinates alone. A
						// polyline's extents therefore come only from PolyCoord under its own
						// polyline state.
						case states.INBVERTEX:
							curVertex.Location.dxValue = dValue-curBlockBaseX;
							break;
						case states.INEVERTEX:
							curVertex.Location.dxValue = dValue;
							break;
						// The insert point goes into the Insert data of curElement, relative to
						// the block base when the insert sits inside a block. Its scale factors
						// and spacing arrive later under groups 41 to 45.
						case states.INBINSERT:
							curElement.Data.Insert.InputPoint.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INEINSERT:
							curElement.Data.Insert.InputPoint.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INBATTDEF:
							curElement.Data.Attdef.Position.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INEATTDEF:
							curElement.Data.Attdef.Position.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						// Attributes are held in curAttrib, which is a separate record from
						// curElement. Like vertices, they store their position without touching
						// any extent.
						case states.INBATTRIB:
							curAttrib.Position.dxValue = dValue-curBlockBaseX;
							break;
						case states.INEATTRIB:
							curAttrib.Position.dxValue = dValue;
							break;
						// Dline3 is handled just like Line: StartPoint sets the extent min here,
						// and EndPoint sets the extent max under group 11.
						case states.INB3DLINE:
							curElement.Data.Dline3.StartPoint.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INE3DLINE:
							curElement.Data.Dline3.StartPoint.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.FirstEdge.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.FirstEdge.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						// Table entries under INDVIEW, INDVPORT and INDUCS write to
						// curtable.Entry. Their values are stored as read: no block base is
						// subtracted and no extent is set.
						case states.INDVIEW:
							curtable.Entry.View.Sectioncenter.dxValue = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Ecke_li_u.dxValue = dValue;
							break;
						// A UCS entry gets Ursprung from groups 10, 20 and 30, X_direction from
						// 11, 21 and 31, and Y_direction from 12, 22 and 32. All of them are
						// stored as read.
						case states.INDUCS:
							curtable.Entry.Ucs.Ursprung.dxValue = dValue;
							break;
						// PolyCoord is a single point on the polyline record itself. Each vertex
						// position goes to curVertex under the vertex states instead.
						case states.INBPOLYLINE:
							curElement.Data.Polyline.PolyCoord.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						case states.INEPOLYLINE:
							curElement.Data.Polyline.PolyCoord.dxValue = dValue;
							curElement.elementCoordinates.dxMin = dValue;
							break;
						// Lightweight polylines put each X straight into curVertex, and the vertex
						// is handed on only when its group 20 arrives. A second group 10 that
						// comes before any group 20 therefore overwrites the first X.
						case states.INBLWPOLYLINE:
							curVertex.Location.dxValue = dValue-curBlockBaseX;
							break;
						case states.INELWPOLYLINE:
							curVertex.Location.dxValue = dValue;
							break;
					}
					break;
				case 11:
					switch(status)
					{
						// A dimension's group 11 is read and then dropped. This method keeps no
						// dimension point for any of the groups 11 to 16, 21 to 26 or 31 to 36.
						case states.INEDIMENSION:
							break;
						// MajorAxisEndPoint is stored as read even inside a block: the block base
						// is not subtracted, unlike the ellipse center under group 10.
						case states.INBELLIPSE:
							curElement.Data.Ellipse.MajorAxisEndPoint.dxValue = dValue;
							// Group 11 sets the max extent from the second point, as group 10 set
							// the min from the first.
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INEELLIPSE:
							curElement.Data.Ellipse.MajorAxisEndPoint.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INBLINE:
							// Because dxMin and dxMax are simply the first and second points as
							// read, they are not put in order. A line from X 130 to X 40 leaves
							// dxMin at 130 and dxMax at 40.
							curElement.Data.Line.EndPoint.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INELINE:
							curElement.Data.Line.EndPoint.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INBMLINE:
							// Each MLINE group 11 starts a new vertex. That is why the vertex is
							// appended before its X is stored, and why groups 21-33 then fill that
							// same vertex.
							Append_Mlinevertex_In_Mlineentity();
							// curMlineVertex now points at the vertex just appended. Its X is set
							// here, and its Y and Z come under groups 21 and 31. A group 21 that
							// arrives with no group 11 before it lands in whichever vertex was
							// current before.
							curMlineVertex.Vertex.dxValue = dValue-curBlockBaseX;
							// Every MLINE vertex overwrites dxMax, so after vertices with X 5, 12
							// and 3 it holds 3, the last value read.
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INEMLINE:
							Append_Mlinevertex_In_Mlineentity();
							curMlineVertex.Vertex.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.SecondEdge.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INETRACE:
							curElement.Data.Trace.SecondEdge.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.SecondEdge.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INESOLID:
							curElement.Data.Solid.SecondEdge.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						// For text the extent max comes from Ausrichtpunkt, so the X extent runs
						// from InputPoint to Ausrichtpunkt exactly as the two values were read.
						case states.INBTEXT:
							curElement.Data.Text.Ausrichtpunkt.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INETEXT:
							curElement.Data.Text.Ausrichtpunkt.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INBMTEXT:
							curElement.Data.MText.Ausrichtpunkt.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INEMTEXT:
							curElement.Data.MText.Ausrichtpunkt.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						// An attribute definition is a curElement record, so unlike a plain
						// attribute it updates the extent max from AlternatePosition.
						case states.INBATTDEF:
							curElement.Data.Attdef.AlternatePosition.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INEATTDEF:
							curElement.Data.Attdef.AlternatePosition.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INBATTRIB:
							curAttrib.AlternatePosition.dxValue = dValue-curBlockBaseX;
							break;
						case states.INEATTRIB:
							curAttrib.AlternatePosition.dxValue = dValue;
							break;
						case states.INB3DLINE:
							curElement.Data.Dline3.EndPoint.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INE3DLINE:
							curElement.Data.Dline3.EndPoint.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.SecondEdge.dxValue = dValue-curBlockBaseX;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.SecondEdge.dxValue = dValue;
							curElement.elementCoordinates.dxMax = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.Ansicht_ziel.dxValue = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Ecke_re_o.dxValue = dValue;
							break;
						case states.INDUCS:
							curtable.Entry.Ucs.X_direction.dxValue = dValue;
							break;
					}
					break;
				case 12:
					switch(status)
					{
						case states.INBMLINE:
							// The MLINE direction vectors are relative, so the block base is not
							// subtracted from them.
							curMlineVertex.EdgeDirectionVector.dxValue = dValue;
							break;
						case states.INEMLINE:
							curMlineVertex.EdgeDirectionVector.dxValue = dValue;
							break;
						// Third edges subtract the block base, unlike the MLINE vectors above, and
						// they set no extent.
						case states.INBTRACE:
							curElement.Data.Trace.ThirdEdge.dxValue = dValue-curBlockBaseX;
							break;
						case states.INETRACE:
							curElement.Data.Trace.ThirdEdge.dxValue = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.ThirdEdge.dxValue = dValue-curBlockBaseX;
							break;
						case states.INESOLID:
							curElement.Data.Solid.ThirdEdge.dxValue = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.ThirdEdge.dxValue = dValue-curBlockBaseX;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.ThirdEdge.dxValue = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.Zielpunkt.dxValue = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Viewcenter.dxValue = dValue;
							break;
						case states.INDUCS:
							curtable.Entry.Ucs.Y_direction.dxValue = dValue;
							break;
					}
					break;
				case 13:
					switch(status)
					{
						case states.INBMLINE:
							// Miter direction vectors, like edge direction vectors, are stored
							// without subtracting the block base. They go into the vertex that the
							// last group 11 appended.
							curMlineVertex.MiterDirectionVector.dxValue = dValue;
							break;
						case states.INEMLINE:
							curMlineVertex.MiterDirectionVector.dxValue = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.FourthEdge.dxValue = dValue-curBlockBaseX;
							break;
						case states.INETRACE:
							curElement.Data.Trace.FourthEdge.dxValue = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.FourthEdge.dxValue = dValue-curBlockBaseX;
							break;
						case states.INESOLID:
							curElement.Data.Solid.FourthEdge.dxValue = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.FourthEdge.dxValue = dValue-curBlockBaseX;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.FourthEdge.dxValue = dValue;
							break;
						// A VPORT entry takes several points from these groups: 13 to 17 fill
						// Fangbasepnt, Fangdistance, Rasterdistance, Ansichtsricht and
						// Ansichtsziel_pkt. The Y values come from 23 to 27, and only the last two
						// points get a Z, from 36 and 37.
						case states.INDVPORT:
							curtable.Entry.Vport.Fangbasepnt.dxValue = dValue;
							break;
					}
					break;
				case 14:
					switch(status)
					{
						// The dimension states here have cases but store nothing, so their value
						// is dropped just as for a state with no case at all.
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Fangdistance.dxValue = dValue;
							break;
					}
					break;
				case 15:
					switch(status)
					{
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Rasterdistance.dxValue = dValue;
							break;
					}
					break;
				case 16:
					switch(status)
					{
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Ansichtsricht.dxValue = dValue;
							break;
					}
					break;
				// Group 17, together with its Y under 27 and its Z under 37, is taken only by a
				// VPORT entry. In any other state it is read and then dropped.
				case 17:
					switch(status)
					{
						case states.INDVPORT:
							curtable.Entry.Vport.Ansichtsziel_pkt.dxValue = dValue;
							break;
					}
					break;
				case 20:
					switch(status)
					{
						case states.INHEADER:
							// As with X, the node takes the Y whatever the variable is. A $LIMMAX
							// with Y 297 sets both the node and m_totalDimension.dyMax to 297.
							curHeaderNode.Data.Coordinates.dyValue = dValue;
							// This is the Y counterpart of the header limit and extent tracking
							// under group 10.
							if(string.Compare(curHeaderNode.strVarName, "$LIMMIN") == 0)
								m_totalDimension.dyMin = dValue;
							else if(string.Compare(curHeaderNode.strVarName, "$LIMMAX") == 0)
								m_totalDimension.dyMax = dValue;
							else if(string.Compare(curHeaderNode.strVarName, "$EXTMIN") == 0)
								m_drawingDimension.dyMin = dValue;
							else if(string.Compare(curHeaderNode.strVarName, "$EXTMAX") == 0)
								m_drawingDimension.dyMax = dValue;
							break;
						case states.INBLOCK:
							curElement.Data.Block.BlockBasePoint.dyValue = 0;
							// The block base Y is kept for the Y subtraction in the INB* states
							// below.
							curBlockBaseY = dValue;
							// The block's own Y extent min is the absolute base, which matches the
							// dxMin set from group 10.
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBLINE:
							curElement.Data.Line.StartPoint.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INELINE:
							curElement.Data.Line.StartPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBPOINT:
							curElement.Data.Point.Point.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INEPOINT:
							curElement.Data.Point.Point.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBCIRCLE:
							curElement.Data.Circle.Center.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INECIRCLE:
							curElement.Data.Circle.Center.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBELLIPSE:
							curElement.Data.Ellipse.Center.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INEELLIPSE:
							curElement.Data.Ellipse.Center.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBARC:
							curElement.Data.Arc.Center.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INEARC:
							curElement.Data.Arc.Center.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.FirstEdge.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INETRACE:
							curElement.Data.Trace.FirstEdge.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.FirstEdge.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INESOLID:
							curElement.Data.Solid.FirstEdge.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBTEXT:
							curElement.Data.Text.InputPoint.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INETEXT:
							curElement.Data.Text.InputPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBMTEXT:
							curElement.Data.MText.InputPoint.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INEMTEXT:
							curElement.Data.MText.InputPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBSHAPE:
							curElement.Data.Shape.InputPoint.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INESHAPE:
							curElement.Data.Shape.InputPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBVERTEX:
							curVertex.Location.dyValue = dValue-curBlockBaseY;
							// The vertex handler runs on the Y value, so X (group 10) has to come
							// before Y for the point to be complete when it is handled.
							Vertex_Fun(buffer);
							break;
						case states.INEVERTEX:
							curVertex.Location.dyValue = dValue;
							Vertex_Fun(buffer);
							break;
						case states.INBINSERT:
							curElement.Data.Insert.InputPoint.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INEINSERT:
							curElement.Data.Insert.InputPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBATTDEF:
							curElement.Data.Attdef.Position.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INEATTDEF:
							curElement.Data.Attdef.Position.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBATTRIB:
							curAttrib.Position.dyValue = dValue-curBlockBaseY;
							break;
						case states.INEATTRIB:
							curAttrib.Position.dyValue = dValue;
							break;
						case states.INB3DLINE:
							curElement.Data.Dline3.StartPoint.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INE3DLINE:
							curElement.Data.Dline3.StartPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.FirstEdge.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.FirstEdge.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.Sectioncenter.dyValue = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Ecke_li_u.dyValue = dValue;
							break;
						case states.INDUCS:
							curtable.Entry.Ucs.Ursprung.dyValue = dValue;
							break;
						case states.INBPOLYLINE:
							curElement.Data.Polyline.PolyCoord.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INEPOLYLINE:
							curElement.Data.Polyline.PolyCoord.dyValue = dValue;
							curElement.elementCoordinates.dyMin = dValue;
							break;
						case states.INBLWPOLYLINE:
							curVertex.Location.dyValue = dValue-curBlockBaseY;
							// For lightweight polylines each X/Y pair is one vertex. It is handed
							// on when its Y arrives, with X already set by group 10.
							Vertex_Fun(buffer);
							break;
						case states.INELWPOLYLINE:
							curVertex.Location.dyValue = dValue;
							Vertex_Fun(buffer);
							break;
					}
					break;
				case 21:
					switch(status)
					{
						case states.INEDIMENSION:
							break;
						case states.INBELLIPSE:
							curElement.Data.Ellipse.MajorAxisEndPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INEELLIPSE:
							curElement.Data.Ellipse.MajorAxisEndPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INBLINE:
							curElement.Data.Line.EndPoint.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INELINE:
							curElement.Data.Line.EndPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						// The MLINE vertex Y subtracts the block base but sets no dyMax. Only the
						// X extent follows the MLINE vertices.
						case states.INBMLINE:
							curMlineVertex.Vertex.dyValue = dValue-curBlockBaseY;
							break;
						case states.INEMLINE:
							curMlineVertex.Vertex.dyValue = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.SecondEdge.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INETRACE:
							curElement.Data.Trace.SecondEdge.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.SecondEdge.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INESOLID:
							curElement.Data.Solid.SecondEdge.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INBTEXT:
							curElement.Data.Text.Ausrichtpunkt.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INETEXT:
							curElement.Data.Text.Ausrichtpunkt.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INBMTEXT:
							curElement.Data.MText.Ausrichtpunkt.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INEMTEXT:
							curElement.Data.MText.Ausrichtpunkt.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INBATTDEF:
							curElement.Data.Attdef.AlternatePosition.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INEATTDEF:
							curElement.Data.Attdef.AlternatePosition.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INBATTRIB:
							curAttrib.AlternatePosition.dyValue = dValue-curBlockBaseY;
							break;
						case states.INEATTRIB:
							curAttrib.AlternatePosition.dyValue = dValue;
							break;
						case states.INB3DLINE:
							curElement.Data.Dline3.EndPoint.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INE3DLINE:
							curElement.Data.Dline3.EndPoint.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.SecondEdge.dyValue = dValue-curBlockBaseY;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.SecondEdge.dyValue = dValue;
							curElement.elementCoordinates.dyMax = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.Ansicht_ziel.dyValue = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Ecke_re_o.dyValue = dValue;
							break;
						case states.INDUCS:
							curtable.Entry.Ucs.X_direction.dyValue = dValue;
							break;
					}
					break;
				case 22:
					switch(status)
					{
						case states.INBMLINE:
							curMlineVertex.EdgeDirectionVector.dyValue = dValue;
							break;
						case states.INEMLINE:
							curMlineVertex.EdgeDirectionVector.dyValue = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.ThirdEdge.dyValue = dValue-curBlockBaseY;
							break;
						case states.INETRACE:
							curElement.Data.Trace.ThirdEdge.dyValue = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.ThirdEdge.dyValue = dValue-curBlockBaseY;
							break;
						case states.INESOLID:
							curElement.Data.Solid.ThirdEdge.dyValue = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.ThirdEdge.dyValue = dValue-curBlockBaseY;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.ThirdEdge.dyValue = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.Zielpunkt.dyValue = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Viewcenter.dyValue = dValue;
							break;
						case states.INDUCS:
							curtable.Entry.Ucs.Y_direction.dyValue = dValue;
							break;
					}
					break;
				case 23:
					switch(status)
					{
						case states.INBMLINE:
							curMlineVertex.MiterDirectionVector.dyValue = dValue;
							break;
						case states.INEMLINE:
							curMlineVertex.MiterDirectionVector.dyValue = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.FourthEdge.dyValue = dValue-curBlockBaseY;
							break;
						case states.INETRACE:
							curElement.Data.Trace.FourthEdge.dyValue = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.FourthEdge.dyValue = dValue-curBlockBaseY;
							break;
						case states.INESOLID:
							curElement.Data.Solid.FourthEdge.dyValue = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.FourthEdge.dyValue = dValue-curBlockBaseY;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.FourthEdge.dyValue = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Fangbasepnt.dyValue = dValue;
							break;
					}
					break;
				case 24:
					switch(status)
					{
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Fangdistance.dyValue = dValue;
							break;
					}
					break;
				case 25:
					switch(status)
					{
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Rasterdistance.dyValue = dValue;
							break;
					}
					break;
				case 26:
					switch(status)
					{
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Ansichtsricht.dyValue = dValue;
							break;
					}
					break;
				case 27:
					switch(status)
					{
						case states.INDVPORT:
							curtable.Entry.Vport.Ansichtsziel_pkt.dyValue = dValue;
							break;
					}
					break;
				// Z values never reach elementCoordinates in this method: every case under groups
				// 30 to 37 writes only to a record. The empty cases at the top read the value and
				// store nothing.
				case 30:
					switch(status)
					{
						case states.INEDIMENSION:
							break;
						case states.OFFSECTION:
							break;
						case states.INENDBLK:
							break;
						case states.INAPPID:
							break;
						case states.INDIMSTYLE:
							break;
						case states.INDAPPID:
							break;
						case states.INDDIMSTYLE:
							break;
						case states.INEVIEWPORT:
							break;
						case states.INBVIEWPORT:
							break;
						// A header point takes its Z into the node only. The dimension rectangles
						// are fed only X and Y.
						case states.INHEADER:
							curHeaderNode.Data.Coordinates.dZvalue = dValue;
							break;
						case states.INBLINE:
							curElement.Data.Line.StartPoint.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INELINE:
							curElement.Data.Line.StartPoint.dZvalue = dValue;
							break;
						case states.INBPOINT:
							curElement.Data.Point.Point.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEPOINT:
							curElement.Data.Point.Point.dZvalue = dValue;
							break;
						case states.INBCIRCLE:
							curElement.Data.Circle.Center.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INECIRCLE:
							curElement.Data.Circle.Center.dZvalue = dValue;
							break;
						case states.INBELLIPSE:
							curElement.Data.Ellipse.Center.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEELLIPSE:
							curElement.Data.Ellipse.Center.dZvalue = dValue;
							break;
						case states.INBARC:
							curElement.Data.Arc.Center.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEARC:
							curElement.Data.Arc.Center.dZvalue = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.FirstEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INETRACE:
							curElement.Data.Trace.FirstEdge.dZvalue = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.FirstEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INESOLID:
							curElement.Data.Solid.FirstEdge.dZvalue = dValue;
							break;
						case states.INBTEXT:
							curElement.Data.Text.InputPoint.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INETEXT:
							curElement.Data.Text.InputPoint.dZvalue = dValue;
							break;
						case states.INBMTEXT:
							curElement.Data.MText.InputPoint.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEMTEXT:
							curElement.Data.MText.InputPoint.dZvalue = dValue;
							break;
						case states.INBSHAPE:
							curElement.Data.Shape.InputPoint.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INESHAPE:
							curElement.Data.Shape.InputPoint.dZvalue = dValue;
							break;
						// If the file gives Z after Y, this value is written after Vertex_Fun has
						// already run for the vertex at group 20.
						case states.INBVERTEX:
							curVertex.Location.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEVERTEX:
							curVertex.Location.dZvalue = dValue;
							break;
						case states.INBINSERT:
							curElement.Data.Insert.InputPoint.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEINSERT:
							curElement.Data.Insert.InputPoint.dZvalue = dValue;
							break;
						case states.INBATTDEF:
							curElement.Data.Attdef.Position.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEATTDEF:
							curElement.Data.Attdef.Position.dZvalue = dValue;
							break;
						case states.INBATTRIB:
							curAttrib.Position.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEATTRIB:
							curAttrib.Position.dZvalue = dValue;
							break;
						case states.INB3DLINE:
							curElement.Data.Dline3.StartPoint.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INE3DLINE:
							curElement.Data.Dline3.StartPoint.dZvalue = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.FirstEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.FirstEdge.dZvalue = dValue;
							break;
						case states.INBPOLYLINE:
							curElement.Data.Polyline.PolyCoord.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEPOLYLINE:
							curElement.Data.Polyline.PolyCoord.dZvalue = dValue;
							break;
						case states.INBLOCK:
							curElement.Data.Block.BlockBasePoint.dZvalue = 0;
							// The block base Z is kept for the Z subtraction. Unlike X and Y, no Z
							// extent is recorded here.
							curBlockBaseZ = dValue;
							break;
						// Of the table states, only INDUCS takes a group 30, so View and Vport
						// points keep no Z from here. Lightweight polyline states have no case
						// either, so a Z given for them is dropped.
						case states.INDUCS:
							curtable.Entry.Ucs.Ursprung.dZvalue = dValue;
							break;
					}
					break;
				// In block states, second-point Z values subtract curBlockBaseZ. The one exception
				// is the ellipse axis endpoint, which is stored as read, just as its X and Y are.
				case 31:
					switch(status)
					{
						case states.INEDIMENSION:
							break;
						case states.INBELLIPSE:
							curElement.Data.Ellipse.MajorAxisEndPoint.dZvalue = dValue;
							break;
						case states.INEELLIPSE:
							curElement.Data.Ellipse.MajorAxisEndPoint.dZvalue = dValue;
							break;
						case states.INBLINE:
							curElement.Data.Line.EndPoint.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INELINE:
							curElement.Data.Line.EndPoint.dZvalue = dValue;
							break;
						case states.INBMLINE:
							curMlineVertex.Vertex.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEMLINE:
							curMlineVertex.Vertex.dZvalue = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.SecondEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INETRACE:
							curElement.Data.Trace.SecondEdge.dZvalue = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.SecondEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INESOLID:
							curElement.Data.Solid.SecondEdge.dZvalue = dValue;
							break;
						case states.INBTEXT:
							curElement.Data.Text.Ausrichtpunkt.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INETEXT:
							curElement.Data.Text.Ausrichtpunkt.dZvalue = dValue;
							break;
						case states.INBMTEXT:
							curElement.Data.MText.Ausrichtpunkt.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEMTEXT:
							curElement.Data.MText.Ausrichtpunkt.dZvalue = dValue;
							break;
						case states.INBATTDEF:
							curElement.Data.Attdef.AlternatePosition.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEATTDEF:
							curElement.Data.Attdef.AlternatePosition.dZvalue = dValue;
							break;
						case states.INBATTRIB:
							curAttrib.AlternatePosition.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INEATTRIB:
							curAttrib.AlternatePosition.dZvalue = dValue;
							break;
						case states.INB3DLINE:
							curElement.Data.Dline3.EndPoint.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INE3DLINE:
							curElement.Data.Dline3.EndPoint.dZvalue = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.SecondEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.SecondEdge.dZvalue = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.Ansicht_ziel.dZvalue = dValue;
							break;
						case states.INDUCS:
							curtable.Entry.Ucs.X_direction.dZvalue = dValue;
							break;
					}
					break;
				// The third-edge Z mirrors groups 12 and 22. The MLINE edge direction Z is again
				// stored with no base subtracted.
				case 32:
					switch(status)
					{
						case states.INBMLINE:
							curMlineVertex.EdgeDirectionVector.dZvalue = dValue;
							break;
						case states.INEMLINE:
							curMlineVertex.EdgeDirectionVector.dZvalue = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.ThirdEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INETRACE:
							curElement.Data.Trace.ThirdEdge.dZvalue = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.ThirdEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INESOLID:
							curElement.Data.Solid.ThirdEdge.dZvalue = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.ThirdEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.ThirdEdge.dZvalue = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.Zielpunkt.dZvalue = dValue;
							break;
						case states.INDUCS:
							curtable.Entry.Ucs.Y_direction.dZvalue = dValue;
							break;
					}
					break;
				case 33:
					switch(status)
					{
						case states.INBMLINE:
							curMlineVertex.MiterDirectionVector.dZvalue = dValue;
							break;
						case states.INEMLINE:
							curMlineVertex.MiterDirectionVector.dZvalue = dValue;
							break;
						case states.INBTRACE:
							curElement.Data.Trace.FourthEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INETRACE:
							curElement.Data.Trace.FourthEdge.dZvalue = dValue;
							break;
						case states.INBSOLID:
							curElement.Data.Solid.FourthEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INESOLID:
							curElement.Data.Solid.FourthEdge.dZvalue = dValue;
							break;
						case states.INB3DFACE:
							curElement.Data.Dface3.FourthEdge.dZvalue = dValue-curBlockBaseZ;
							break;
						case states.INE3DFACE:
							curElement.Data.Dface3.FourthEdge.dZvalue = dValue;
							break;
					}
					break;
				// Groups 34 and 35 are read and dropped in every state. They appear here only with
				// empty dimension cases.
				case 34:
					switch(status)
					{
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
					}
					break;
				case 35:
					switch(status)
					{
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
					}
					break;
				// Group 36 gives the VPORT Ansichtsricht point its Z, following the X and Y from
				// groups 16 and 26.
				case 36:
					switch(status)
					{
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.Ansichtsricht.dZvalue = dValue;
							break;
					}
					break;
				case 37:
					switch(status)
					{
						case states.INDVPORT:
							curtable.Entry.Vport.Ansichtsziel_pkt.dZvalue = dValue;
							break;
					}
					break;
				case 38:
					switch(status)
					{
						// INBLOCK is among the curElement states, so a block's own group 38 sets
						// dErhebung on the block record. Attribute definitions also use curElement
						// here, while group 39 gives them a separate case.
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
							// Group 38 is an elevation. It goes to the element, attribute or
							// vertex according to the current record.
							curElement.dErhebung = dValue;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.dErhebung = dValue;
							break;
						case states.INBVERTEX:
						case states.INEVERTEX:
							curVertex.dErhebung = dValue;
							break;
					}
					break;
				case 39:
					switch(status)
					{
						case states.INBLOCK:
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
							// Group 39 is a height or thickness. Attribute definitions and
							// attributes store it as thickness instead.
							curElement.dObjectHeight = dValue;
							break;
						case states.INBATTDEF:
						case states.INEATTDEF:
							curElement.Data.Attdef.dThickness = dValue;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.dThickness = dValue;
							break;
						// A vertex keeps its own dObjectHeight in curVertex, apart from the value
						// that the polyline states store on curElement.
						case states.INBVERTEX:
						case states.INEVERTEX:
							curVertex.dObjectHeight = dValue;
							break;
					}
					break;
				// Group 40 means a different size for each record: a radius for circles and arcs,
				// a text height, a shape size, a vertex start width, an MLINE scale, and several
				// table values. The states in the empty list at the top, such as lines and
				// inserts, drop it.
				case 40:
					switch(status)
					{
						case states.INDLAYER:
							break;
						case states.INDUCS:
							break;
						case states.INDDWGMGR:
							break;
						case states.INBPOINT:
							break;
						case states.INBLINE:
							break;
						case states.INBTRACE:
							break;
						case states.INBSOLID:
							break;
						case states.INBINSERT:
							break;
						case states.INBSEQEND:
							break;
						case states.INB3DLINE:
							break;
						case states.INB3DFACE:
							break;
						case states.INBDIMENSION:
							break;
						case states.INEPOINT:
							break;
						case states.INELINE:
							break;
						case states.INETRACE:
							break;
						case states.INESOLID:
							break;
						case states.INEINSERT:
							break;
						case states.INESEQEND:
							break;
						case states.INE3DLINE:
							break;
						case states.INE3DFACE:
							break;
						case states.INEDIMENSION:
							break;
						case states.OFFSECTION:
							break;
						case states.INENDBLK:
							break;
						case states.INAPPID:
							break;
						case states.INDIMSTYLE:
							break;
						case states.INDAPPID:
							break;
						case states.INEVIEWPORT:
							break;
						case states.INBVIEWPORT:
							break;
						case states.INHEADER:
							// Group 40 sets the one real value of a header variable. Group 50
							// below writes the same field.
							curHeaderNode.Data.dRealValue = dValue;
							break;
						case states.INBCIRCLE:
						case states.INECIRCLE:
							// The radius is stored as read. Neither the block base nor any scale
							// is applied to it.
							curElement.Data.Circle.dRadius = dValue;
							break;
						case states.INBELLIPSE:
						case states.INEELLIPSE:
							// Group 40 for an ellipse is the ratio of the minor axis to the major
							// axis, not a radius.
							curElement.Data.Ellipse.dRatioMinorToMajor = dValue;
							break;
						case states.INBARC:
						case states.INEARC:
							curElement.Data.Arc.dRadius = dValue;
							break;
						case states.INBTEXT:
						case states.INETEXT:
							curElement.Data.Text.dHeight = dValue;
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							curElement.Data.MText.dHeight = dValue;
							break;
						case states.INBSHAPE:
						case states.INESHAPE:
							curElement.Data.Shape.dSize = dValue;
							break;
						// The vertex start width goes to curVertex, while the start width under
						// INBPOLYLINE goes to the polyline record. The two are kept apart.
						case states.INBVERTEX:
						case states.INEVERTEX:
							curVertex.dStartWidth = dValue;
							break;
						case states.INBATTDEF:
						case states.INEATTDEF:
							curElement.Data.Attdef.dHeight = dValue;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.dHeight = dValue;
							break;
						case states.INBMLINE:
						case states.INEMLINE:
							// The MLINE scale goes to the element data, not to curMlineElement,
							// whose arrays are filled by groups 41 and 42.
							curElement.Data.MLine.dScaleFactor = dValue;
							break;
						case states.INBPOLYLINE:
						case states.INEPOLYLINE:
							curElement.Data.Polyline.dStartWidth = dValue;
							break;
						case states.INDLTYPE:
							curtable.Entry.Ltype.dTotalpatternlen = dValue;
							break;
						case states.INDSTYLE:
							curtable.Entry.Style.dTextHeight = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.dSectionheight = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.dViewheight = dValue;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemfktr = dValue;
							break;
					}
					break;
				case 41:
					switch(status)
					{
						// INDLTYPE is in the empty list for group 41, so a line type entry keeps
						// nothing from it. INDSTYLE, INDVIEW, INDVPORT and INDDIMSTYLE do store it
						// below.
						case states.INDLAYER:
							break;
						case states.INDLTYPE:
							break;
						case states.INDUCS:
							break;
						case states.INDDWGMGR:
							break;
						case states.INBPOINT:
							break;
						case states.INBLINE:
							break;
						case states.INBCIRCLE:
							break;
						case states.INBARC:
							break;
						case states.INBTRACE:
							break;
						case states.INBSOLID:
							break;
						case states.INBSEQEND:
							break;
						case states.INB3DLINE:
							break;
						case states.INB3DFACE:
							break;
						case states.INBDIMENSION:
							break;
						case states.INEPOINT:
							break;
						case states.INELINE:
							break;
						case states.INECIRCLE:
							break;
						case states.INEARC:
							break;
						case states.INETRACE:
							break;
						case states.INESOLID:
							break;
						case states.INEVIEWPORT:
							break;
						case states.INBVIEWPORT:
							break;
						// Groups 41 and 42 give an ellipse its parameter range. Group 41 sets
						// dStartParameter here and group 42 sets dEndParameter, each stored as
						// read.
						case states.INBELLIPSE:
						case states.INEELLIPSE:
							curElement.Data.Ellipse.dStartParameter = dValue;
							break;
						// curparamcount is shared and only grows here. Starting from 0, three
						// values land in slots 0, 1 and 2 and leave it at 3. A count past the end
						// of dParameter throws IndexOutOfRangeException, which the parse try does
						// not cover, so it reaches the caller.
						case states.INBMLINE:
						case states.INEMLINE:
							// Every group 41 in an MLINE fills the next parameter slot, so the
							// order in the file is kept.
							curMlineElement.dParameter[curparamcount++] = dValue;
							break;
						case states.INBTEXT:
						case states.INETEXT:
							curElement.Data.Text.dRelXFactor = dValue;
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							curElement.Data.MText.dRefRectWidth = dValue;
							break;
						case states.INBSHAPE:
						case states.INESHAPE:
							curElement.Data.Shape.dRelSizeFactor = dValue;
							break;
						case states.INBVERTEX:
						case states.INEVERTEX:
							curVertex.dEndWidth = dValue;
							break;
						// Groups 41, 42 and 43 give an insert its X, Y and Z size factors. They
						// are stored as read, even inside a block.
						case states.INBINSERT:
						case states.INEINSERT:
							curElement.Data.Insert.dXSizeFactor = dValue;
							break;
						case states.INBATTDEF:
						case states.INEATTDEF:
							curElement.Data.Attdef.dRelXFactor = dValue;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.dRelXFactor = dValue;
							break;
						case states.INBPOLYLINE:
						case states.INEPOLYLINE:
							curElement.Data.Polyline.dEndWidth = dValue;
							break;
						case states.INDSTYLE:
							curtable.Entry.Style.dWidthFactor = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.dSectionwidth = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.dAspektverh = dValue;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemplg = dValue;
							break;
					}
					break;
				case 42:
					switch(status)
					{
						case states.INDLAYER:
							break;
						case states.INBCIRCLE:
							break;
						case states.INECIRCLE:
							break;
						case states.INEVIEWPORT:
							break;
						case states.INBVIEWPORT:
							break;
						case states.INBELLIPSE:
						case states.INEELLIPSE:
							curElement.Data.Ellipse.dEndParameter = dValue;
							break;
						// curareaparamcount works like curparamcount under group 41 but is a
						// separate counter, so the two advance independently. Starting both from
						// 0, the sequence 41, 42, 42 leaves them at 1 and 2.
						case states.INBMLINE:
						case states.INEMLINE:
							// Every group 42 in an MLINE fills the next area parameter slot, in
							// file order.
							curMlineElement.dAreaParameter[curareaparamcount++] = dValue;
							break;
						// For a vertex of a heavy polyline, dAusbuchtung is only stored and no
						// handler runs, unlike the lightweight case below.
						case states.INBVERTEX:
						case states.INEVERTEX:
							curVertex.dAusbuchtung = dValue;
							break;
						case states.INBINSERT:
						case states.INEINSERT:
							curElement.Data.Insert.dYSizeFactor = dValue;
							break;
						case states.INDSTYLE:
							curtable.Entry.Style.dLastHeight = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.dLinsenlaenge = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.dLinsenlaenge = dValue;
							break;
						// A lightweight vertex given as 10, 20, 42 reaches Vertex_Fun twice: once
						// at its Y and once here. curVertex.Location does not change between the
						// two calls.
						case states.INBLWPOLYLINE:
						case states.INELWPOLYLINE:
							curVertex.dAusbuchtung = dValue;
							// The lightweight polyline vertex handler also runs after a bulge
							// value.
							Vertex_Fun(buffer);
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							curElement.Data.MText.dHorzWidth = dValue;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemabh = dValue;
							break;
					}
					break;
				case 43:
					switch(status)
					{
						case states.INBVIEWPORT:
							break;
						case states.INEVIEWPORT:
							break;
						case states.INBINSERT:
						case states.INEINSERT:
							curElement.Data.Insert.dZSizeFactor = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.dSchnittfl_vorne = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.dSchnitt_vo = dValue;
							break;
						// For lightweight polylines, group 43 sets dGlobalWidth on the polyline
						// record rather than on curVertex.
						case states.INBLWPOLYLINE:
						case states.INELWPOLYLINE:
							curElement.Data.Polyline.dGlobalWidth = dValue;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemiml = dValue;
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							curElement.Data.MText.dVertHieght = dValue;
							break;
					}
					break;
				// Groups 44 and 45 give an insert dColDistance and dRowDistance. For DIMSTYLE
				// entries they fill dBemveh and dBemrnd instead.
				case 44:
					switch(status)
					{
						case states.INBINSERT:
						case states.INEINSERT:
							curElement.Data.Insert.dColDistance = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.dSchnittfl_hinten = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.dSchnitt_hi = dValue;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemveh = dValue;
							break;
					}
					break;
				case 45:
					switch(status)
					{
						case states.INBINSERT:
						case states.INEINSERT:
							curElement.Data.Insert.dRowDistance = dValue;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemrnd = dValue;
							break;
					}
					break;
				// Groups 46 to 48 are taken only by DIMSTYLE entries. In every other state they
				// are dropped.
				case 46:
					switch(status)
					{
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemvml = dValue;
							break;
					}
					break;
				case 47:
					switch(status)
					{
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemtp = dValue;
							break;
					}
					break;
				case 48:
					switch(status)
					{
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemtm = dValue;
							break;
					}
					break;
				// Group 49 has three uses: a line type dash element, a DIMSTYLE value, or the
				// offset that opens a new MLINE style element.
				case 49:
					switch(status)
					{
						case states.INDLTYPE:
							// Each group 49 in a line type fills the next dash element slot, in
							// file order.
							curtable.Entry.Ltype.dStrokelem[i] = dValue;
							i++;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.dBemabst = dValue;
							break;
						case states.INMLINESTYLE:
							// Group 49 opens a new style element before its offset is stored, and
							// the flag records that an offset has been read.
							Append_Mlinestyleelement_In_Mlinestyle();
							bMlineStyleElementOffset = true;
							// The offset is written after the append, so it goes into the new
							// curMlineStyleElement rather than the previous one.
							curMlineStyleElement.dEleOffset = dValue;
							break;
					}
					break;
				case 50:
					switch(status)
					{
						// The long empty list drops group 50 for lines, circles, ellipses, traces,
						// solids, polylines and dimensions. An ellipse's range comes from groups
						// 41 and 42 instead.
						case states.INDLAYER:
							break;
						case states.INDLTYPE:
							break;
						case states.INDUCS:
							break;
						case states.INDDWGMGR:
							break;
						case states.INBLINE:
							break;
						case states.INBMLINE:
							break;
						case states.INBCIRCLE:
							break;
						case states.INBELLIPSE:
							break;
						case states.INBTRACE:
							break;
						case states.INBSOLID:
							break;
						case states.INBPOLYLINE:
							break;
						case states.INBSEQEND:
							break;
						case states.INB3DLINE:
							break;
						case states.INB3DFACE:
							break;
						case states.INBDIMENSION:
							break;
						case states.INELINE:
							break;
						case states.INEMLINE:
							break;
						case states.INECIRCLE:
							break;
						case states.INEELLIPSE:
							break;
						case states.INETRACE:
							break;
						case states.INESOLID:
							break;
						case states.INEPOLYLINE:
							break;
						case states.INEDIMENSION:
							break;
						case states.INHEADER:
							// Header angles share dRealValue with group 40, so whichever of the
							// two is read last is kept.
							curHeaderNode.Data.dRealValue = dValue;
							break;
						// The same group 50 number goes to different fields by record:
						// dXachsisangle on a point, dCurveTan on a vertex, and a turn or rotation
						// angle on text, inserts and attributes.
						case states.INBPOINT:
						case states.INEPOINT:
							curElement.Data.Point.dXachsisangle = dValue;
							break;
						// An arc gets its start angle here and its end angle under group 51, both
						// stored as read. In this method the block base never applies to angles.
						case states.INBARC:
						case states.INEARC:
							curElement.Data.Arc.dStartAngle = dValue;
							break;
						case states.INBTEXT:
						case states.INETEXT:
							curElement.Data.Text.dTurnangle = dValue;
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							curElement.Data.MText.dTurnAngle = dValue;
							break;
						case states.INBSHAPE:
						case states.INESHAPE:
							curElement.Data.Shape.dTurnAngle = dValue;
							break;
						case states.INBVERTEX:
						case states.INEVERTEX:
							curVertex.dCurveTan = dValue;
							break;
						case states.INBINSERT:
						case states.INEINSERT:
							curElement.Data.Insert.dTurnAngle = dValue;
							break;
						case states.INBATTDEF:
						case states.INEATTDEF:
							curElement.Data.Attdef.dRotationAngle = dValue;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.dRotationAngle = dValue;
							break;
						case states.INDSTYLE:
							curtable.Entry.Style.dSlantAngle = dValue;
							break;
						case states.INDVIEW:
							curtable.Entry.View.dTurnangle = dValue;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.dFangturnangle = dValue;
							break;
					}
					break;
				case 51:
					switch(status)
					{
						case states.INBARC:
						case states.INEARC:
							curElement.Data.Arc.dEndAngle = dValue;
							break;
						case states.INBTEXT:
						case states.INETEXT:
							curElement.Data.Text.dSlantAngle = dValue;
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							curElement.Data.MText.dSlantAngle = dValue;
							break;
						case states.INBSHAPE:
						case states.INESHAPE:
							curElement.Data.Shape.dSlantAngle = dValue;
							break;
						case states.INBATTDEF:
						case states.INEATTDEF:
							curElement.Data.Attdef.dObliqueAngle = dValue;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.dObliqueAngle = dValue;
							break;
						// Inserts and dimensions read group 51 and drop it.
						case states.INBINSERT:
						case states.INEINSERT:
							break;
						case states.INBDIMENSION:
							break;
						case states.INEDIMENSION:
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.dViewturnangle = dValue;
							break;
						// Groups 51 and 52 give an MLINE style its start and end angles. They are
						// kept on curtable.Entry.Mlinestyle, not on the style element opened by
						// group 49.
						case states.INMLINESTYLE:
							curtable.Entry.Mlinestyle.dStartangle = dValue;
							break;
					}
					break;
				case 52:
					switch(status)
					{
						case states.INMLINESTYLE:
							curtable.Entry.Mlinestyle.dEndangle = dValue;
							break;
					}
					break;
				// Groups 53 to 59 are read and dropped in every state, including line types, where
				// they have an empty case.
				case 53:
					switch(status)
					{
						case states.INDLTYPE:
							break;
					}
					break;
				case 54:
					switch(status)
					{
						case states.INDLTYPE:
							break;
					}
					break;
				case 55:
					switch(status)
					{
						case states.INDLTYPE:
							break;
					}
					break;
				case 56:
					switch(status)
					{
						case states.INDLTYPE:
							break;
					}
					break;
				case 57:
					switch(status)
					{
						case states.INDLTYPE:
							break;
					}
					break;
				case 58:
					switch(status)
					{
						case states.INDLTYPE:
							break;
					}
					break;
				case 59:
					switch(status)
					{
						case states.INDLTYPE:
							break;
					}
					break;
				// Codes with no case, such as 18, 19, 28, 29, anything below 10 or anything above
				// 59, are still parsed first. Text that is not a number in such a group still
				// returns -1, while a valid number is dropped.
				default:
					break;
			}
			// The method always returns 0 once parsing succeeds, even for groups that store
			// nothing.
			return iResult;
		}
  }
}

/*
 * Draws and manages one orthogonal link between an input connector and an output connector on a
 * canvas. Initialize binds the rules manager and the entity Id. AssignSourceDestination then fixes
 * which connector is the input and which the output, and registers the link with both connectors
 * and their parent shapes. On each Paint, ComputeConnectionDimension rebuilds a six-point polyline
 * from the two connectors' sides and positions. DrawConnection then strokes that polyline,
 * breaking it with small arcs wherever it crosses another visible connection. Hit testing and
 * repaint invalidation read the same six points, and delete undoes the registrations.
 */
#region Using Directives
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections;

#endregion

namespace ToolFramework
{
	/// <summary>
	/// A canvas connection whose geometry is always five segments through the six points in
	/// m_PntSegment: index 0 and 5 are endpoints, 1 and 4 are stub points next to them, 2 and 3 are
	/// the bends.
	/// </summary>
	[Serializable]
	public class Connection: ShapeEntity
	{
		#region "Constructors"

		/// <summary>
		/// Leaves the connectors unset; AssignSourceDestination and Initialize must run before the
		/// link paints or hit-tests meaningfully.
		/// </summary>
		public Connection()
		{
		}

		#endregion

		#region Member Variables

		/// <summary>
		/// Connector playing the input role, set only by AssignInputAndOutputShape and cleared by
		/// delete; painting and point computation do nothing while it is null.
		/// </summary>
		public Connector m_InputShape;
		/// <summary>
		/// Connector playing the output role, with the same lifetime rules as m_InputShape.
		/// </summary>
		public Connector m_OutputShape;
		/// <summary>
		/// Last canvas passed to Select, DeSelect, RightClickHandler, Paint or delete;
		/// DrawConnection reads its visible connections and DeleteClick forwards to it.
		/// </summary>
		private Canvas m_objCnv;
		/// <summary>
		/// Other connections checked for crossings when drawing; overwritten from m_objCnv whenever
		/// a canvas is known, otherwise whatever ConnectionsToPaint last set.
		/// </summary>
		private ShapeEntityCollection m_objConnectionsToPaint;
		private IToolInfrastructure m_objIToolInfrastructure;
		private IRuleMgr m_objIRulesMgr;

		#endregion

		#region Methods

		/// <summary>
		/// Returns a brand-new default Connection; no connectors, points or entity values are
		/// carried over.
		/// </summary>
		public Connection Clone()
		{
			return new Connection();
		} // end of method

		/// <summary>
		/// Must follow assignment of Entity, since it reads the "Id" property from it; the rules
		/// manager fetched here is later used to colour a selected link.
		/// </summary>
		public bool Initialize(IToolInfrastructure objIToolinfrastructure)
		{
			this.m_objIToolInfrastructure = objIToolinfrastructure;
			this.m_objIRulesMgr = this.m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();

			this.m_strId = this.Entity.GetPropertyValue("Id");
			this.m_PenWidth = 1.0F;

			return true;
		} // end of method

		#region ( Public Functions )

		/// <summary>
		/// Returns false and registers nothing when the two connectors cannot form an input/output
		/// pair; on success the link is added to four collections, which delete later removes it
		/// from.
		/// </summary>
		public bool AssignSourceDestination(Connector objShape1, Connector objShape2)
		{
			bool bResult = false;

			// Argument order does not matter here, because AssignInputAndOutputShape tries both
			// orientations.
			if (this.AssignInputAndOutputShape(ref objShape1, ref objShape2, this))
			{
				objShape1.m_ConnectionCollection.Add(this);
				objShape2.m_ConnectionCollection.Add(this);

				objShape1.Parent.m_connectionCollection.Add(this);
				objShape2.Parent.m_connectionCollection.Add(this);
				bResult = true;
			}

			return bResult;
		} // end of method

		/// <summary>
		/// The role fields are written on objConnection, but the Source and Destination properties
		/// are built by reading this instance's fields. Those two agree only when objConnection is
		/// this, as AssignSourceDestination passes. The ref parameters are never reassigned.
		/// </summary>
		public bool AssignInputAndOutputShape(ref Connector objShape1, ref Connector objShape2, Connection objConnection)
		{
			bool bResult = false;

			// Either connector being null or of Undefined IO type yields false with no fields
			// touched.
			if ((objShape1 != null) && (objShape2 != null)
				&& (enmIOType.Undefined != objShape1.TypeOfIO)
				&& (enmIOType.Undefined != objShape2.TypeOfIO))
			{
				// First orientation: objShape1 has an input-like type (I, Internal, Bidirect,
				// Power, Jumper) and objShape2 an output-like type (O, InternalOut, BidirectOut,
				// Gnd, JumperOut). Two connectors of the same group match neither branch and
				// return false.
				if ((enmIOType.I == objShape1.TypeOfIO ||
					enmIOType.Internal == objShape1.TypeOfIO ||
					enmIOType.Bidirect == objShape1.TypeOfIO ||
					enmIOType.Power == objShape1.TypeOfIO ||
					enmIOType.Jumper == objShape1.TypeOfIO) &&
					(enmIOType.O == objShape2.TypeOfIO ||
					enmIOType.InternalOut == objShape2.TypeOfIO ||
					enmIOType.BidirectOut == objShape2.TypeOfIO ||
					enmIOType.Gnd == objShape2.TypeOfIO ||
					enmIOType.JumperOut == objShape2.TypeOfIO))
				{
					objConnection.m_InputShape = objShape1;
					objConnection.m_OutputShape = objShape2;

					// Stored as "<parent Id>.<connector name>", so the entity records both
					// endpoints by parent shape and connector.
					this.Entity.SetPropertyValue("Source", this.m_InputShape.Parent.Entity.GetPropertyValue("Id") + "." + this.m_InputShape.ConnectorName);
					this.Entity.SetPropertyValue("Destination", this.m_OutputShape.Parent.Entity.GetPropertyValue("Id") + "." + this.m_OutputShape.ConnectorName); 
					
					bResult = true;
				}
				else if ((enmIOType.I == objShape2.TypeOfIO ||
					enmIOType.Internal == objShape2.TypeOfIO ||
					enmIOType.Bidirect == objShape2.TypeOfIO ||
					enmIOType.Power == objShape2.TypeOfIO ||
					enmIOType.Jumper == objShape2.TypeOfIO) &&
					(enmIOType.O == objShape1.TypeOfIO ||
					enmIOType.InternalOut == objShape1.TypeOfIO ||
					enmIOType.BidirectOut == objShape1.TypeOfIO||
					enmIOType.Gnd == objShape1.TypeOfIO ||
					enmIOType.JumperOut == objShape1.TypeOfIO))
				{
					// Mirror case: objShape2 is input-like and objShape1 output-like, so the roles
					// are swapped before storing.
					objConnection.m_InputShape = objShape2;
					objConnection.m_OutputShape = objShape1;

					this.Entity.SetPropertyValue("Source", this.m_InputShape.Parent.Entity.GetPropertyValue("Id") + "." + this.m_InputShape.ConnectorName);
					this.Entity.SetPropertyValue("Destination", this.m_OutputShape.Parent.Entity.GetPropertyValue("Id") + "." + this.m_OutputShape.ConnectorName); 

					bResult = true;
				}
			}
			return bResult;
		} // end of method

		/// <summary>
		/// The canvas is kept so later painting can reach its visible connections and features.
		/// </summary>
		public override void Select(Canvas objCnv)
		{
			this.m_objCnv = objCnv;

			// Repaints only on a real state change; an already selected link is not invalidated
			// again.
			if (!this.m_IsSelected)
			{
				this.Invalidate(objCnv, false);
			} // end of if

			base.Select(objCnv);
		} // end of method

		/// <summary>
		/// Same pattern as Select: invalidate only when the link was selected, then let the base
		/// clear the flag.
		/// </summary>
		public override void DeSelect(Canvas objCnv)
		{
			this.m_objCnv = objCnv;

			if (this.m_IsSelected)
			{
				this.Invalidate(objCnv, false);
			} // end of if

			base.DeSelect(objCnv);
		} // end of method

		#region Polyline Connection

		#region ( Private Functions )
		/// <summary>
		/// Returns the endpoint with the smaller coordinate along the segment's axis, for a
		/// horizontal or vertical pair; for a diagonal pair it falls through and returns the
		/// default (0,0). Example: (10,50) and (10,20) share X, the Y difference 30 is positive, so
		/// (10,20) is returned.
		/// </summary>
		private PointF GetMinPoint(PointF pt1, PointF pt2)
		{
			PointF ret = new PointF();

			float fXDistance = pt1.X - pt2.X;
			float fYDistance = pt1.Y - pt2.Y;

			// Equal points take this branch with a zero Y difference and return pt1.
			if (0 == fXDistance)
			{
				if (0 < fYDistance)
				{
					ret = pt2;
				}
				else
				{
					ret = pt1;
				}
			}
			else if (0 == fYDistance)
			{
				if (0 < fXDistance)
				{
					ret = pt2;
				}
				else
				{
					ret = pt1;
				}
			}
			return ret;
		} // end of method

		/// <summary>
		/// Counterpart of GetMinPoint returning the larger endpoint, but a diagonal pair throws
		/// instead of returning a default.
		/// </summary>
		private PointF GetMaxPoint(PointF pt1, PointF pt2)
		{
			PointF ret;

			float fXDistance = pt1.X - pt2.X;
			float fYDistance = pt1.Y - pt2.Y;

			if (0 == fXDistance)
			{
				if (0 < fYDistance)
				{
					ret = pt1;
				}
				else
				{
					ret = pt2;
				}
			}
			else if (0 == fYDistance)
			{
				if (0 < fXDistance)
				{
					ret = pt1;
				}
				else
				{
					ret = pt2;
				}
			}
			else
			{
				throw new Exception("Invalid Pts!");
			}
			return ret;
		} // end of method

		#endregion ( Private Functions )

		#region ( Public Functions )

		/// <summary>
		/// Recomputes the route before returning, and hands back the internal array itself, the
		/// same instance that PointSegments exposes.
		/// </summary>
		public PointF[] GetSegmentPoints()
		{
			this.ComputeConnectionDimension();

			return this.m_PntSegment;
		} // end of method

		/// <summary>
		/// Rectangle selection never picks up a connection.
		/// </summary>
		public override bool Hit(Rectangle rect)
		{
			return false;
		} // end of method

		/// <summary>
		/// To Check whether it hits the line or not
		/// </summary>
		/// <remarks>ptStart and ptEnd have to be horizontal or vertical</remarks>
		private bool Hit(PointF ptStart, PointF ptEnd, PointF ptFind)
		{
			// Builds the segment's bounding box with a 2-pixel margin on every side. Example:
			// (10,20) to (50,20) gives min point (10,20), spans 40 and 0, so the box is
			// (8,18,44,4), and X from 8 up to 52 and Y from 18 up to 22 count as hits.
			PointF pt = this.GetMinPoint(ptStart, ptEnd);
			float m_nSpanX = Math.Abs(ptStart.X - ptEnd.X);
			float m_nSpanY = Math.Abs(ptStart.Y - ptEnd.Y);
			RectangleF rect = new RectangleF(pt.X - 2, pt.Y - 2, m_nSpanX + 4, m_nSpanY + 4);

			return rect.Contains(ptFind);
		} // end of method

		public override ShapeEntity HitTest(Point objPoint)
		{
			if (this.Hit(objPoint))
			{
				return this;
			}

			return null;
		} // end of method

		/// <summary>
		/// Uses the points from the last computation, without recomputing; nHitIndex ends as the
		/// index of an inner segment (1 to 3) under the point, or -1.
		/// </summary>
		public override bool Hit(Point objPoint)
		{
			bool retVal = false;
			// Reset first, so a miss or an end-segment hit leaves -1.
			this.nHitIndex = -1;

			for (int i = 0; i < (this.m_PntSegment.Length - 1); i++)
			{
				retVal = Hit(this.m_PntSegment[i], this.m_PntSegment[i + 1], new PointF(objPoint.X, objPoint.Y));

				if (retVal)
				{
					// End segments 0 and 4 still count as a hit but do not set nHitIndex. Segments
					// 1 and 3 set it only when they are not horizontal (non-zero height); segment
					// 2 always sets it when hit.
					if (0 < i && 4 > i)
					{
						if (1 == i || 3 == i)
						{
							float fHeight = Math.Abs(this.m_PntSegment[i].Y - this.m_PntSegment[i + 1].Y);
							if (0 == fHeight)
							{
								break;
							} // end of if
						} // end of if
						this.nHitIndex = i;
					} // end of if
					break;
				} // end of if
			} // end of for loop

			return retVal;
		} // end of method

		/// <summary>
		/// To show a menu on right click
		/// </summary>
		public override void RightClickHandler(Point objPoint, Canvas objCnv)
		{
			// The menu opens 10 pixels below the click and only when the canvas allows editing.
			// Delete is routed through the canvas's DeleteFunction rather than calling delete
			// here.
			this.m_objCnv = objCnv;
			ContextMenu m = new ContextMenu();
			m.MenuItems.Add("Delete");
			m.MenuItems[0].Click += new System.EventHandler(this.DeleteClick);
			objPoint.Y += 10;
			if (objCnv.m_objFeatures.m_bAllowCanvasEdit)
			{
				m.Show(objCnv, objPoint);
			}
		} // end of method

		public override void delete(Canvas objCnv)
		{
			// Taken out of the visible set first, so later painting of other links no longer draws
			// jumpers over it.
			objCnv.VisibleConnectionCollection.Remove(this);

			if (objCnv != null)
			{
				// Unlinks from the connector's and the parent shape's collections, mirroring the
				// four additions in AssignSourceDestination, then drops the role.
				if (this.m_InputShape != null)
				{
					this.m_InputShape.m_ConnectionCollection.Remove(this);
					this.m_InputShape.Parent.m_connectionCollection.Remove(this);
					this.m_InputShape = null;
				} // end of if

				if (this.m_OutputShape != null)
				{
					this.m_OutputShape.m_ConnectionCollection.Remove(this);
					this.m_OutputShape.Parent.m_connectionCollection.Remove(this);
					this.m_OutputShape = null;
				} // end of if

				// The block flag is raised only around removing the entity from the program's
				// entity collection and cleared right after.
				objCnv.m_bEntityChangeBlockFlag = true;
				objCnv.m_objProgramEntity.EntityCollection.Remove(this.Entity);
				objCnv.m_bEntityChangeBlockFlag = false;
				objCnv.m_objConnectionCollection.Remove(this);

				// The connectors are already null, so the last computed points are not recomputed
				// and exactly the old path is repainted.
				this.Invalidate(objCnv, false);
			} // end of if
		} // end of method

		/// <summary>
		/// Each segment is invalidated as its bounding box widened by 2 pixels, the same box Hit
		/// uses.
		/// </summary>
		public void Invalidate(Canvas objCnv, bool bFillPoints)
		{
			if (objCnv != null)
			{
				Region rgn;
				for (int i = this.m_PntSegment.Length - 1; i > 0; i--)
				{
					PointF m_RefPt = this.GetMinPoint(this.m_PntSegment[i], this.m_PntSegment[i - 1]);
					float m_nSpanX = Math.Abs(this.m_PntSegment[i].X - this.m_PntSegment[i - 1].X);
					float m_nSpanY = Math.Abs(this.m_PntSegment[i].Y - this.m_PntSegment[i - 1].Y);

					RectangleF objRectangle = new RectangleF(m_RefPt.X - 2, m_RefPt.Y - 2, (m_nSpanX + 4) , (m_nSpanY + 4));
					rgn = new Region(objRectangle);
					objCnv.Invalidate(rgn);
					rgn.Dispose();
				} // end of for loop

				// With bFillPoints the route is recomputed and the new path invalidated as well,
				// so both the old and the new positions get repainted after a move.
				if (bFillPoints)
				{
					this.ComputeConnectionDimension();
					for (int i = this.m_PntSegment.Length - 1; i > 0; i--)
					{
						PointF m_RefPt = this.GetMinPoint(this.m_PntSegment[i], this.m_PntSegment[i - 1]);
						float m_nSpanX = Math.Abs(this.m_PntSegment[i].X - this.m_PntSegment[i - 1].X);
						float m_nSpanY = Math.Abs(this.m_PntSegment[i].Y - this.m_PntSegment[i - 1].Y);

						RectangleF objRectangle = new RectangleF(m_RefPt.X - 2, m_RefPt.Y - 2, (m_nSpanX + 4), (m_nSpanY + 4));
						rgn = new Region(objRectangle);
						objCnv.Invalidate(rgn);
						rgn.Dispose();
					} // end of for loop
				} // end of if
			} // end of if
		} // end of method

		/// <summary>
		/// Draw the connection between the points
		/// </summary>
		private void DrawConnection(Graphics g, Pen objPen, PointF[] objPointSegment)
		{
			// When a canvas is known, its visible connections replace any value set through
			// ConnectionsToPaint. Crossing detection runs only when there are at least two
			// connections to check. The jump loop reads m_PntSegment, which is the array
			// PaintConnection passes in.
			if (objPointSegment.Length > 0)
			{
				if (this.m_objCnv != null)
				{
					this.m_objConnectionsToPaint = this.m_objCnv.VisibleConnectionCollection;
				}

				bool bIsJump = false;
				PointF p1 = objPointSegment[0];
				PointF p2 = objPointSegment[0];
				// One flag per segment (five segments for six points); 1 means the segment was
				// already drawn in pieces around jumpers, so the plain pass below skips it.
				int[] code = new int[5];
				if ((g != null) && (objPen != null) && (objPointSegment != null)
					&& (this.m_objConnectionsToPaint != null)
					&& (this.m_objConnectionsToPaint.Count > 1))
				{
					for (int j = 0; j < this.m_PntSegment.Length - 1; j++)
					{
						p1 = this.m_PntSegment[j];
						p2 = this.m_PntSegment[j + 1];

						ArrayList objJumperPoint = new ArrayList();
						
						// Zero-length segments of this route get no crossing checks.
						if (this.m_PntSegment[j] != this.m_PntSegment[j + 1])
						{
							// The upper bound comes from indexing the collection with this
							// connection itself.
							for (int i = 0; i < this.m_objConnectionsToPaint[this]; i++)
							{
								for (int k = 0; k < (((Connection)this.m_objConnectionsToPaint[i]).PointSegments).Length - 1; k++)
								{
									if (((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k] != ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1])
									{
										Rectangle m_rect = new Rectangle(0, 0, 0, 0);
										float m_StartPointX = -1;
										float m_StartPointY = -1;
										float m_Height = -1;
										float m_Width = -1;
										// Case of another connection's vertical segment against
										// this horizontal one. The rectangle spans that segment's
										// Y range and this segment's X range, and the crossing
										// point is (other X, this Y). The -1 sentinels remain when
										// a range has no extent.
										if ((((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].X == ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].X)
											&& (this.m_PntSegment[j].Y == this.m_PntSegment[j + 1].Y))
										{
											if (((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].Y > ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].Y)
											{
												m_StartPointY = ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].Y;
												m_Height = ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].Y
															- m_StartPointY;
											}
											else if (((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].Y < ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].Y)
											{
												m_StartPointY = ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].Y;
												m_Height = ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].Y
															- m_StartPointY;
											}

											if (this.m_PntSegment[j].X > this.m_PntSegment[j + 1].X)
											{
												m_StartPointX = this.m_PntSegment[j + 1].X;
												m_Width = this.m_PntSegment[j].X - m_StartPointX;
											}
											else if (this.m_PntSegment[j].X < m_PntSegment[j + 1].X)
											{
												m_StartPointX = this.m_PntSegment[j].X;
												m_Width = this.m_PntSegment[j+1].X - m_StartPointX;
											}

											m_rect.X = (int)m_StartPointX;
											m_rect.Y = (int)m_StartPointY;
											m_rect.Width = (int)m_Width;
											m_rect.Height = (int)m_Height;

											if ((m_rect.Height != -1) && (m_rect.Width != -1) && (m_rect.X != -1) && (m_rect.Y != -1)
												&& m_rect.Contains((int)((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].X, (int)this.m_PntSegment[j].Y))
											{
												PointF intsecPnt = new PointF(((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].X, this.m_PntSegment[j].Y);
												// A crossing at one of this segment's own endpoints
												// is a corner, not a pass-over, so it is ignored.
												if ((intsecPnt != this.m_PntSegment[j]) && (intsecPnt != this.m_PntSegment[j + 1]))
												{
													// The piece so far runs from p1 to 4 pixels before
													// the crossing; p1 then moves 4 pixels past it.
													// Example: (0,50) to (100,50) crossing at X 40
													// records (0,50) and (36,50), then p1 becomes
													// (44,50).
													objJumperPoint.Add(p1);
													if (intsecPnt.X < p2.X)
													{
														this.DrawjumperAt(g, objPen, intsecPnt, false);
														objJumperPoint.Add(new PointF(intsecPnt.X - 4, intsecPnt.Y));
														p1.X = intsecPnt.X + 4;
													}
													else
													{
														this.DrawjumperAt(g, objPen, intsecPnt, false);
														objJumperPoint.Add(new PointF(intsecPnt.X + 4, intsecPnt.Y));
														p1.X = intsecPnt.X - 4;
													}
													p1.Y = intsecPnt.Y;
													bIsJump = true;
												}
											}
										}

										// Same logic with roles swapped: another connection's
										// horizontal segment against this vertical one, with the
										// crossing at (this X, other Y) and the gap taken along Y.
										if ((((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].Y == ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].Y)
											&& (this.m_PntSegment[j].X == this.m_PntSegment[j + 1].X))
										{
											if (((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].X > ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].X)
											{
												m_StartPointX = ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].X;
												m_Width = ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].X
															- m_StartPointX;
											}
											else if (((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].X < ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].X)
											{
												m_StartPointX = ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].X;
												m_Width = ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k + 1].X
															- m_StartPointX;
											}

											if (this.m_PntSegment[j].Y > this.m_PntSegment[j + 1].Y)
											{
												m_StartPointY = this.m_PntSegment[j + 1].Y;
												m_Height = this.m_PntSegment[j].Y - m_StartPointY;
											}
											else if (this.m_PntSegment[j].Y < this.m_PntSegment[j + 1].Y)
											{
												m_StartPointY = this.m_PntSegment[j].Y;
												m_Height = this.m_PntSegment[j + 1].Y - m_StartPointY;
											}

											m_rect.X = (int)m_StartPointX;
											m_rect.Y = (int)m_StartPointY;
											m_rect.Width = (int)m_Width;
											m_rect.Height = (int)m_Height;
											if ((m_rect.Height != -1) && (m_rect.Width != -1) && (m_rect.X != -1) && (m_rect.Y != -1)
												&& m_rect.Contains((int)this.m_PntSegment[j].X, (int)((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].Y))
											{
												PointF intPnt = new PointF(this.m_PntSegment[j].X, ((Connection)this.m_objConnectionsToPaint[i]).PointSegments[k].Y);
												if ((intPnt != this.m_PntSegment[j]) && (intPnt != this.m_PntSegment[j + 1]))
												{
													objJumperPoint.Add(p1);
													if (intPnt.Y < p2.Y)
													{
														this.DrawjumperAt(g, objPen, intPnt, true);
														objJumperPoint.Add(new PointF(intPnt.X, intPnt.Y - 4));
														p1.Y = intPnt.Y + 4;
													}
													else
													{
														this.DrawjumperAt(g, objPen, intPnt, true);
														objJumperPoint.Add(new PointF(intPnt.X, intPnt.Y + 4));
														p1.Y = intPnt.Y - 4;
													}
													p1.X = intPnt.X;
													bIsJump = true;
												}
											}
										}
									}
								}
							}
						}

						// The final piece from p1 to p2 is added. The collected points are ordered
						// with Pointsort and drawn in pairs (0-1, 2-3, …), leaving 8-pixel gaps
						// under the arcs. Continuing the example, pairs (0,50)-(36,50) and
						// (44,50)-(100,50) are drawn.
						if (bIsJump)
						{
							objJumperPoint.Add(p1);
							objJumperPoint.Add(p2);
							objJumperPoint.Sort(new Pointsort());
							for (int i = 0; i < (objJumperPoint.Count - 1); i = i + 2)
							{
								g.DrawLine(objPen, (PointF)objJumperPoint[i], (PointF)objJumperPoint[i + 1]);
							} // end of loop
							code[j] = 1;
							bIsJump = false;
						}
					}
				}
				// Every segment not already drawn in pieces is stroked whole, which is also the
				// only pass when no crossing checks ran.
				for (int i = 0; i < objPointSegment.Length - 1; i++)
				{
					if (code[i] != 1)
					{
						g.DrawLine(objPen, objPointSegment[i], objPointSegment[i + 1]);
					}
				}
			} // end of if
		} // end of method

		/// <summary>
		/// The arc sits in an 8-by-8 box centred on the crossing. GDI+ measures angles clockwise
		/// from the X axis with Y pointing down. A horizontal line gets 180° to 360°, an upward
		/// hump, and a vertical line gets 270° to 450°, a hump to the right.
		/// </summary>
		private void DrawjumperAt(Graphics g, Pen objPen, PointF objPnt, bool IsVertical)
		{
			if ((g != null) && (objPen != null))
			{
				int nWidth = 8;
				int nHeight = 8;
				if (IsVertical)
				{
					g.DrawArc(objPen, objPnt.X - 4, objPnt.Y - 4, nWidth, nHeight, 270, 180);
				}
				else
				{
					g.DrawArc(objPen, objPnt.X - 4, objPnt.Y - 4, nWidth, nHeight, 180, 180);
				}
			} // end of if
		} // end of method

		/// <summary>
		/// Paint the desired connection
		/// </summary>
		private void PaintConnection(Graphics g)
		{
			// Nothing is drawn unless both connectors are assigned and visible.
			if (g != null)
			{
				if ((this.m_OutputShape != null) && (this.m_InputShape != null)
					&& this.m_InputShape.Visible
					&& this.m_OutputShape.Visible)
				{
					this.m_Pen.Width = 1;

					try
					{
						// The colour comes from the rules manager's SelectionColor when selected.
						// Otherwise it is the entity's StateColor when the canvas allows state
						// colours, else its BodyColor. Any exception while reading these falls
						// back to black.
						if (this.IsSelected)
						{
							this.m_Pen.Color = Color.FromName(this.m_objIRulesMgr.GetPropertyValue(this.Entity.EntityTypeCode, "SelectionColor"));
						}
						else
						{
							if (this.m_objCnv != null  && this.m_objCnv.m_objFeatures.m_bAllowStateColor)
							{
								this.m_Pen.Color = Color.FromName(this.Entity.GetPropertyValue("StateColor"));
							}
							else
							{
								this.m_Pen.Color = Color.FromName(this.Entity.GetPropertyValue("BodyColor"));
							}
						}
					}
					catch
					{
						this.m_Pen.Color = Color.Black;
					}
				
					// The route is rebuilt on every paint, so moved shapes are followed without
					// any explicit notification.
					this.ComputeConnectionDimension();

					this.DrawConnection(g, m_Pen, this.m_PntSegment);
				} // end of if
			} // end of if
		} // end of method

		public override void Paint(Graphics g, Canvas objCnv)
		{
			if (objCnv != null)
			{
				// A null canvas keeps the previously stored one, so DrawConnection can still find
				// other connections.
				m_objCnv = objCnv;
			}

			this.PaintConnection(g);
		} // end of method

		/// <summary>
		/// Hovering never reports anything for a connection.
		/// </summary>
		public override bool MouseHover(Point objPoint, Canvas objCnv)
		{
			return false;
		} // end of method

		/// <summary>
		/// Moving does nothing; the route follows the connectors at the next paint instead.
		/// </summary>
		public override void Move(Point objPoint, Canvas objCnv)
		{
		} // end of method

		/// <summary>
		/// To calculate the connection dimension
		/// </summary>
		private void ComputeConnectionDimension()
		{
			// Five side pairings (output side, input side) are handled: Left/Right, Right/Left,
			// Bottom/Left, Top/Bottom and Bottom/Top. For any other pairing the array keeps its
			// previous values. Without both connectors nothing changes.
			if ((this.m_OutputShape != null) && (this.m_InputShape != null))
			{
				#region Compute the Mid points

				PointF m_OuputPnt = this.m_OutputShape.ConnectionPoint;
				PointF m_OuputPnt1 = new PointF(m_OuputPnt.X, this.m_OutputShape.ConnectionPoint.Y);
				enmSide m_srcPlain = this.m_OutputShape.Side;

				PointF m_InputPnt = this.m_InputShape.ConnectionPoint;
				PointF m_InputPnt1 = new PointF(m_InputPnt.X, this.m_InputShape.ConnectionPoint.Y);
				enmSide m_destPlain = this.m_InputShape.Side;

				// Here the stub spans are 0, so points 1 and 4 coincide with the endpoints.
				if (m_srcPlain == enmSide.Left && m_destPlain == enmSide.Right)
				{
					this.m_PntSegment[5] = new PointF(m_OuputPnt1.X, m_OuputPnt1.Y);
					this.m_PntSegment[0] = new PointF(m_InputPnt1.X, m_InputPnt1.Y);
					int nSpanY = 0;
					int nSpanX = 0;
					this.m_PntSegment[4] = new PointF(m_OuputPnt1.X - nSpanX, m_OuputPnt1.Y);
					this.m_PntSegment[1] = new PointF(m_InputPnt1.X + nSpanY, m_InputPnt1.Y);
					float m_Width = Math.Abs(this.m_PntSegment[1].X - this.m_PntSegment[4].X);
					this.m_PntSegment[2] = new PointF();
					this.m_PntSegment[3] = new PointF();
					// Output left of input: the route goes vertically to the average Y of points 1
					// and 4, across horizontally, then vertically to the output.
					if (m_OuputPnt1.X < m_InputPnt1.X)
					{
						this.m_PntSegment[2].X = this.m_PntSegment[1].X;
						this.m_PntSegment[2].Y = ((this.m_PntSegment[1].Y + this.m_PntSegment[4].Y) / 2) - nSpanY;
						this.m_PntSegment[3].X = this.m_PntSegment[4].X;
						this.m_PntSegment[3].Y = ((this.m_PntSegment[1].Y + this.m_PntSegment[4].Y) / 2) - nSpanY;
					}
					else
					{
						// Otherwise the vertical bend's X is a fraction of the horizontal span.
						// The fraction is 75 − 12 × (element 0 of the input parent's block cell
						// mod 5) percent, so 75, 63, 51, 39 or 27.
						ArrayList src_inCell = this.m_InputShape.Parent.GetBlockCell();
						ArrayList dest_outCell = this.m_OutputShape.Parent.GetBlockCell();

						// When element 1 of the two block cells differs by more than 1, the span
						// is fixed at 40 and measured back from point 4. Example: element 0 = 7
						// gives 7 mod 5 = 2, so 51%, and point 2 sits 20.4 left of point 4.
						if (Math.Abs((int)src_inCell[1] - (int)dest_outCell[1]) > 1)
						{
							m_Width = 40;
							this.m_PntSegment[2].X = this.m_PntSegment[4].X - (m_Width * ((75 - (((int)src_inCell[0] % 5) * 12))) / 100);
						}
						else
						{
							this.m_PntSegment[2].X = this.m_PntSegment[1].X + ((m_Width * ((75 - (((int)src_inCell[0] % 5) * 12)))) / 100);
						}
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;
						this.m_PntSegment[3].X = this.m_PntSegment[2].X;
						this.m_PntSegment[3].Y = this.m_PntSegment[4].Y;
					}

					// Both connectors on the same parent shape: the middle run is lifted to 5
					// pixels above that shape's top (nSpanY is 0 here) so the loop clears the
					// shape.
					if (m_InputShape.Parent.Entity.GetPropertyValue("Id") == m_OutputShape.Parent.Entity.GetPropertyValue("Id"))
					{
						this.m_PntSegment[2].X = this.m_PntSegment[1].X;
						this.m_PntSegment[2].Y = this.m_InputShape.Parent.Rect.Y - nSpanY - 5;
						this.m_PntSegment[3].X = this.m_PntSegment[4].X;
						this.m_PntSegment[3].Y = this.m_InputShape.Parent.Rect.Y - nSpanY - 5;
					}
				}

				// Point 0 is the output and point 5 the input in this pairing. The stubs reach 10
				// pixels right of the output and 10 pixels left of the input.
				if (m_srcPlain == enmSide.Right && m_destPlain == enmSide.Left)
				{
					this.m_PntSegment[5] = new PointF(m_InputPnt1.X, m_InputPnt1.Y);
					this.m_PntSegment[0] = new PointF(m_OuputPnt1.X, m_OuputPnt1.Y);

					int nSpanY = 10;
					int nSpanX = 10;

					this.m_PntSegment[4] = new PointF(m_InputPnt1.X - nSpanX, m_InputPnt1.Y);
					this.m_PntSegment[1] = new PointF(m_OuputPnt1.X + nSpanY, m_OuputPnt1.Y);

					this.m_PntSegment[2] = new PointF();
					this.m_PntSegment[3] = new PointF();
					// Input left of output: the middle run goes horizontally at the average Y
					// minus 10.
					if (m_InputPnt1.X < m_OuputPnt1.X)
					{
						this.m_PntSegment[2].X = this.m_PntSegment[1].X;
						this.m_PntSegment[2].Y = ((this.m_PntSegment[1].Y + this.m_PntSegment[4].Y) / 2) - nSpanY;
						this.m_PntSegment[3].X = this.m_PntSegment[4].X;
						this.m_PntSegment[3].Y = ((this.m_PntSegment[1].Y + this.m_PntSegment[4].Y) / 2) - nSpanY;
					}
					else
					{
						// Otherwise points 2 and 3 coincide at (point 4 X, point 1 Y), giving one
						// horizontal run then one vertical drop.
						this.m_PntSegment[2].X = this.m_PntSegment[4].X;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;
						this.m_PntSegment[3].X = this.m_PntSegment[4].X;
						this.m_PntSegment[3].Y = this.m_PntSegment[1].Y;
					}

					// Same-parent loop as above, here 15 pixels above the shape's top because
					// nSpanY is 10.
					if (m_InputShape.Parent.Entity.GetPropertyValue("Id") == m_OutputShape.Parent.Entity.GetPropertyValue("Id"))
					{
						this.m_PntSegment[2].X = this.m_PntSegment[1].X;
						this.m_PntSegment[2].Y = this.m_InputShape.Parent.Rect.Y - nSpanY - 5;
						this.m_PntSegment[3].X = this.m_PntSegment[4].X;
						this.m_PntSegment[3].Y = this.m_InputShape.Parent.Rect.Y - nSpanY - 5;
					}
				}

				// Stubs are vertical: point 4 is 10 pixels above the output and point 1 is 10
				// pixels below the input.
				if (m_srcPlain == enmSide.Bottom && m_destPlain == enmSide.Left)
				{
					this.m_PntSegment[5] = new PointF(m_OuputPnt1.X, m_OuputPnt1.Y);
					this.m_PntSegment[0] = new PointF(m_InputPnt1.X, m_InputPnt1.Y);
					int nSpanY = 10;
					int nSpanX = 10;

					this.m_PntSegment[4] = new PointF(m_OuputPnt1.X, m_OuputPnt1.Y - nSpanX);
					this.m_PntSegment[1] = new PointF(m_InputPnt1.X, m_InputPnt1.Y + nSpanY);
					float m_src2destX = this.m_PntSegment[1].X - this.m_PntSegment[4].X;
					float m_Dest2SrcY = this.m_PntSegment[1].Y - this.m_PntSegment[4].Y;

					this.m_PntSegment[2] = new PointF();
					this.m_PntSegment[3] = new PointF();
					// A vertical gap (point 1 Y − point 4 Y) from −60 to 0 bends at the vertical
					// midpoint directly above point 4. Example: output (100,200) and input
					// (300,150) give points (100,190) and (300,160); the gap is −30, so point 3 is
					// (100,175) and point 2 is (100,160).
					if (((m_Dest2SrcY <= 0 && m_Dest2SrcY >= -60)) || ((m_src2destX <= 40 && m_Dest2SrcY >= -40) && (m_Dest2SrcY <= 0)))
					{

						this.m_PntSegment[3].X = this.m_PntSegment[4].X;
						this.m_PntSegment[3].Y = (this.m_PntSegment[4].Y + this.m_PntSegment[1].Y) / 2;

						this.m_PntSegment[2].X = this.m_PntSegment[3].X;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;

					}
					else
					{
						// Otherwise the vertical run sits at the horizontal midpoint of points 1
						// and 4 minus 10.
						this.m_PntSegment[2].X = ((this.m_PntSegment[1].X + this.m_PntSegment[4].X) / 2) - nSpanY;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;

						this.m_PntSegment[3].X = ((this.m_PntSegment[1].X + this.m_PntSegment[4].X) / 2) - nSpanY;
						this.m_PntSegment[3].Y = this.m_PntSegment[4].Y;
					}

					// Same parent: the vertical run moves 15 pixels left of the shape's left edge.
					if (m_InputShape.Parent.Entity.GetPropertyValue("Id") == m_OutputShape.Parent.Entity.GetPropertyValue("Id"))
					{
						this.m_PntSegment[2].X = this.m_InputShape.Parent.Rect.X - nSpanY - 5;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;

						this.m_PntSegment[3].X = this.m_InputShape.Parent.Rect.X - nSpanY - 5;
						this.m_PntSegment[3].Y = this.m_PntSegment[4].Y;
					}
				}

				// Same construction and thresholds as Bottom/Left, including the stub directions.
				if (m_srcPlain == enmSide.Top && m_destPlain == enmSide.Bottom)
				{
					this.m_PntSegment[5] = new PointF(m_OuputPnt1.X, m_OuputPnt1.Y);
					this.m_PntSegment[0] = new PointF(m_InputPnt1.X, m_InputPnt1.Y);
					int nSpanY = 10;
					int nSpanX = 10;

					this.m_PntSegment[4] = new PointF(m_OuputPnt1.X, m_OuputPnt1.Y - nSpanX);
					this.m_PntSegment[1] = new PointF(m_InputPnt1.X, m_InputPnt1.Y + nSpanY);
					float m_src2destX = this.m_PntSegment[1].X - this.m_PntSegment[4].X;
					float m_Dest2SrcY = this.m_PntSegment[1].Y - this.m_PntSegment[4].Y;

					this.m_PntSegment[2] = new PointF();
					this.m_PntSegment[3] = new PointF();
					if (((m_Dest2SrcY <= 0 && m_Dest2SrcY >= -60)) || ((m_src2destX <= 40 && m_Dest2SrcY >= -40) && (m_Dest2SrcY <= 0)))
					{

						this.m_PntSegment[3].X = this.m_PntSegment[4].X;
						this.m_PntSegment[3].Y = (this.m_PntSegment[4].Y + this.m_PntSegment[1].Y) / 2;

						this.m_PntSegment[2].X = this.m_PntSegment[3].X;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;

					}
					else
					{
						this.m_PntSegment[2].X = ((this.m_PntSegment[1].X + this.m_PntSegment[4].X) / 2) - nSpanY;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;

						this.m_PntSegment[3].X = ((this.m_PntSegment[1].X + this.m_PntSegment[4].X) / 2) - nSpanY;
						this.m_PntSegment[3].Y = this.m_PntSegment[4].Y;
					}

					if (m_InputShape.Parent.Entity.GetPropertyValue("Id") == m_OutputShape.Parent.Entity.GetPropertyValue("Id"))
					{
						this.m_PntSegment[2].X = this.m_InputShape.Parent.Rect.X - nSpanY - 5;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;

						this.m_PntSegment[3].X = this.m_InputShape.Parent.Rect.X - nSpanY - 5;
						this.m_PntSegment[3].Y = this.m_PntSegment[4].Y;
					}
				}
				// Stub directions are reversed here: point 4 is 10 pixels below the output and
				// point 1 is 10 pixels above the input. The same −60 to 0 test chooses the bend
				// shape.
				if (m_srcPlain == enmSide.Bottom && m_destPlain == enmSide.Top)
				{
					this.m_PntSegment[5] = new PointF(m_OuputPnt1.X, m_OuputPnt1.Y);
					this.m_PntSegment[0] = new PointF(m_InputPnt1.X, m_InputPnt1.Y);
					int nSpanY = 10;
					int nSpanX = 10;

					this.m_PntSegment[4] = new PointF(m_OuputPnt1.X, m_OuputPnt1.Y + nSpanX);
					this.m_PntSegment[1] = new PointF(m_InputPnt1.X, m_InputPnt1.Y - nSpanY);
					float m_src2destX = this.m_PntSegment[1].X - this.m_PntSegment[4].X;
					float m_Dest2SrcY = this.m_PntSegment[1].Y - this.m_PntSegment[4].Y;

					this.m_PntSegment[2] = new PointF();
					this.m_PntSegment[3] = new PointF();
					if (((m_Dest2SrcY <= 0 && m_Dest2SrcY >= -60)) || ((m_src2destX <= 40 && m_Dest2SrcY >= -40) && (m_Dest2SrcY <= 0)))
					{

						this.m_PntSegment[3].X = this.m_PntSegment[4].X;
						this.m_PntSegment[3].Y = (this.m_PntSegment[4].Y + this.m_PntSegment[1].Y) / 2;

						this.m_PntSegment[2].X = this.m_PntSegment[3].X;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;

					}
					else
					{
						this.m_PntSegment[2].X = ((this.m_PntSegment[1].X + this.m_PntSegment[4].X) / 2) - nSpanY;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;

						this.m_PntSegment[3].X = ((this.m_PntSegment[1].X + this.m_PntSegment[4].X) / 2) - nSpanY;
						this.m_PntSegment[3].Y = this.m_PntSegment[4].Y;
					}

					if (m_InputShape.Parent.Entity.GetPropertyValue("Id") == m_OutputShape.Parent.Entity.GetPropertyValue("Id"))
					{
						this.m_PntSegment[2].X = this.m_InputShape.Parent.Rect.X - nSpanY - 5;
						this.m_PntSegment[2].Y = this.m_PntSegment[1].Y;

						this.m_PntSegment[3].X = this.m_InputShape.Parent.Rect.X - nSpanY - 5;
						this.m_PntSegment[3].Y = this.m_PntSegment[4].Y;
					}
				}
				#endregion
			} // end of if
		} // end of method

		#endregion ( Public Functions )

		#endregion

		#region Event Handling Methods

		/// <summary>
		/// Forwards to the canvas only when one has been stored; with no canvas the click has no
		/// effect.
		/// </summary>
		private void DeleteClick(Object objSender, System.EventArgs e)
		{
			if (this.m_objCnv != null)
			{
				this.m_objCnv.DeleteFunction();
			}
		} // end of method

		#endregion

		#region Events

		#endregion

		#region Properties

		/// <summary>
		/// Exposes the internal point array itself, so other connections read these points live
		/// during jumper detection.
		/// </summary>
		public PointF[] PointSegments
		{
			get
			{
				return this.m_PntSegment;
			}
		}

		/// <summary>
		/// Only used when no canvas has been stored, since DrawConnection replaces it from the
		/// canvas otherwise.
		/// </summary>
		public ShapeEntityCollection ConnectionsToPaint
		{
			set { this.m_objConnectionsToPaint = value; }
		}

		#endregion

		#region Data Elements

		#endregion

		#region No Longer Used
		#endregion
		#endregion
		#endregion

		/// <summary>
		/// Fixed at six points; the Hit, Invalidate and DrawConnection loops and the five-entry
		/// code array in DrawConnection all assume that length.
		/// </summary>
		private PointF[] m_PntSegment = new System.Drawing.PointF[6];
		/// <summary>
		/// Index of the inner segment under the last point passed to Hit(Point), or -1.
		/// </summary>
		private int nHitIndex = -1;

		private float m_PenWidth = 1.0F;
		/// <summary>
		/// One pen reused for every paint; its width is forced to 1 and its colour is reset each
		/// time.
		/// </summary>
		private Pen m_Pen = new Pen(Color.Black, 1.0f);

	} // end of class
} // end of namespace

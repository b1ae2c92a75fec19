/*
 * Paints the editor's scene onto a Graphics surface: connections first, then partitions and
 * devices in the order of the z-index layer list, with labels, selection highlights and lock
 * icons. Shapes are mapped to screen space through ReturnRectangleWithZoom and related coordinate
 * helpers, while some stored rectangles stay in unzoomed model coordinates and are converted only
 * when drawn. Drawing a selected partition or device also adds it to m_arlstListOfSelectedEntities
 * if it is absent, so painting keeps that shared list in step with the selection flags. In
 * connection mode, highlighting a device also refreshes the eight handle rectangles in
 * m_objConModeCurDeviceRects. Errors are reported through m_objIExceptionMgr as info rather than
 * rethrown, so a failure ends only the method it occurs in.
 */
#region using

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace ToolFramework
{
	/// <summary>
	/// This partial class contains the whole logic of drawing the entities on the control.
	/// </summary>
	public partial class EditorControl : UserControl
	{
		#region Class method

		/// <summary>
		/// This function draws the lock icon next to the given position, adjusted to the zoom level.
		/// </summary>
		/// <param name="objGraphics"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		private void DrawLockIcon(Graphics objGraphics, int x, int y)
		{
			// The icon is loaded from a path relative to the process's current directory on every
			// call, asking for the 8 by 8 image in the file.
			Icon Lock = new Icon("Images\\PE_Lock.ico", 8, 8);
			// Starts one icon size up and to the left of the given point, which callers pass in
			// unzoomed model coordinates.
			Point p = new Point(x - Lock.Width, y - Lock.Height);

			// Moves the point back by 3 pixels expressed in model units, so at zoom 1 with x=100,
			// y=50 and an 8 pixel icon the point becomes (95,45).
			p.Offset(Convert.ToInt32(3 / Fzoomlevel), Convert.ToInt32(3 / Fzoomlevel));
			// Scales to screen space and adds (zoom - 1) times the icon size, so at zoom 1 the
			// example draws at (95,45), and each extra zoom step shifts the icon one icon size
			// further right and down.
			objGraphics.DrawIcon(Lock, (int)(p.X * Fzoomlevel + (Fzoomlevel - 1) * Lock.Width), (int)(p.Y * Fzoomlevel + (Fzoomlevel - 1) * Lock.Height));
		}

		/// <summary>
		/// This function Draw the partitions.
		/// </summary>
		/// <param name="objGraphics"></param>
		/// <param name="objPartition"></param>
		public void DrawPartition(Graphics objGraphics, Partition objPartition)
		{
			string strMethodName = "DrawPartition";
			Partition objCurrentShape = objPartition;
			Color cSelectionColor = objCurrentShape.m_cSelectionColor;
			Font objTextFont = new Font("Verdana", 10);
			SolidBrush objTextBrush = new SolidBrush(Color.Black);

			// Hidden partitions draw nothing and are not added to the selection list, even when
			// they are flagged as selected.
			if (objCurrentShape.m_blnIsVisible)
			{
				try
				{
					// If rotation is zero, then get the rectangle object else get the graphicspath object.
					RectangleF rec = this.ReturnRectangleWithZoom(objCurrentShape);
					this.ReturnRectangleWithoutZoom(objCurrentShape);

					// Every category draws a translucent body (alpha 75 of the body colour) and a
					// solid outline, then a body-coloured label box at an anchor point, with any
					// image placed to the right of the text and the name drawn over the box.
					switch (objCurrentShape.m_enmShapeCategory)
					{
						case enmShapeCategory.RECTANGLE:
							// Measured before the rotation branch because both branches size the
							// label box from the name text.
							SizeF tempSize = objGraphics.MeasureString(objCurrentShape.m_strName, objTextFont);
							PointF ImagePosition = new PointF(rec.X + tempSize.Width, rec.Y);
							// Unrotated rectangles use the zoomed bounding rectangle directly;
							// rotated ones draw the stored path instead, because a plain rectangle
							// cannot show the rotation.
							if (objCurrentShape.m_fltAngle == 0)
							{
								objGraphics.FillRectangle(new SolidBrush(Color.FromArgb(75, objCurrentShape.m_cBodyColor.R, objCurrentShape.m_cBodyColor.G, objCurrentShape.m_cBodyColor.B)), rec);
								objGraphics.DrawRectangle(new Pen(objCurrentShape.m_cBodyColor), rec.X, rec.Y, rec.Width, rec.Height);

								if (objCurrentShape.m_objImage != null)
								{
									// With an image, the label box is text width plus image width
									// wide and image height tall, so a 60 pixel name beside a 16
									// by 16 image gives a 76 by 16 box.
									objGraphics.FillRectangle(new SolidBrush(objCurrentShape.m_cBodyColor), rec.X, rec.Y, objCurrentShape.m_objImage.Width + tempSize.Width, objCurrentShape.m_objImage.Height);
									objGraphics.DrawImage(objCurrentShape.m_objImage, ImagePosition);
								}
								else
								{
									objGraphics.FillRectangle(new SolidBrush(objCurrentShape.m_cBodyColor), rec.X, rec.Y, tempSize.Width, tempSize.Height);
								}

								// The name is drawn last so that it sits on top of the label box.
								objGraphics.DrawString(objCurrentShape.m_strName, objTextFont, new SolidBrush(objCurrentShape.m_cTextColor), rec.Location);
							}
							else
							{
								// The stored path is passed through AddAutoScrollPositionToGP so
								// it lines up with the scrolled view; CloseFigure is applied to
								// the returned path before it is outlined.
								GraphicsPath tempGP = AddAutoScrollPositionToGP(objCurrentShape.m_objGraphicsPath);
								objGraphics.FillPath(new SolidBrush(Color.FromArgb(75, objCurrentShape.m_cBodyColor.R, objCurrentShape.m_cBodyColor.G, objCurrentShape.m_cBodyColor.B)), tempGP);
								tempGP.CloseFigure();
								objGraphics.DrawPath(new Pen(objCurrentShape.m_cBodyColor), tempGP);

								// The label of a rotated rectangle is anchored at its leftmost
								// point, converted to zoomed coordinates, so it follows the
								// rotated outline rather than the bounding rectangle's corner.
								PointF objNewPnt = CalculateMinLeftPointOnRotatedObject(objCurrentShape);
								rec.Location = ReturnCoordinatesWithZoom(objNewPnt.X, objNewPnt.Y);
								ImagePosition = new PointF(rec.X + tempSize.Width, rec.Y);
								if (objCurrentShape.m_objImage != null)
								{
									objGraphics.FillRectangle(new SolidBrush(objCurrentShape.m_cBodyColor), rec.X, rec.Y, objCurrentShape.m_objImage.Width + tempSize.Width, objCurrentShape.m_objImage.Height);
									objGraphics.DrawImage(objCurrentShape.m_objImage, ImagePosition);
								}
								else
								{
									objGraphics.FillRectangle(new SolidBrush(objCurrentShape.m_cBodyColor), rec.X, rec.Y, tempSize.Width, tempSize.Height);
								}

								objGraphics.DrawString(objCurrentShape.m_strName, objTextFont, new SolidBrush(objCurrentShape.m_cTextColor), rec.Location);
							}
							break;

						// Ellipses are filled and outlined within the zoomed bounding rectangle,
						// and the label anchors at that rectangle's top-left, which lies outside
						// the ellipse itself.
						case enmShapeCategory.ELLIPSE:
							objGraphics.FillEllipse(new SolidBrush(Color.FromArgb(75, objCurrentShape.m_cBodyColor.R, objCurrentShape.m_cBodyColor.G, objCurrentShape.m_cBodyColor.B)), rec);
							objGraphics.DrawEllipse(new Pen(objCurrentShape.m_cBodyColor), rec);
							tempSize = objGraphics.MeasureString(objCurrentShape.m_strName, objTextFont);
							ImagePosition = new PointF(rec.X + tempSize.Width, rec.Y);
							// Unlike the rectangle case, an image label here also gets a 1 pixel
							// black border, drawn before the body-coloured fill.
							if (objCurrentShape.m_objImage != null)
							{
								objGraphics.DrawRectangle(new Pen(Color.Black, 1), rec.X, rec.Y, objCurrentShape.m_objImage.Width + tempSize.Width, objCurrentShape.m_objImage.Height);
								objGraphics.FillRectangle(new SolidBrush(objCurrentShape.m_cBodyColor), rec.X, rec.Y, objCurrentShape.m_objImage.Width + tempSize.Width, objCurrentShape.m_objImage.Height);
								objGraphics.DrawImage(objCurrentShape.m_objImage, ImagePosition);
							}
							else
							{
								objGraphics.FillRectangle(new SolidBrush(objCurrentShape.m_cBodyColor), rec.X, rec.Y, tempSize.Width, tempSize.Height);
							}

							objGraphics.DrawString(objCurrentShape.m_strName, objTextFont, new SolidBrush(objCurrentShape.m_cTextColor), rec.Location);
							break;

						case enmShapeCategory.POLYGON:
							// A polygon whose path has no points draws no body or label, but the
							// selection handling below still runs.
							if (objCurrentShape.m_objGraphicsPath.PointCount > 0)
							{
								tempSize = objGraphics.MeasureString(objCurrentShape.m_strName, objTextFont);
								ImagePosition = new PointF(rec.X + tempSize.Width, rec.Y);
								GraphicsPath tempGP = AddAutoScrollPositionToGP(objCurrentShape.m_objGraphicsPath);
								objGraphics.FillPath(new SolidBrush(Color.FromArgb(75, objCurrentShape.m_cBodyColor.R, objCurrentShape.m_cBodyColor.G, objCurrentShape.m_cBodyColor.B)), tempGP);
								tempGP.CloseFigure();
								objGraphics.DrawPath(new Pen(objCurrentShape.m_cBodyColor), tempGP);

								//Find point with least X value
								PointF pt = new PointF();
								// The first path point always replaces the default (0,0); after
								// that, a point replaces pt when its X is smaller or pt's X is 0.
								// For points (50,10), (20,40) and (30,5), pt becomes (50,10) and
								// then (20,40), and it stays there.
								for (int i = 0; i < objCurrentShape.m_objGraphicsPath.PathPoints.Length; i++)
								{
									if (objCurrentShape.m_objGraphicsPath.PathPoints[i].X < pt.X || pt.X == 0)
									{
										pt = objCurrentShape.m_objGraphicsPath.PathPoints[i];
									}
								}


								//Adjust the point with zoom level.
								rec.Location = ReturnCoordinatesWithZoom(pt.X, pt.Y);

								// Recomputed because the label anchor has just moved from the
								// bounding rectangle to the leftmost path point.
								ImagePosition = new PointF(rec.X + tempSize.Width, rec.Y);
								if (objCurrentShape.m_objImage != null)
								{
									objGraphics.FillRectangle(new SolidBrush(objCurrentShape.m_cBodyColor), rec.X, rec.Y, objCurrentShape.m_objImage.Width + tempSize.Width, objCurrentShape.m_objImage.Height);
									objGraphics.DrawImage(objCurrentShape.m_objImage, ImagePosition);
								}
								else
								{
									objGraphics.FillRectangle(new SolidBrush(objCurrentShape.m_cBodyColor), rec.X, rec.Y, tempSize.Width, tempSize.Height);
								}

								objGraphics.DrawString(objCurrentShape.m_strName, objTextFont, new SolidBrush(objCurrentShape.m_cTextColor), rec.Location);
							}
							break;
					}

					//If Shape is SELECTED, highlight it
					if (objCurrentShape.m_blnIsSelected == true)
					{
						// The Contains check stops repeated paints from adding the same partition
						// to the shared selection list more than once.
						if (!m_arlstListOfSelectedEntities.Contains(objCurrentShape))
						{
							m_arlstListOfSelectedEntities.Add(objCurrentShape);
						}

						HighlightSelectedSection(objGraphics, objCurrentShape);
					}
				}

				catch (Exception ex)
				{
					// Logged as info and not rethrown, so the caller can go on to draw the
					// remaining layers.
					m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.INFO, "Help");
				}
			}
		}
		

		/// <summary>
		/// This function draws the device
		/// </summary>
		/// <param name="objGraphics"></param>
		/// <param name="objCurrentShape"></param>
		public void DrawDevice(Graphics objGraphics, Shape objCurrentShape)
		{
			string strMethodName = "DrawDevice";
			if (objCurrentShape.m_blnIsVisible)
			{
				try
				{
					// The display text is drawn before the device body, so an image or border
					// painted afterwards can overlap it.
					DrawDisplayText(objGraphics, objCurrentShape);

					// If the entity is visible, then draw it.
					RectangleF rec = this.ReturnRectangleWithZoom(objCurrentShape);

					// A device marked as an image but with no image loaded falls back to drawing
					// its border rectangle.
					if (objCurrentShape.m_blnIsImage && objCurrentShape.m_objImage != null)
					{
						// DrawImage stretches the image to fill the zoomed rectangle.
						objGraphics.DrawImage(objCurrentShape.m_objImage, rec);
					}
					else
					{
						objGraphics.DrawRectangle(new Pen(new SolidBrush(objCurrentShape.m_cBorderColor)), rec.X, rec.Y,rec.Width, rec.Height);
					}

					//If Shape is SELECTED, highlight it
					if (objCurrentShape.m_blnIsSelected == true)
					{
						// Same selection-list bookkeeping as for partitions, keyed on the device
						// object.
						if (!m_arlstListOfSelectedEntities.Contains(objCurrentShape))
						{
							m_arlstListOfSelectedEntities.Add(objCurrentShape);
						}

						HighlightSelectedDevice( objGraphics, objCurrentShape);
					}
				}
				catch (Exception ex)
				{
					m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.INFO, "Help");
				}
			}
		}

		#region Draw Connection Lines
		/// <summary>
		/// This function is used to draw the connection line
		/// </summary>
		/// <param name="objGraphics"></param>
		private void DrawConnections(Graphics objGraphics)
		{
			string strMethodName = "DrawConnections";

			if (objGraphics != null)
			{
				try
				{
					// One try wraps the whole loop, so an exception on one connection skips every
					// connection after it for this paint.
					for (int i = 0; i < m_arlstConnection.Count; i++)
					{
						Connection objTempConnection = (Connection)m_arlstConnection[i];

						// Invisible connections are neither drawn nor highlighted.
						if (objTempConnection.m_blnIsVisible)
						{
							// An unselected connection is drawn as a plain line with arrows and a
							// label; a selected one is drawn only by HighlightConnection, in place
							// of the plain line.
							if (objTempConnection.m_blnIsSelected == false)
							{
								// The stored points are mapped for the view by
								// ReturnUpdatedPathPoints and rebuilt into a new path with the
								// original point types, so the point and type arrays must have the
								// same length.
								PointF[] tempPointArray = ReturnUpdatedPathPoints(objTempConnection.m_objGraphicsPath.PathPoints, objTempConnection);
								GraphicsPath updatedGP = new GraphicsPath(tempPointArray, objTempConnection.m_objGraphicsPath.PathTypes);
								objGraphics.DrawPath(new Pen(objTempConnection.m_cBorderColor, objTempConnection.m_intBorderWidth), updatedGP);

								// Here we draw the line to represent the default side of the connections
								DrawArrow(objGraphics, objTempConnection, false);

								PointF[] tempGPPointsWithLabel = new PointF[m_arlstConnection.Count + 1];
								tempGPPointsWithLabel = tempPointArray;

								Color objTextColor;

								// A "BodyTextColor" property on the entity overrides the
								// connection's text colour; ColorTranslator.FromHtml accepts
								// values such as "#FF0000" or a known colour name such as "Red".
								if (objTempConnection.m_objEntity.GetPropertyValue("BodyTextColor") != null)
								{
									try
									{
										objTextColor = System.Drawing.ColorTranslator.FromHtml(objTempConnection.m_objEntity.GetPropertyValue("BodyTextColor").ToString());
									}
									catch (Exception ex)
									{
										// A colour string that cannot be parsed falls back to the
										// connection's own text colour and is logged, without
										// stopping the label from being drawn.
										objTextColor = objTempConnection.m_cTextColor;
										m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.INFO, "Help");
									}
								}
								else
								{
									objTextColor = objTempConnection.m_cTextColor;
								}
								// The label is placed using the same mapped points as the line, so
								// it moves with zoom and scroll together with the line.
								DrawLabelForConnectionLine(objGraphics, tempGPPointsWithLabel, objTempConnection.m_objEntity.GetPropertyValue("Name"), objTextColor);
							}
							// Otherwise, we highlight it.
							else
							{
								HighlightConnection(objGraphics, objTempConnection);
							}
						}
					}
				}
				catch (Exception ex)
				{
					m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.INFO, "Help");
				}
			}
		}

		/// <summary>
		/// This function draw the Arrow at the connection points.
		/// </summary>
		/// <param name="objGraphics"></param>
		/// <param name="objTempConnection"></param>
		/// <param name="isSelected"></param>
		private void DrawArrow(Graphics objGraphics, Connection objTempConnection, bool isSelected)
		{
			Pen tempPen;
			// Selected arrows use the selection colour; both cases use the connection's
			// defaultArrowWidth rather than its border width.
			if (isSelected)
			{
				tempPen = new Pen(objTempConnection.m_cSelectionColor, objTempConnection.defaultArrowWidth);
			}
			else
			{
				tempPen = new Pen(objTempConnection.m_cBorderColor, objTempConnection.defaultArrowWidth);
			}

			tempPen.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
			// Only the end of the path gets an arrowhead, so each arrow path points toward its
			// last point.
			tempPen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;

			// The counter starts at 1 so that it equals the collection count on the final path:
			// with two arrow paths, the first uses ReturnUpdatedArrowPathPoints and the second
			// uses ReturnUpdatedArrowPathPointsForSecondDevice; with only one path, that path
			// takes the second-device mapping.
			int i = 1;
			foreach (GraphicsPath gp in objTempConnection.m_objArrowGPColl)
			{
				PointF[] interestPoints;
				if (i == objTempConnection.m_objArrowGPColl.Count)
				{
					interestPoints = ReturnUpdatedArrowPathPointsForSecondDevice(gp.PathPoints, objTempConnection);
				}
				else
				{
					interestPoints = ReturnUpdatedArrowPathPoints(gp.PathPoints);
				}

				// As with the line itself, the mapped points are paired with the original path
				// types, so both arrays must match in length.
				GraphicsPath transformGP = new GraphicsPath(interestPoints, gp.PathTypes);
				// This matrix is used to translate the area according to the horizontal and vertical position of the scroll bar.
				Matrix m = new Matrix();
				m.Translate(m_fltZoomAutoScollX, m_fltZoomAutoScrollY);

				objGraphics.DrawPath(tempPen, transformGP);
				i++;
			}
		}

		#endregion

		#region Draw Base objects
		/// <summary>
		/// Connections are drawn before any layer so that partitions and devices paint over them;
		/// the layers then paint in list order, so later entries in m_arlstZIndexLayers appear on
		/// top.
		/// </summary>
		private void DrawBaseShapeObjects(Graphics objGraphics)
		{
			DrawConnections(objGraphics);
			for (int i = 0; i < this.m_arlstZIndexLayers.Count; i++)
			{
				string tempType = this.m_arlstZIndexLayers[i].GetType().ToString();
				// Dispatch compares the runtime type's full name with the two constants, so an
				// object whose type name matches neither constant is skipped without drawing.
				switch (tempType)
				{
					case PARTITION_TYPE_NAME:
						DrawPartition(objGraphics, (Partition)this.m_arlstZIndexLayers[i]);
						break;
					case SHAPE_TYPE_NAME:
						DrawDevice(objGraphics,(Shape)this.m_arlstZIndexLayers[i]);
						break;
				}
			}
		}
		#endregion
		#endregion
		#region draw shape objects
		/// <summary>
		/// Draws a shape's display text, left-aligned with its zoomed rectangle, at the height
		/// chosen by m_enmDisplaySection; an empty display text draws nothing.
		/// </summary>
		private void DrawDisplayText(Graphics objGraphics, Shape objShape)
		{
			string strMethodName = "DrawDisplayText";
			if (objGraphics != null)
			{
				if (objShape != null)
				{
					if (objShape.m_strDisplayText != string.Empty)
					{
						try
						{
							PointF drawPoint = new PointF();

							// The shared m_objTextFont field is replaced with a new 10 point
							// Verdana font on every call.
							m_objTextFont = new Font("Verdana", 10);
							SizeF sizeOfText = objGraphics.MeasureString(objShape.m_strDisplayText, m_objTextFont);
							#region Calculate the Synch Label's Position

							SizeF tempGFSize = sizeOfText;
							SizeF newTemp = tempGFSize;
							RectangleF rect = ReturnRectangleWithZoom(objShape);
							// For a zoomed rectangle at Y=100 with height 60 and a text height of
							// 16: Top places the text at 84, just above the top edge; Middle at
							// 114, so the text's bottom sits on the centre line at 130; Bottom at
							// 116, one text height below the top edge. Any other section value
							// leaves the point at (0,0).
							switch (objShape.m_enmDisplaySection)
							{
								case enmDisplaySection.Top:
									{
										drawPoint = new PointF(rect.X, rect.Y - newTemp.Height);
										break;
									}

								case enmDisplaySection.Middle:
									{
										drawPoint = new PointF(rect.X, rect.Y + (rect.Height / 2) - newTemp.Height);
										break;
									}

								case enmDisplaySection.Bottom:
									{
										drawPoint = new PointF(rect.X, rect.Y + newTemp.Height);
										break;
									}
							}
							#endregion
							objGraphics.DrawString(objShape.m_strDisplayText, m_objTextFont, new SolidBrush(objShape.m_cTextColor), drawPoint);
						}

						catch (Exception ex)
						{
							m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.INFO, "Help");
						}
					}
				}
			}
		}

		/// <summary>
		/// This function highlights the currently selected device
		/// </summary>
		/// <param name="objGraphics"></param>
		/// <param name="objCurrentShape"></param>
		private void HighlightSelectedDevice(Graphics objGraphics, Shape objCurrentShape)
		{
			string strMethodName = "HighlightSelectedDevice";

			try
			{
				Color objSelectedColor = objCurrentShape.m_cSelectionColor;
				// The translucent brush uses alpha 75 of the selection colour, the same alpha as
				// the partition body fill.
				SolidBrush objSelectedBrush = new SolidBrush(Color.FromArgb(75, objSelectedColor.R, objSelectedColor.G, objSelectedColor.B));
				// Outside connection mode the selection is shown as a translucent box with an
				// outline; in connection mode it gets eight handles, and the device's connections
				// are highlighted too.
				if (this.CurrentMode != enmMode.ConnectionMode)
				{
					RectangleF rec = this.ReturnRectangleWithZoom(objCurrentShape);
					// Draw a rectangle in the form of the highlight

					objGraphics.FillRectangle(objSelectedBrush, rec);
					objGraphics.DrawRectangle(new Pen(objSelectedColor), rec.X, rec.Y, rec.Width , rec.Height);
					//Logic to place lock icon in line with highligted area
					if (objCurrentShape.LockOptions != 0)
					{
						// Passes the unzoomed rectangle corner because DrawLockIcon applies the
						// zoom itself; any nonzero LockOptions value shows the icon.
						DrawLockIcon(objGraphics, (int)objCurrentShape.m_objRectangleF.X, (int)objCurrentShape.m_objRectangleF.Y);
					}
				}
				else
				{
					// Handle size in pixels, used for both the drawn and the stored handles;
					// integer division halves it to 2 when a handle is centred on a midpoint.
					int intHighlightSize = 4;
					RectangleF rec =  this.ReturnRectangleWithZoom(objCurrentShape);
					objGraphics.FillRectangle(objSelectedBrush, rec.X, rec.Y, rec.Width, rec.Height);

					#region Highlight in zooming area.
					// Corner and edge-midpoint positions on the zoomed rectangle, used for the
					// handles drawn on screen.
					PointF TopLeft = new PointF(rec.Left, rec.Top);
					PointF TopRight = new PointF(rec.Right, rec.Top);
					PointF BottomLeft = new PointF(rec.Left, rec.Bottom);
					PointF BottomRight = new PointF(rec.Right, rec.Bottom);
					PointF TopMiddle = new PointF((TopLeft.X + TopRight.X) / 2, TopLeft.Y);
					PointF RightMiddle = new PointF(TopRight.X, (TopRight.Y + BottomRight.Y) / 2);
					PointF BottomMiddle = new PointF((BottomLeft.X + BottomRight.X) / 2, BottomLeft.Y);
					PointF LeftMiddle = new PointF(TopLeft.X, (TopLeft.Y + BottomLeft.Y) / 2);

					// The same eight positions on the unzoomed rectangle, used for the stored
					// handle rectangles further down.
					PointF TopLeftActual = new PointF(objCurrentShape.m_objRectangleF.Left, objCurrentShape.m_objRectangleF.Top);
					PointF TopRightActual = new PointF(objCurrentShape.m_objRectangleF.Right, objCurrentShape.m_objRectangleF.Top);
					PointF BottomLeftActual = new PointF(objCurrentShape.m_objRectangleF.Left, objCurrentShape.m_objRectangleF.Bottom);
					PointF BottomRightActual = new PointF(objCurrentShape.m_objRectangleF.Right, objCurrentShape.m_objRectangleF.Bottom);
					PointF TopMiddleActual = new PointF((TopLeftActual.X + TopRightActual.X) / 2, TopLeftActual.Y);
					PointF RightMiddleActual = new PointF(TopRightActual.X, (TopRightActual.Y + BottomRightActual.Y) / 2);
					PointF BottomMiddleActual = new PointF((BottomLeftActual.X + BottomRightActual.X) / 2, BottomLeftActual.Y);
					PointF LeftMiddleActual = new PointF(TopLeftActual.X, (TopLeftActual.Y + BottomLeftActual.Y) / 2);

					objSelectedBrush = new SolidBrush(objSelectedColor);
										
					// Each handle is offset to lie inside the rectangle: right and bottom handles
					// step back by the full size, middle ones by half. For a zoomed rectangle at
					// (10,20) sized 40 by 30, the top-middle handle starts at (28,20) and the
					// bottom-right one at (46,46).
					objGraphics.FillRectangle(objSelectedBrush, TopLeft.X, TopLeft.Y, intHighlightSize, intHighlightSize);
					objGraphics.FillRectangle(objSelectedBrush, TopMiddle.X - intHighlightSize / 2, TopMiddle.Y, intHighlightSize, intHighlightSize);
					objGraphics.FillRectangle(objSelectedBrush, TopRight.X - intHighlightSize, TopRight.Y, intHighlightSize, intHighlightSize);
					objGraphics.FillRectangle(objSelectedBrush, RightMiddle.X - intHighlightSize, RightMiddle.Y - intHighlightSize / 2, intHighlightSize, intHighlightSize);
					objGraphics.FillRectangle(objSelectedBrush, BottomRight.X - intHighlightSize, BottomRight.Y - intHighlightSize, intHighlightSize, intHighlightSize);
					objGraphics.FillRectangle(objSelectedBrush, BottomMiddle.X - intHighlightSize / 2, BottomMiddle.Y - intHighlightSize, intHighlightSize, intHighlightSize);
					objGraphics.FillRectangle(objSelectedBrush, BottomLeft.X, BottomLeft.Y - intHighlightSize, intHighlightSize, intHighlightSize);
					objGraphics.FillRectangle(objSelectedBrush, LeftMiddle.X, LeftMiddle.Y - intHighlightSize / 2, intHighlightSize, intHighlightSize);
										
					#endregion

					// Every connection attached to the device is highlighted, whether or not that
					// connection is itself selected.
					foreach (Connection objExistingConnection in objCurrentShape.m_arlstListOfConnections)
					{
						//Highlight any connection objects.
						HighlightConnection(objGraphics, objExistingConnection);
					}

					#region calculate rectangle objects( Top, Bottom, Left, Right, Top Middle , Left Middle, Right Middle, Bottom Middle)
					RectangleF tempRc = objCurrentShape.m_objRectangleF;
					
					
					// Stored in model coordinates, with slot 0 top-left, 1 top-right, 2
					// bottom-left and 3 bottom-right, then 4 to 7 the top, right, bottom and left
					// midpoints; code that reads this array depends on that slot order, and the
					// slots are refreshed only while a selected device is painted in connection
					// mode.
					m_objConModeCurDeviceRects[0] = new RectangleF(tempRc.X, tempRc.Y, intHighlightSize, intHighlightSize);
					m_objConModeCurDeviceRects[1] = new RectangleF(tempRc.Right - intHighlightSize, tempRc.Top, intHighlightSize, intHighlightSize);
					m_objConModeCurDeviceRects[3] = new RectangleF(tempRc.Right - intHighlightSize, tempRc.Bottom - intHighlightSize, intHighlightSize, intHighlightSize);
					m_objConModeCurDeviceRects[2] = new RectangleF(tempRc.Left, tempRc.Bottom - intHighlightSize, intHighlightSize, intHighlightSize);

					m_objConModeCurDeviceRects[4] = new RectangleF(TopMiddleActual.X - intHighlightSize / 2, TopMiddleActual.Y, intHighlightSize, intHighlightSize);
					m_objConModeCurDeviceRects[5] = new RectangleF(RightMiddleActual.X - intHighlightSize, RightMiddleActual.Y - intHighlightSize / 2, intHighlightSize, intHighlightSize);
					m_objConModeCurDeviceRects[6] = new RectangleF(BottomMiddleActual.X - intHighlightSize / 2, BottomMiddleActual.Y - intHighlightSize, intHighlightSize, intHighlightSize);
					m_objConModeCurDeviceRects[7] = new RectangleF(LeftMiddleActual.X, LeftMiddleActual.Y - intHighlightSize / 2, intHighlightSize, intHighlightSize);
					#endregion
				}

			}

			catch (Exception ex)
			{
				// Logged as info; a failure partway through can leave only some of the handles
				// drawn or stored.
				m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.INFO, "Help");
			}

		}


		#endregion
	}
}

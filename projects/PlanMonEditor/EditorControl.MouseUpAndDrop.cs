using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using ToolFramework;


namespace ToolFramework
{
	/// <summary>
	/// Represents the view window where all the device matrix is shown.
	/// </summary>
	public partial class EditorControl : UserControl
	{

		#region Enumerations

		// enmMode is declared once, in EditorControl.TypesAndImages.cs (the fuller copy); this older copy stays out of the build.
#if false
		/// <summary>
		/// Enumerates the different modes in which the editor control can operate.
		/// </summary>
		public enum enmMode
		{
			DefaultMode,
			ConnectionMode,
			SectionMode,
			RotationMode,
            HandOverMode
		}
#endif


		#endregion Enumerations

		#region Private - Methods

		/// <summary>
		/// Keeps the zoomed bounds of a moving item inside the visible client area by scrolling the
		/// control. Right and bottom overflow push the view forward by a fixed step, and left and
		/// top overflow pull it back. Left and top are only tested once the view is already
		/// scrolled, because there is nothing to scroll back to at the origin.
		/// </summary>
		private void MonitorEntityMovementAndScrollEditor(RectangleF objRect)
		{
			RectangleF objZoomedRect = ReturnRectangleWithZoom(objRect);
			float fltVisibleRight = ClientRectangle.Width + Math.Abs(AutoScrollPosition.X);
			float fltVisibleBottom = ClientRectangle.Height + Math.Abs(AutoScrollPosition.Y);
			// With no horizontal scroll the visible left edge is pinned to 0. Otherwise it equals
			// the absolute scroll offset, for example a width of 800 plus an offset of 300 gives a
			// right edge of 1100 and a left edge of 300.
			float fltVisibleLeft = Math.Abs(AutoScrollPosition.X) > 0 ? fltVisibleRight - ClientRectangle.Width : 0f;
			float fltVisibleTop = Math.Abs(AutoScrollPosition.Y) > 0 ? fltVisibleBottom - ClientRectangle.Height : 0f;
			bool blnNearOrigin = false;
			int intScrollX = 0;
			int intScrollY = 0;
			int intStep = 50;

			if (objZoomedRect.Right > fltVisibleRight)
			{
				intScrollX = (int)(objZoomedRect.Right - fltVisibleRight);
				// Each overflow check overwrites the near-origin flag, so the last matching edge
				// decides it. Left and top are checked after right and bottom and therefore win
				// when both apply.
				blnNearOrigin = objZoomedRect.Right < intStep;
				intStep = Math.Abs(intStep);
			}
			if (objZoomedRect.Bottom > fltVisibleBottom)
			{
				intScrollY = (int)(objZoomedRect.Bottom - fltVisibleBottom);
				blnNearOrigin = objZoomedRect.Bottom < intStep;
				intStep = Math.Abs(intStep);
			}
			if (fltVisibleLeft > 0f && objZoomedRect.Left < fltVisibleLeft)
			{
				intScrollX = (int)(fltVisibleLeft - objZoomedRect.Left);
				blnNearOrigin = objZoomedRect.Left < intStep;
				// A left or top overflow negates the step so that the later "position + step"
				// scrolls backwards. If both left and top overflow, the step is negated twice and
				// ends up positive again.
				intStep = -intStep;
			}
			if (fltVisibleTop > 0f && objZoomedRect.Top < fltVisibleTop)
			{
				intScrollY = (int)(fltVisibleTop - objZoomedRect.Top);
				blnNearOrigin = objZoomedRect.Top < intStep;
				intStep = -intStep;
			}

			// When the item is within one step of the origin, a fixed step could overshoot past
			// zero. Instead the view scrolls to the exact overflow amount, and an axis without
			// overflow keeps its current visible edge.
			if (blnNearOrigin)
			{
				int intOverflowX = intScrollX;
				int intOverflowY = intScrollY;
				intScrollX = intScrollX == 0 ? (int)fltVisibleLeft : intScrollX;
				intScrollY = intScrollY == 0 ? (int)fltVisibleTop : intScrollY;
				// Overflows of 8 pixels or less snap that axis to 0 rather than scrolling by a few
				// pixels.
				intScrollX = intOverflowX != 0 && intOverflowX <= 8 ? 0 : intScrollX;
				intScrollY = intOverflowY != 0 && intOverflowY <= 8 ? 0 : intScrollY;
				ScrollDrawControlToGivenPoint(new Point(intScrollX, intScrollY));
				return;
			}

			// Overflows under 5 pixels are ignored. An axis with no move keeps its current visible
			// left or top, so the target point never resets that axis to 0.
			intScrollX = intScrollX >= 5 ? Math.Abs(AutoScrollPosition.X) + intStep : 0;
			intScrollX = intScrollX == 0 ? (int)fltVisibleLeft : intScrollX;
			intScrollY = intScrollY >= 5 ? Math.Abs(AutoScrollPosition.Y) + intStep : 0;
			intScrollY = intScrollY == 0 ? (int)fltVisibleTop : intScrollY;
			if (intScrollX >= 5 || intScrollY >= 5)
			{
				ScrollDrawControlToGivenPoint(new Point(intScrollX, intScrollY));
			}
		}

		/// <summary>
		/// Chooses the anchor corner on the second device of a connection from the direction of the
		/// line between the two devices. The old corner is kept when it already faces the first
		/// device sensibly; otherwise a default facing corner is returned. Points with equal X and
		/// equal Y keep the old corner unchanged.
		/// </summary>
		private EditorControl.enmRectangleCorner FindSecondDeviceNewCorner(PointF pStart, PointF pEnd, EditorControl.enmRectangleCorner enmSecondDeviceOldCorner)
		{
			if (pStart.X < pEnd.X)
			{
				if (pStart.Y < pEnd.Y)
				{
					switch (enmSecondDeviceOldCorner)
					{
						case enmRectangleCorner.TopCenter:
						case enmRectangleCorner.TopRight:
						case enmRectangleCorner.LeftCenter:
						case enmRectangleCorner.BottomLeft:
							return enmSecondDeviceOldCorner;
						default:
							return enmRectangleCorner.TopLeft;
					}
				}
				// A purely horizontal line going right allows only left-side corners, and it
				// defaults to the middle of the left edge.
				if (pStart.Y == pEnd.Y)
				{
					switch (enmSecondDeviceOldCorner)
					{
						case enmRectangleCorner.TopLeft:
						case enmRectangleCorner.BottomLeft:
							return enmSecondDeviceOldCorner;
						default:
							return enmRectangleCorner.LeftCenter;
					}
				}
				switch (enmSecondDeviceOldCorner)
				{
					case enmRectangleCorner.TopLeft:
					case enmRectangleCorner.LeftCenter:
					case enmRectangleCorner.BottomCenter:
					case enmRectangleCorner.BottomRight:
						return enmSecondDeviceOldCorner;
					default:
						return enmRectangleCorner.BottomLeft;
				}
			}

			// A vertical line allows only top corners when going down and only bottom corners when
			// going up.
			if (pStart.X == pEnd.X)
			{
				if (pStart.Y < pEnd.Y)
				{
					switch (enmSecondDeviceOldCorner)
					{
						case enmRectangleCorner.TopLeft:
						case enmRectangleCorner.TopRight:
							return enmSecondDeviceOldCorner;
						default:
							return enmRectangleCorner.TopCenter;
					}
				}
				if (pStart.Y > pEnd.Y)
				{
					switch (enmSecondDeviceOldCorner)
					{
						case enmRectangleCorner.BottomLeft:
						case enmRectangleCorner.BottomRight:
							return enmSecondDeviceOldCorner;
						default:
							return enmRectangleCorner.BottomCenter;
					}
				}
				return enmSecondDeviceOldCorner;
			}

			if (pStart.Y < pEnd.Y)
			{
				switch (enmSecondDeviceOldCorner)
				{
					case enmRectangleCorner.TopLeft:
					case enmRectangleCorner.TopCenter:
					case enmRectangleCorner.BottomRight:
					case enmRectangleCorner.RightCenter:
						return enmSecondDeviceOldCorner;
					default:
						return enmRectangleCorner.TopRight;
				}
			}
			if (pStart.Y == pEnd.Y)
			{
				switch (enmSecondDeviceOldCorner)
				{
					case enmRectangleCorner.TopRight:
					case enmRectangleCorner.BottomRight:
						return enmSecondDeviceOldCorner;
					default:
						return enmRectangleCorner.RightCenter;
				}
			}
			switch (enmSecondDeviceOldCorner)
			{
				case enmRectangleCorner.BottomCenter:
				case enmRectangleCorner.BottomLeft:
				case enmRectangleCorner.RightCenter:
				case enmRectangleCorner.TopRight:
					return enmSecondDeviceOldCorner;
				default:
					return enmRectangleCorner.BottomRight;
			}
		}

		/// <summary>
		/// Rebuilds the arrow heads of a connection from its "Coordinates" property. The second
		/// pipe-separated part holds, after its last '!', a list of "start,end[,info]" segments
		/// separated by ':'. An arrow is added only for adjacent path point indices, where the
		/// start and end differ by exactly 1, and only when a third value is present.
		/// </summary>
		private void UpdateConnectionArrow(Connection objConnection)
		{
			PointF[] arrPathPoints = objConnection.m_objGraphicsPath.PathPoints;
			string strCoordinates = objConnection.m_objEntity.GetPropertyValue("Coordinates");
			string[] arrCoordinateParts = strCoordinates.Split(new char[] { Constants.CHAR_PIPE });
			string strArrowInfo = string.Empty;
			GraphicsPath objArrowPath = new GraphicsPath();
			objConnection.m_objArrowGPColl.Clear();

			if (arrCoordinateParts.Length >= 2)
			{
				int intMarkerIndex = arrCoordinateParts[1].LastIndexOf('!');
				// If there is no '!' then LastIndexOf returns -1, and the whole second part is
				// taken as the arrow info.
				strArrowInfo = arrCoordinateParts[1].Substring(intMarkerIndex + 1, arrCoordinateParts[1].Length - intMarkerIndex - 1);
			}

			if (string.IsNullOrEmpty(strArrowInfo))
			{
				return;
			}

			string[] arrArrowSegments = strArrowInfo.Split(new char[] { ':' });
			if (arrArrowSegments[0].Split(new char[] { ',' }).Length > 0)
			{
				// A segment that starts at index 0 causes the path points to be taken without zoom
				// before any arrows are built. The check uses only the first segment.
				if (int.Parse(arrArrowSegments[0].Split(new char[] { ',' })[0]) == 0)
				{
					arrPathPoints = ReturnUpdatedPathPointsWithOutZoom(arrPathPoints, objConnection);
				}
			}

			for (int intSegment = 0; intSegment < arrArrowSegments.Length; intSegment++)
			{
				string[] arrSegmentValues = arrArrowSegments[intSegment].Split(new char[] { ',' });
				int intStartIndex = int.Parse(arrSegmentValues[0]);
				int intEndIndex = arrSegmentValues.Length > 1 ? int.Parse(arrSegmentValues[1]) : intStartIndex;
				if (arrSegmentValues.Length >= 3 && Math.Abs(intStartIndex - intEndIndex) == 1)
				{
					PointF objStartPoint = arrPathPoints[intStartIndex];
					PointF objEndPoint = arrPathPoints[intEndIndex];
					objArrowPath = GetArrowGraphicsPath(objStartPoint, objEndPoint, arrSegmentValues[2]);
					objConnection.m_objArrowGPColl.Add(objArrowPath);
				}
			}
		}

		private void RaiseRotationModeChangedEvent(RotationModeEventArgs args)
		{
			if (m_objRotationModeChangedHandler != null)
			{
				m_objRotationModeChangedHandler(this, args);
			}
		}

		private void RaiseLockModeChangedEvent(LockModeChangedEventArgs args)
		{
			if (m_objLockModeChangedHandler != null)
			{
				m_objLockModeChangedHandler(this, args);
			}
		}

		private void PaintRulerPointer()
		{
			string strMethodName = "PaintRulerPointer";
			try
			{
				// The ruler marker follows the item only while a single item is being moved,
				// resized or selected.
				if (m_enmActionFlag == enmActionFlag.DeviceMove || m_enmActionFlag == enmActionFlag.PartitionMove || m_enmActionFlag == enmActionFlag.DeviceSelect || m_enmActionFlag == enmActionFlag.PartitionSelect || m_enmActionFlag == enmActionFlag.PartitionResize)
				{
					if (m_arlstListOfSelectedEntities.Count == 1)
					{
						if (m_arlstListOfSelectedEntities[0].GetType() == typeof(Shape))
						{
							Shape objShape = (Shape)m_arlstListOfSelectedEntities[0];
							m_objCurrentEditorEntityRulerPoint.X = objShape.m_objRectangleF.X + m_fltZoomAutoScollX;
							m_objCurrentEditorEntityRulerPoint.Y = objShape.m_objRectangleF.Y + m_fltZoomAutoScrollY;
							m_objRulerCtrl.Refresh();
						}
						else if (m_arlstListOfSelectedEntities[0].GetType() == typeof(Partition))
						{
							Partition objPartition = (Partition)m_arlstListOfSelectedEntities[0];
							// An unrotated section uses its rectangle origin. A rotated section
							// uses the leftmost point of its path instead, because the rectangle
							// no longer bounds the drawn outline.
							if (objPartition.m_fltAngle == 0f || objPartition.m_fltAngle == 360f)
							{
								m_objCurrentEditorEntityRulerPoint.X = objPartition.m_objRectangleF.X + m_fltZoomAutoScollX;
								m_objCurrentEditorEntityRulerPoint.Y = objPartition.m_objRectangleF.Y + m_fltZoomAutoScrollY;
								m_objEntitySize.Height = objPartition.m_objRectangleF.Height;
								m_objEntitySize.Width = objPartition.m_objRectangleF.Width;
							}
							else
							{
								PointF objLeftMostPoint = new PointF();
								for (int intIndex = 0; intIndex < objPartition.m_objGraphicsPath.PathPoints.Length; intIndex++)
								{
									// A point with X equal to 0 is treated as unset, so a later
									// point can replace it even when it lies further right.
									if (objPartition.m_objGraphicsPath.PathPoints[intIndex].X < objLeftMostPoint.X || objLeftMostPoint.X == 0f)
									{
										objLeftMostPoint = objPartition.m_objGraphicsPath.PathPoints[intIndex];
									}
								}
								m_objCurrentEditorEntityRulerPoint.X = objLeftMostPoint.X + m_fltZoomAutoScollX;
								m_objCurrentEditorEntityRulerPoint.Y = objLeftMostPoint.Y + m_fltZoomAutoScrollY;
							}
							m_objRulerCtrl.Invalidate(m_objRulerCtrl.ClientRectangle);
						}
					}
				}
			}
			catch (Exception ex)
			{
				m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.Error, "Help");
			}
		}

		/// <summary>
		/// Removes entries from the spatial cells under the visible area when the entity is no
		/// longer in the partition, shape or connection lists. Cell indices come from dividing the
		/// visible edges by the cell size. Indices past the grid bounds are skipped.
		/// </summary>
		private void CleanUpReferences()
		{
			float fltVisibleRight = ClientRectangle.Width + Math.Abs(AutoScrollPosition.X);
			float fltVisibleBottom = ClientRectangle.Height + Math.Abs(AutoScrollPosition.Y);
			float fltVisibleLeft = Math.Abs(AutoScrollPosition.X) > 0 ? fltVisibleRight - ClientRectangle.Width : 0f;
			float fltVisibleTop = Math.Abs(AutoScrollPosition.Y) > 0 ? fltVisibleBottom - ClientRectangle.Height : 0f;
			int intStartColumn = (int)(fltVisibleLeft / m_intVirtualMatrixWidth);
			int intStartRow = (int)(fltVisibleTop / m_intVirtualMatrixHeight);
			int intEndColumn = (int)(fltVisibleRight / m_intVirtualMatrixWidth);
			int intEndRow = (int)(fltVisibleBottom / m_intVirtualMatrixHeight);
			try
			{
				for (int intColumn = intStartColumn; intColumn <= intEndColumn; intColumn++)
				{
					for (int intRow = intStartRow; intRow <= intEndRow; intRow++)
					{
						int intCount = 0;
						if (m_arlstVirtualMatrices != null && intColumn < m_arlstVirtualMatrices.GetLength(0) && intRow < m_arlstVirtualMatrices.GetLength(1))
						{
							intCount = m_arlstVirtualMatrices[intColumn, intRow].Count;
						}
						if (intCount > 0)
						{
							// The loop runs backwards so that RemoveAt does not shift entries that
							// are still to be visited.
							for (int intIndex = intCount - 1; intIndex >= 0; intIndex--)
							{
								object objEntity = m_arlstVirtualMatrices[intColumn, intRow][intIndex];
								if (!CanEditorEntityBeSelected((BaseShape)objEntity))
								{
									m_arlstVirtualMatrices[intColumn, intRow].RemoveAt(intIndex);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, "CleanUpReferences", "Err: " + ex, enmExceptionType.Error, "Help");
			}
		}

		private void EditorControl_MouseUp(object sender, MouseEventArgs e)
		{
			string strMethodName = "EditorControl_MouseUp";
			m_blnMouseUpPending = false;
			// The mouse position is converted to scaled image coordinates. The scroll offset is
			// then taken back out, divided by the zoom, so the stored point stays in unscrolled
			// plan units.
			Point objScaledPoint = TransformPointForScale(new Point(e.X + AutoScrollPosition.X, e.Y + AutoScrollPosition.Y));
			m_intMouseUpX = objScaledPoint.X - (int)(AutoScrollPosition.X / Fzoomlevel);
			m_intMouseUpY = objScaledPoint.Y - (int)(AutoScrollPosition.Y / Fzoomlevel);
			try
			{
				try
				{
					// Drag selection runs only in default mode when no move, resize, rotate or
					// click-select action is in progress.
					if (CurrentMode == enmMode.DefaultMode && m_enmActionFlag != enmActionFlag.DeviceMove && m_enmActionFlag != enmActionFlag.PartitionMove && m_enmActionFlag != enmActionFlag.PartitionResize && m_enmActionFlag != enmActionFlag.PartitionRotate && m_enmActionFlag != enmActionFlag.PartitionSelect && m_enmActionFlag != enmActionFlag.DeviceSelect)
					{
						// A selection rectangle that is empty or reaches outside the plan image is
						// discarded without selecting anything.
						if (!m_objImgRectF.Contains(m_objDragSelectRectangleF) || m_objDragSelectRectangleF.Size == SizeF.Empty)
						{
							m_objDragSelectRectangleF = RectangleF.Empty;
							Invalidate(ClientRectangle);
							return;
						}

						int intStartColumn = (int)(m_objDragSelectRectangleF.Left / m_intVirtualMatrixWidth);
						int intStartRow = (int)(m_objDragSelectRectangleF.Top / m_intVirtualMatrixHeight);
						int intEndColumn = (int)(m_objDragSelectRectangleF.Right / m_intVirtualMatrixWidth);
						int intEndRow = (int)(m_objDragSelectRectangleF.Bottom / m_intVirtualMatrixHeight);
						for (int intColumn = intStartColumn; intColumn <= intEndColumn; intColumn++)
						{
							for (int intRow = intStartRow; intRow <= intEndRow; intRow++)
							{
								int intCount = 0;
								if (m_arlstVirtualMatrices != null && intColumn < m_arlstVirtualMatrices.GetLength(0) && intRow < m_arlstVirtualMatrices.GetLength(1))
								{
									intCount = m_arlstVirtualMatrices[intColumn, intRow].Count;
								}
								if (intCount <= 0)
								{
									continue;
								}
								for (int intIndex = intCount - 1; intIndex >= 0; intIndex--)
								{
									object objEntity = m_arlstVirtualMatrices[intColumn, intRow][intIndex];
									if (!CanEditorEntityBeSelected((BaseShape)objEntity))
									{
										m_arlstVirtualMatrices[intColumn, intRow].RemoveAt(intIndex);
									}
									else if (IsEditorEntityVisible((BaseShape)objEntity) && !m_arlstListOfSelectedEntities.Contains(objEntity))
									{
										if (objEntity.GetType() == typeof(Partition))
										{
											Partition objPartition = (Partition)objEntity;
											Region objRegion = new Region(objPartition.m_objGraphicsPath);
											// A non-freehand section is selected when its bounds
											// overlap the rectangle. A freehand section is
											// selected when its region overlaps it.
											if ((objPartition.m_enmShapeCategory != enmShapeCategory.FreeHand && objPartition.m_objRectangleF.IntersectsWith(m_objDragSelectRectangleF)) || (objPartition.m_enmShapeCategory == enmShapeCategory.FreeHand && objRegion.IsVisible(m_objDragSelectRectangleF)))
											{
												m_arlstListOfSelectedEntities.Add(objEntity);
												SetContext(true);
												objPartition.m_blnIsSelected = true;
												m_arlstOldEntityData.Add(new EntityData(objPartition.m_objRectangleF, objEntity.GetType().ToString()));
												ArrayList arlstDevices = GetDevicesWithinAPartition(objPartition);
												m_arlstDevicesToBeMovedWithPartition.Add(arlstDevices);
												ArrayList arlstDeviceRects = new ArrayList();
												// Each device inside a selected section is toggled.
												// An already selected device is deselected so that
												// it moves only once, with the section. The
												// selection list and the old-data list are removed
												// at the same index, so both must stay in step.
												foreach (Shape objDevice in arlstDevices)
												{
													if (m_arlstListOfSelectedEntities.Contains(objDevice))
													{
														int intSelectedIndex = m_arlstListOfSelectedEntities.IndexOf(objDevice);
														objDevice.m_blnIsSelected = false;
														m_arlstListOfSelectedEntities.RemoveAt(intSelectedIndex);
														m_arlstOldEntityData.RemoveAt(intSelectedIndex);
													}
													else
													{
														m_arlstListOfSelectedEntities.Add(objDevice);
														m_arlstOldEntityData.Add(new EntityData(objDevice.m_objRectangleF, objDevice.GetType().ToString()));
														objDevice.m_blnIsSelected = true;
													}
													arlstDeviceRects.Add(objDevice.m_objRectangleF);
												}
												SetContext(true);
												m_arlstOldRectOfDevices.Add(arlstDeviceRects);
											}
										}
										else if (objEntity.GetType() == typeof(Shape))
										{
											RectangleF objShapeRect = ((Shape)objEntity).m_objRectangleF;
											// Only the device size is zoomed here, not its
											// position, before the overlap test.
											Point objZoomedSize = ScalePointForZoom(new Point(Convert.ToInt32(objShapeRect.Width), Convert.ToInt32(objShapeRect.Height)));
											objShapeRect.Width = objZoomedSize.X;
											objShapeRect.Height = objZoomedSize.Y;
											if (objShapeRect.IntersectsWith(m_objDragSelectRectangleF) || objShapeRect.Contains(m_objDragSelectRectangleF))
											{
												bool blnMovedWithPartition = false;
												// This test looks at the candidate entity.
												foreach (ArrayList arlstDevices in m_arlstDevicesToBeMovedWithPartition)
												{
													if (arlstDevices.Contains(objEntity))
													{
														blnMovedWithPartition = true;
														break;
													}
												}
												if (!blnMovedWithPartition)
												{
													m_arlstListOfSelectedEntities.Add(objEntity);
													SetContext(true);
													((BaseShape)objEntity).m_blnIsSelected = true;
													m_arlstOldEntityData.Add(new EntityData(((Shape)objEntity).m_objRectangleF, objEntity.GetType().ToString()));
												}
											}
										}
										else if (objEntity.GetType() == typeof(Connection))
										{
											m_arlstListOfSelectedEntities.Add(objEntity);
											SetContext(true);
											((BaseShape)objEntity).m_blnIsSelected = true;
											m_arlstOldEntityData.Add(new EntityData(((Connection)objEntity).m_objGraphicsPath, objEntity.GetType().ToString()));
										}
									}
								}
							}
						}
						m_enmActionFlag = enmActionFlag.DragSelect;
						m_objDragSelectRectangleF.Width = 0f;
						m_objDragSelectRectangleF.Height = 0f;
						SetContext(true);
						Invalidate(ClientRectangle);
						m_objRulerCtrl.EnableDisableRotate();
						return;
					}

					// When the canvas is frozen, mouse-up does nothing beyond refreshing the
					// context.
					if (m_objFeatures.m_bAllowCanvasFreeze)
					{
						SetContext(true);
						return;
					}

					m_blnIsInitialMouseMove = true;
					m_objEditorControlToolTip.Hide(this);
					// The tooltips are hidden and then replaced with fresh instances, so no stale
					// tip text or timer carries over.
					m_objEditorControlToolTip = new ToolTip();
					m_objBaseShapeToolTip.Hide(this);
					m_objBaseShapeToolTip = new ToolTip();

					if (CurrentMode == enmMode.SectionMode || CurrentMode == enmMode.DefaultMode || CurrentMode == enmMode.RotationMode)
					{
						if (e.Button == MouseButtons.Left)
						{
							if (CurrentMode == enmMode.SectionMode)
							{
								// A section with zero width or height that was just being added is
								// removed again. This relies on it being the last entry in both
								// the partition list and the selection list.
								if (m_objCurrentPartition.m_objRectangleF.Width == 0f || m_objCurrentPartition.m_objRectangleF.Height == 0f)
								{
									if (m_enmActionFlag == enmActionFlag.PartitionAdd)
									{
										m_arlstPartition.RemoveAt(m_arlstPartition.Count - 1);
										m_arlstListOfSelectedEntities.RemoveAt(m_arlstListOfSelectedEntities.Count - 1);
										DeletePartition(m_objCurrentPartition);
										Refresh();
										return;
									}
								}
								if (m_enmActionFlag == enmActionFlag.PartitionAdd && m_enmActiveShapeCategory != enmShapeCategory.FreeHand)
								{
									m_objCurrentPartition.m_blnIsVisible = true;
									CreateBRISARIAObjects(m_objCurrentPartition);
									SetToDefaultMode();
								}
								else
								{
									m_objCurrentPartition.m_blnIsVisible = true;
									// A freehand section keeps section mode while it is still
									// waiting for its start point.
									if (!m_blnWaitingForFHDStartPoint)
									{
										SetToDefaultMode();
									}
								}
							}
							UpdateBRISARIAObjects();
							m_enmActionFlag = enmActionFlag.None;
						}
						if (CurrentMode == enmMode.SectionMode)
						{
							SetCursor(Cursors.Cross);
						}
						else if (CurrentMode == enmMode.DefaultMode)
						{
							SetCursor(Cursors.Arrow);
						}
					}
					else if (CurrentMode != enmMode.HandOverMode && CurrentMode == enmMode.ConnectionMode)
					{
						OnMouseUpConnectionMode(e);
					}
					SetContext(true);
					Refresh();
				}
				catch (Exception ex)
				{
					m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.Error, "Help");
				}
			}
			finally
			{
				// The ruler marker is always reset to (-1, -1) after mouse-up, even on an early
				// return or an exception.
				m_objCurrentEditorEntityRulerPoint = new PointF(-1f, -1f);
				m_objRulerCtrl.Invalidate();
			}
		}

		private bool CanEditorEntityBeSelected(BaseShape objEntity)
		{
			bool blnCanBeSelected = false;
			if (objEntity is Partition)
			{
				blnCanBeSelected = m_arlstPartition.Contains(objEntity);
			}
			else if (objEntity is Shape)
			{
				blnCanBeSelected = m_arlstShape.Contains(objEntity);
			}
			else if (objEntity is Connection)
			{
				blnCanBeSelected = m_arlstConnection.Contains(objEntity);
			}
			return blnCanBeSelected;
		}

		private bool IsEditorEntityVisible(BaseShape objEntity)
		{
			return objEntity.m_blnIsVisible;
		}

		private void EditorControl_DragEnter(object sender, DragEventArgs e)
		{
			string strMethodName = "EditorControl_DragEnter";
			string[] arrDragData = null;
			try
			{
				// Only text with a ':' is accepted. The part before it is the entity id and the
				// part after it is the drag source type.
				if (m_objFeatures.m_bAllowDragDrop && e.Data.GetData(DataFormats.Text) != null && e.Data.GetData(DataFormats.Text).ToString().IndexOf(":") != -1)
				{
					e.Effect = DragDropEffects.Copy;
					arrDragData = e.Data.GetData(DataFormats.Text).ToString().Split(new char[] { ':' });
					if (arrDragData[1].Equals(Constants.ENTITY_TYPE))
					{
						m_enmActionFlag = enmActionFlag.DeviceAdd;
						m_objCurrentEntity = m_objIEntityMgr.GetEntity(arrDragData[0]);
					}
					if (arrDragData[1].Equals(Constants.NAV_ENTITY))
					{
						m_enmActionFlag = enmActionFlag.DragFromNavigation;
					}
				}
				else
				{
					e.Effect = DragDropEffects.None;
					m_enmActionFlag = enmActionFlag.None;
				}
			}
			catch (Exception ex)
			{
				m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, ex, enmExceptionType.Error, "Error while draging");
			}
		}

		private void EditorControl_DragDrop(object sender, DragEventArgs e)
		{
			string strMethodName = "EditorControl_DragDrop";
			if (!m_objFeatures.m_bAllowDragDrop || m_objFeatures.m_bAllowCanvasFreeze)
			{
				return;
			}

			// The drop point is clamped to the plan image bounds, so a device is never placed at a
			// negative position or beyond the image.
			Point objDropPoint = TransformPointForScale(new Point(PointToClient(Cursor.Position).X, PointToClient(Cursor.Position).Y));
			int intX = objDropPoint.X;
			int intY = objDropPoint.Y;
			if (intX >= m_objImgRectF.Width)
			{
				intX = (int)m_objImgRectF.Width;
			}
			if (intX < 0)
			{
				intX = 0;
			}
			if (intY >= m_objImgRectF.Height)
			{
				intY = (int)m_objImgRectF.Height;
			}
			if (intY < 0)
			{
				intY = 0;
			}

			try
			{
				string strEntityId = Constants.EMPTY;
				string strDropText = e.Data.GetData(DataFormats.Text).ToString();
				if (strDropText.IndexOf(":") != -1)
				{
					strEntityId = strDropText.Split(new char[] { ':' })[0];
				}
				else
				{
					strEntityId = strDropText;
				}

				if (strEntityId != null)
				{
					if (m_enmActionFlag == enmActionFlag.DeviceAdd)
					{
						m_enmActionFlag = enmActionFlag.None;
						m_objCurrentShape = new Shape();
						string strImagePath = null;
						string strCategory = Constants.EMPTY_STRING;
						m_objCurrentShape.m_objEntity = m_objIEntityMgr.GetEntity(strEntityId);
						// The default size is 20 by 20 and is replaced by the image size when an
						// image path is set.
						m_objCurrentShape.m_objRectangleF = new RectangleF(intX, intY, 20f, 20f);
						strImagePath = m_objCurrentShape.m_objEntity.GetPropertyValue("EntityImage");
						if (m_objCurrentShape.m_objEntity != null)
						{
							strCategory = m_objIRulesMgr.GetPropertyValue(m_objCurrentShape.m_objEntity.EntityTypeCode, "Category");
						}
						if (!string.IsNullOrEmpty(strImagePath) && System.IO.File.Exists(strImagePath))
						{
							m_objCurrentShape.m_objImage = Image.FromFile(strImagePath);
							m_objCurrentShape.m_objRectangleF.Width = m_objCurrentShape.m_objImage.Width;
							m_objCurrentShape.m_objRectangleF.Height = m_objCurrentShape.m_objImage.Height;
							m_objCurrentShape.m_blnIsImage = true;
						}
						// Only category "3" entities may be dropped. Others are rejected with an
						// information message, as are devices that would overlap an existing one.
						if (strCategory == "3")
						{
							if (!IsTheDeviceIntersecting(m_objCurrentShape))
							{
								m_objCurrentShape.m_objRectangleF.X = intX;
								m_objCurrentShape.m_objRectangleF.Y = intY;
								CreateBRISARIAObjects(m_objCurrentShape);
							}
							else
							{
								m_objCurrentShape = null;
							}
						}
						else
						{
							m_objCurrentShape = null;
							m_blnEntityChangeBlockFlag = false;
							m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, m_objRM.GetString("INVALID_ENTITY"), enmExceptionType.Information, m_objRM.GetString("SHAPE_CHILD_ARE_ONLY_ALLOWED"));
						}
					}
				}
			}
			catch (Exception ex)
			{
				m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.Error, "Help");
			}
		}

		private void DrawNoImageText(Graphics objGraphics)
		{
			SizeF objTextSize = objGraphics.MeasureString(m_strNoImageText, new Font(FontFamily.GenericSansSerif, 20f));
			objGraphics.DrawString(m_strNoImageText, new Font(FontFamily.GenericSansSerif, 20f), new SolidBrush(Color.WhiteSmoke), new PointF(AutoScrollMinSize.Width / 2 - objTextSize.Width / 2f, AutoScrollMinSize.Height / 2 - objTextSize.Height / 2f));
		}

		private void DrawImportedImage(Graphics objGraphics)
		{
			if (m_objBmpImage != null)
			{
				// With an imported image, the hit-test rectangle uses the unzoomed editor bitmap
				// size. Without one, the editor bitmap is drawn scaled by the zoom level.
				RectangleF objImageRect = new RectangleF(m_fltZoomAutoScollX, m_fltZoomAutoScrollY, m_objBmpImage.Width, m_objBmpImage.Height);
				objGraphics.DrawImage(m_objBmpImage, objImageRect);
				if (m_objBmpEditor != null)
				{
					m_objImgRectF = new RectangleF(m_fltZoomAutoScollX, m_fltZoomAutoScrollY, m_objBmpEditor.Width, m_objBmpEditor.Height);
				}
			}
			else if (m_objBmpEditor != null)
			{
				m_objImgRectF = new RectangleF(m_fltZoomAutoScollX, m_fltZoomAutoScrollY, m_objBmpEditor.Width * Fzoomlevel, m_objBmpEditor.Height * Fzoomlevel);
				objGraphics.DrawImage(m_objBmpEditor, m_objImgRectF);
			}
		}

		#endregion Private - Methods
    }
}

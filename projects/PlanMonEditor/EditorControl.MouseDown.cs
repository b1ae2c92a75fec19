/*
 * Handles a mouse press on the editor canvas. It converts the press into unscrolled editor
 * coordinates, then hit-tests the entities stored in a grid of per-cell lists, choosing by current
 * mode and mouse button. The outcome is left in the action flag, the current shape, partition or
 * connection, and the selection lists, not returned. A left press looks for a device, then a
 * partition or its rotation handle, then a connection, and if nothing is hit it starts a new
 * partition, a freehand drawing or a drag-select rectangle. A right press in modify mode selects
 * the hit entity and shows the context menu. Selected entities and their original data are kept at
 * matching indexes, and so are each partition's device group and that group's old rectangles.
 */
namespace ToolFramework
{
	#region	Directives
	using System;
	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Imaging;
	using DXFImport;
	using System.Drawing.Drawing2D;
	#endregion

	#region DataItems
	public partial class EditorControl : UserControl
	{
		#region CustomMethods
		/// <summary>
		/// Every return leaves its result in m_enmActionFlag and the current-entity fields.
		/// m_blnMouseUpPending is raised first, so it is set even when the press falls outside the
		/// bitmap or throws.
		/// </summary>
		private void EditorControl_MouseDown(object sender, MouseEventArgs e)
		{
			// Set the value of the method name, used at handling the exception
			//-------------------------------------------------------------
			const string METHOD_NAME = "EditorControl_MouseDown";
			//-------------------------------------------------------------
			
			m_blnMouseUpPending = true;
			// The flag is reset before any test, so a press that hits nothing ends with None
			// unless a later branch assigns a value.
			m_enmActionFlag = enmActionFlag.None;
			// The navigate-event marker is cleared on every press, whatever branch follows.
			this.IsNavigateEventRaised = false;

			// AutoScrollPosition is zero or negative once the control is scrolled, so adding it
			// moves the mouse point into scrolled space before the scale transform.
			Point ptTransformed = TransformPointForScale(new Point(e.X + this.AutoScrollPosition.X, e.Y + this.AutoScrollPosition.Y));

			// Cursor position in client coordinates. It is used only as the anchor for
			// ShowContextMenu in the right-button path.
			Point ptCurrentCursorPos = new Point(this.PointToClient(Cursor.Position).X, this.PointToClient(Cursor.Position).Y);
			// The scroll offset is taken out again after dividing by zoom. With
			// AutoScrollPosition.X = -200 and Fzoomlevel = 2, the cast gives -100, so 100 is added
			// to the transformed X.
			m_intMouseDownX = ptTransformed.X - (int) (this.AutoScrollPosition.X / Fzoomlevel);
			m_intMouseDownY = ptTransformed.Y - (int) (this.AutoScrollPosition.Y / Fzoomlevel);
			// The press point is also stored as the position of the last-cursor rectangle.
			m_objLastCursorPosRect.X = m_intMouseDownX;m_objLastCursorPosRect.Y = m_intMouseDownY;
			// Close any tool tips if already opened
			m_objEditorControlToolTip.Hide(this);
			// Both tool tips are hidden before any hit test, including presses outside the bitmap.
			m_objBaseShapeToolTip.Hide(this);
			// Any exception in the hit testing goes to the exception manager below. Selection
			// changes made before the throw are not rolled back.
			try
			{
				//----------------------------------------
				// If the mouse down is outside the editor bitmap then no point
				// proceeding with anything. Just set the contx menu to empty
				// so that none of the menubar items will be accessible. 
				//----------------------------------------
				if(	! new RectangleF(0, 0, m_objBmpEditor.Width, m_objBmpEditor.Height).Contains(m_intMouseDownX, m_intMouseDownY))
				{
					// Outside the bitmap no action is pending.
					m_enmActionFlag = enmActionFlag.None;
					// Emptying the menu items means a later context-menu display has nothing to
					// offer for this press.
					m_objContextMenu.MenuItems.Clear();
					return;
				}
				//----------------------------------------
				// Get the index in the virtual matrix based on the mouse down
				// location
				//----------------------------------------
				if(( CurrentMode == enmMode.SectionMode ) || ( CurrentMode == enmMode.ModifyMode )|| ( CurrentMode == enmMode.RotationMode ))
				{
					// Grid cell of the press is the coordinate divided by the cell size. For
					// example, X = 250 with a cell width of 100 gives column 2.
					int intMatrixX = m_intMouseDownX / m_intVirtualMatrixWidth;
					int intMatrixY = m_intMouseDownY / m_intVirtualMatrixHeight;
					// Each grid cell holds every entity registered there. Entries later in the
					// list are tested first in the scans below.
					int intMouseDownCountPerIndex = m_arlstVirtualMatrices[intMatrixX, intMatrixY].Count;
					if(intMouseDownCountPerIndex > 0)
					{
						// This scan only decides m_blnIsMultiSelected. With Ctrl held neither
						// branch runs, so the flag keeps the value it had from earlier presses.
						for(int intX = intMouseDownCountPerIndex - 1; intX >=0; intX--)
						{
							// Multiselection is on working only in ModifyMode;
							if((((BaseShape)m_arlstVirtualMatrices[intMatrixX, intMatrixY][intX]).m_blnIsSelected == true)
								&& (m_blnCtrlPressedFlag == false))
							{
								// The outer test already requires Ctrl to be up, so only the mode
								// matters here. Outside ModifyMode, hitting a selected entity
								// stops the scan with the flag unchanged.
								if(m_blnCtrlPressedFlag == true || this.CurrentMode != enmMode.ModifyMode )
								{
									break;
								}
								// For example, with three entities selected and one of them in
								// this cell, the flag becomes true. The press then toggles
								// membership instead of replacing the selection.
								if(m_arlstListOfSelectedEntities.Count > 1)
								{
									m_blnIsMultiSelected = true;
									break;
								}
								else
								{
									m_blnIsMultiSelected = false;
									break;
								}
							}
							else if((((BaseShape)m_arlstVirtualMatrices[intMatrixX, intMatrixY][intX]).m_blnIsSelected == false) 
								&& (m_blnCtrlPressedFlag == false))
							{
								// An unselected entry clears the flag, but the scan goes on, so a
								// selected entry found further down can still set it.
								m_blnIsMultiSelected = false;
							}
						}
					}
					else
					{
						// An empty cell always ends multi-selection.
						m_blnIsMultiSelected = false;
					}
					
					// Cleared on every press in these three modes before the button is examined.
					m_blnIsLastActionDragSelect = false;
					// if Action Mode then await resize select, Else Create New Partition.
					if( e.Button == MouseButtons.Left )
					{
						// Same cell indices as above, recomputed for the left-button hit tests.
						int intxIndex 		= m_intMouseDownX / m_intVirtualMatrixWidth;
						int intyIndex 		= m_intMouseDownY / m_intVirtualMatrixHeight;
						int intMouseDownCount	= m_arlstVirtualMatrices[intxIndex, intyIndex].Count;

						// Below zoom 1 a wider device search around the press runs first. If it
						// selects a device the press is complete. If it returns false, the
						// exact-cell scan below still runs.
						if(this.Fzoomlevel < 1.0 && this.CheckForShapeSelectionOnZoomOut())
						{
							return; // Shape Selected
						}

						// Devices are searched first, so a device wins over a partition or
						// connection sharing the cell.
						for( int intCount = intMouseDownCount - 1; intCount >= 0; intCount--)
						{
							object objTemp = m_arlstVirtualMatrices[intxIndex, intyIndex][intCount];

							// The runtime type name must equal the constant exactly, so an object
							// of a class derived from Shape is not treated as a device here.
							if(objTemp.GetType().ToString() == SHAPE_TYPE_NAME)
							{
								m_objCurrentShape = (Shape) objTemp;
								RectangleF rectF = ((Shape) m_arlstVirtualMatrices[intxIndex, intyIndex][intCount]).m_objRectangleF;
								RectangleF tempRectF = rectF;
								// Only the size is zoom-scaled, and the position is kept.
								// Convert.ToInt32 rounds halves to even, so a width of 10.5
								// becomes 10 before scaling.
								Point widthHeightPoint = this.ScalePointForZoom(new Point(Convert.ToInt32(rectF.Width), Convert.ToInt32(rectF.Height)));
								tempRectF.Width = widthHeightPoint.X;
								tempRectF.Height = widthHeightPoint.Y;

								// Hidden devices are skipped even when the press lies inside them.
								if( tempRectF.Contains(m_intMouseDownX, m_intMouseDownY) && (m_objCurrentShape.m_blnIsVisible == true ) )
								{
									#region ShapeSelection
									// DeviceSelect is the fallback. It becomes DeviceMove below
									// only when neither lock forbids moving.
									m_enmActionFlag = enmActionFlag.DeviceSelect;
									if(m_blnIsMultiSelected == true)
									{
										// IndexOf runs before Remove, so the old-data entry at the
										// same index is removed and both lists stay aligned.
										if(m_arlstListOfSelectedEntities.Contains(m_objCurrentShape))
										{
											m_objCurrentShape.m_blnIsSelected = false;
											m_arlstOldEntityData.RemoveAt(m_arlstListOfSelectedEntities.IndexOf(m_objCurrentShape));
											m_arlstListOfSelectedEntities.Remove(m_objCurrentShape);
											this.SetContext(true);
										}
										else
										{
											// A device already held in a selected partition's
											// device group cannot be toggled on its own. The press
											// ends with DeviceSelect set and no repaint.
											foreach(ArrayList checkArrlst in m_arlstDevicesToBeMovedWithPartition)
											{
												if(checkArrlst.Contains(m_objCurrentShape) == true)
												{
													return;
												}
											}
											m_objCurrentShape.m_blnIsSelected = true;
											m_arlstOldEntityData.Add(new EntityData(m_objCurrentShape.m_objRectangleF, m_objCurrentShape.GetType().ToString()));
											m_arlstListOfSelectedEntities.Add(m_objCurrentShape);
											this.SetContext(true);
										}
									}
									else
									{
										// Single selection: all four lists are emptied before the
										// device becomes the only selected entity.
										DeselectAll();
										// Deselcting			
										m_arlstListOfSelectedEntities.Clear();
										m_arlstOldEntityData.Clear();
										m_arlstDevicesToBeMovedWithPartition.Clear();
										m_arlstOldRectOfDevices.Clear();					

										// Then Selecting the current one
										m_objCurrentShape.m_blnIsSelected = true;

										m_arlstOldEntityData.Add(new EntityData(m_objCurrentShape.m_objRectangleF, m_objCurrentShape.GetType().ToString()));
										m_arlstListOfSelectedEntities.Add(m_objCurrentShape);
										this.SetContext(true);
									}
									// The editor-wide lock on the ruler control is checked first,
									// then the device's own lock options.
									if((IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.Move) == false ) 
										&& (IsEditorEntityLocked(m_objCurrentShape.LockOptions, EntityLockMode.Move) == false)) // Mouse Down in device
									{
										m_enmActionFlag = enmActionFlag.DeviceMove;
									}
									// The ruler pointer is only painted for a single selection.
									if(true != m_blnIsMultiSelected)
									{
										PaintRulerPointer();
									}
									// Invalidate queues a repaint rather than drawing now.
									this.Invalidate(ClientRectangle);
									return;
									#endregion
								}
							}
						}

						#region PartitionSelection
						// If execution comes in this location, then no device found to hit in the matrix index 
						// so see if any partition to hit
						Partition part = ReturnPartitionObjectForSelection(intxIndex, intyIndex);

						// No device was hit. A partition found for this cell is tested next, and
						// otherwise the previously current partition's rotation handle is tested.
						if(null != part)
						{
							RectangleF rectF = part.m_objRectangleF;
						
							Partition currPart = part;
							// The press is rotated back by the partition's angle around its
							// origin, so a rotated partition can be tested against its unrotated
							// rectangle. The raw point is also tested.
							PointF   ptOriginSource = CalculateOriginPointOfPartitionRect(currPart);
							PointF   ptTargetOnInverseRotate = RotateEditorCoordinates(-currPart.m_fltAngle, new PointF(m_intMouseDownX, m_intMouseDownY), ptOriginSource);

							if(rectF.Contains(m_intMouseDownX, m_intMouseDownY) || rectF.Contains(ptTargetOnInverseRotate))		
							{
								// A hidden partition is not selected. The press falls through to
								// the rotation-handle test below.
								if(currPart.m_blnIsVisible == true)
								{
									// if Draging a corner then it will be the ResizingPartition action
									// else drag action.
									m_enmActionFlag = enmActionFlag.PartitionSelect;
									// The hit partition becomes current before either selection
									// path, since both read m_objCurrentPartition.
									m_objCurrentPartition = currPart;
								
									// Multi-select toggles the partition. Adding it also adds its
									// devices as a group, and removing it also removes the
									// matching device group.
									if(m_blnIsMultiSelected == true)
									{
										if(m_arlstListOfSelectedEntities.Contains(m_objCurrentPartition))
										{
											m_objCurrentPartition.m_blnIsSelected = false;
											int intIndex = m_arlstListOfSelectedEntities.IndexOf(m_objCurrentPartition);
											int intPartitionIndexForDevices = -1;

											// Counts partitions in the selected list up to and
											// including this one, giving its zero-based order
											// among them. For example, [P, D, P2] at index 2 gives
											// 1. The result is only used as a bound at the group
											// lookup below.
											for(int intLoop=0; intLoop <= intIndex; intLoop++)
											{
												if(m_arlstListOfSelectedEntities[intLoop].GetType().ToString() == PARTITION_TYPE_NAME)
												{
													intPartitionIndexForDevices++;
												}
											}
											// Removed at the same index from both lists to keep
											// them aligned.
											m_arlstOldEntityData.RemoveAt(intIndex);
											m_arlstListOfSelectedEntities.RemoveAt(intIndex);
										
											ArrayList arrlstDevices = this.GetDevicesWithinAPartition(m_objCurrentPartition);
											if(arrlstDevices != null && arrlstDevices.Count >0 && m_arlstDevicesToBeMovedWithPartition.Count > intPartitionIndexForDevices)
											{
												// first see if any devices from this list exists in the saved list then consider its index
												int intArrayListIndex = -1; bool blnIsIndexCorrectFlag = false;

												// Finds the stored device group that matches the
												// partition's current devices. A group matches when
												// the counts are equal and at least one position
												// holds the same object. For example, current [A, B]
												// matches stored [C, B] at position 1.
												foreach (ArrayList arrlstCheck in m_arlstDevicesToBeMovedWithPartition)
												{
													intArrayListIndex++;
													if (arrlstDevices.Count == arrlstCheck.Count)
													{
														for (int intLoopCount = 0; intLoopCount < arrlstDevices.Count; intLoopCount++)
														{
															if (arrlstDevices[intLoopCount] == arrlstCheck[intLoopCount])
															{
																blnIsIndexCorrectFlag = true;
																break;
															}
														}
													}
													if (blnIsIndexCorrectFlag == true)
													{
														break;
													}
												}

												if (blnIsIndexCorrectFlag == true)
												{
												// Each device of the matched group is deselected and
												// removed with its old data. Then the group and its
												// old rectangles are dropped at the same index,
												// since those two lists are parallel.
												ArrayList arrlstDevicesToBeRemoved = (ArrayList)m_arlstDevicesToBeMovedWithPartition[intArrayListIndex];

												ArrayList arlstDevNameForDelete = new ArrayList();

												foreach (Shape devicesToBeRemoved in arrlstDevicesToBeRemoved)
												{
													// intIndex is reused here for each device's position
													// in the selected list.
													intIndex = m_arlstListOfSelectedEntities.IndexOf(devicesToBeRemoved);
													devicesToBeRemoved.m_blnIsSelected = false;

													m_arlstOldEntityData.RemoveAt(intIndex);
													m_arlstListOfSelectedEntities.Remove(devicesToBeRemoved);
												}
												m_arlstDevicesToBeMovedWithPartition.RemoveAt(intArrayListIndex);
												m_arlstOldRectOfDevices.RemoveAt(intArrayListIndex);
												}
											}
										}
										else
										{
											// Adding: the partition first, then each of its
											// devices not already selected, with old data appended
											// in the same order.
											m_objCurrentPartition.m_blnIsSelected = true;

											m_arlstOldEntityData.Add(new EntityData(m_objCurrentPartition.m_objRectangleF, m_objCurrentPartition.GetType().ToString()));
											m_arlstListOfSelectedEntities.Add(m_objCurrentPartition);

											ArrayList arlstDevices = this.GetDevicesWithinAPartition(m_objCurrentPartition);
										
											// has to be separately taken as the oldrect of dev and devices of array matches in count always
											ArrayList arlstDevicesOldRect = new ArrayList();
											ArrayList arlstDevName = new ArrayList();
											// Only devices that were not already selected get an
											// old rectangle recorded.
											if(arlstDevices.Count > 0)
											{
												foreach (Shape selectedShape in arlstDevices)
												{														
													if(!m_arlstListOfSelectedEntities.Contains(selectedShape))
													{
														selectedShape.m_blnIsSelected = true;
														m_arlstListOfSelectedEntities.Add(selectedShape);

														m_arlstOldEntityData.Add(new EntityData(selectedShape.m_objRectangleF, selectedShape.GetType().ToString()));
													
														arlstDevicesOldRect.Add(selectedShape.m_objRectangleF);

													}
												}

												// The group is stored only when every device was
												// newly added. For example, with 3 devices of which
												// one was already selected, there are 2 rectangles
												// and the group is not recorded.
												if(arlstDevices.Count == arlstDevicesOldRect.Count)
												{
													m_arlstDevicesToBeMovedWithPartition.Add(arlstDevices);
													m_arlstOldRectOfDevices.Add(arlstDevicesOldRect);
												}
											}
										}
										this.SetContext(true);
									}
									else
									{
										// Single selection: all lists are cleared and the angle is
										// saved before the partition and its devices are selected,
										// as in the add branch above.
										DeselectAll();
										m_arlstListOfSelectedEntities.Clear();
										m_arlstOldEntityData.Clear();
										m_arlstDevicesToBeMovedWithPartition.Clear();
										m_arlstOldRectOfDevices.Clear();
										m_fltCurrPartitionOriginalAngle = this.m_objCurrentPartition.m_fltAngle;
										m_objCurrentPartition.m_blnIsSelected = true;

										m_arlstOldEntityData.Add(new EntityData(m_objCurrentPartition.m_objRectangleF, m_objCurrentPartition.GetType().ToString()));
										m_arlstListOfSelectedEntities.Add(m_objCurrentPartition);
										ArrayList arlstDevices = GetDevicesWithinAPartition(m_objCurrentPartition);

										ArrayList arlstDevicesOldRect = new ArrayList();
										ArrayList arlstDevName = new ArrayList();

										if(arlstDevices.Count > 0)
										{
											foreach (Shape selectedShape in arlstDevices)
											{
												if(!m_arlstListOfSelectedEntities.Contains(selectedShape))
												{
													selectedShape.m_blnIsSelected = true;
													m_arlstListOfSelectedEntities.Add(selectedShape);

													m_arlstOldEntityData.Add(new EntityData(selectedShape.m_objRectangleF, selectedShape.GetType().ToString()));

													arlstDevicesOldRect.Add(selectedShape.m_objRectangleF);
												}
											}
											if(arlstDevices.Count == arlstDevicesOldRect.Count)
											{
												m_arlstDevicesToBeMovedWithPartition.Add(arlstDevices);
												m_arlstOldRectOfDevices.Add(arlstDevicesOldRect);
											}
										}

										this.SetContext(true);
									}
									// if has corner then resize mode
									// exisisting partition  only resizable
									this.m_objOldPartitionRectF = m_objCurrentPartition.m_objRectangleF;
									// Resize is chosen only for a single selection of a
									// non-freehand partition that is not size-locked, when
									// IsExistingPartitionToBeResized reports a corner hit.
									// Otherwise move is chosen if not move-locked, and else the
									// flag stays PartitionSelect.
									if((false == m_blnIsMultiSelected) && (m_objCurrentPartition.m_enmShapeCategory != enmShapeCategory.FREEHAND_DRAWING)
										&& (IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.Size) == false) 
										&& (IsEditorEntityLocked(m_objCurrentPartition.LockOptions, EntityLockMode.Size) == false)
										&& (this.IsExistingPartitionToBeResized(m_objCurrentPartition) == true)) // Mouse down in a corner within 5 pixel
									{
										m_enmActionFlag = enmActionFlag.PartitionResize;
									}
									else if((IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.Move) == false ) 
										&& (IsEditorEntityLocked(m_objCurrentPartition.LockOptions, EntityLockMode.Move) == false)) // Mouse Down in partition
									{
										m_enmActionFlag = enmActionFlag.PartitionMove;
										m_objOldPartitionRectF = m_objCurrentPartition.m_objRectangleF;
									}
									if(true != m_blnIsMultiSelected)
									{
										PaintRulerPointer();
									}
									this.Invalidate(ClientRectangle);
									return;
								}
							}
							// Reached when the partition was not hit or is hidden. The rotation
							// handle is tested with the zoom-multiplied press point and with the
							// inverse-rotated point.
							if(rotateOffset.Contains(m_intMouseDownX * this.Fzoomlevel, m_intMouseDownY * this.Fzoomlevel) || rotateOffset.Contains(ptTargetOnInverseRotate))
							{
								RotationModeEventArgs objRotationModeEventArgs = new RotationModeEventArgs();		
											
								// The event is raised before the mode is checked. CurrentMode is
								// read afterwards, so any mode change made while handling the
								// event is seen here.
								objRotationModeEventArgs.Mode = enmMode.RotationMode;
								objRotationModeEventArgs.Angle = this.m_objCurrentPartition.m_fltAngle;
								this.RaiseRotationModeChangedEvent(objRotationModeEventArgs);	

								if((this.CurrentMode == enmMode.RotationMode) && (IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.Rotation) == false )
									&& (IsEditorLocked(m_objCurrentPartition.LockOptions, EntityLockMode.Rotation) == false )) // MouseDown on Rotation pointer
								{
									// The starting angle is saved alongside the rotate flag.
									m_enmActionFlag = enmActionFlag.PartitionRotate;
									m_fltCurrPartitionOriginalAngle = this.m_objCurrentPartition.m_fltAngle;
								}
								// The press ends here even if rotation is locked or the mode did
								// not change. Connections in this cell are then not tested.
								return;
								#endregion
							}
						}
						else if(null != m_objCurrentPartition)
						{
							// current rotation mode call is made only when the
							// rotate event is not on any portition in the matrix location but 
							// on the previously selected partition
							// get the origin point of it
							PointF ptOriginSource = CalculateOriginPointOfPartitionRect(m_objCurrentPartition);
							// No partition was found for this cell, so the previously current
							// partition's handle is tested. The handle can lie outside that
							// partition's cells.
							PointF ptTargetOnInverseRotate = new PointF();
							ptTargetOnInverseRotate = RotateEditorCoordinates(-m_objCurrentPartition.m_fltAngle, new PointF(m_intMouseDownX, m_intMouseDownY), ptOriginSource);

							if(rotateOffset.Contains(m_intMouseDownX * this.Fzoomlevel, m_intMouseDownY * this.Fzoomlevel) || rotateOffset.Contains(ptTargetOnInverseRotate))
							{
								RotationModeEventArgs objRotationModeEventArgs = new RotationModeEventArgs();		
											
								objRotationModeEventArgs.Mode = enmMode.RotationMode;
								objRotationModeEventArgs.Angle = this.m_objCurrentPartition.m_fltAngle;
								this.RaiseRotationModeChangedEvent(objRotationModeEventArgs);	

								if((this.CurrentMode == enmMode.RotationMode) && (IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.Rotation) == false )
									&& (IsEditorLocked(m_objCurrentPartition.LockOptions, EntityLockMode.Rotation) == false )) // MouseDown on Rotation pointer
								{
									m_enmActionFlag = enmActionFlag.PartitionRotate;
									m_fltCurrPartitionOriginalAngle = this.m_objCurrentPartition.m_fltAngle;
								}
								// As above, a handle hit ends the press whether or not rotation
								// was allowed.
								return;
							}
						}
						// Neither parition nor corner selected so check any connections
						for( int intCount = intMouseDownCount - 1; intCount >= 0; intCount--)
						{
							// Second top-down scan of the same cell, this time for connections.
							// There is no geometric test, so any connection registered in the cell
							// counts as hit.
							object objTemp = m_arlstVirtualMatrices[intxIndex, intyIndex][intCount];

							if(objTemp.GetType().ToString() == CONNECTION_TYPE_NAME)
							{
								// The flag is set before the visibility check, so a hidden
								// connection still ends the press with ConnectionSelect and a
								// repaint.
								m_enmActionFlag = enmActionFlag.ConnectionSelect;
								m_objCurrentConnection = (Connection) m_arlstVirtualMatrices[intxIndex, intyIndex][intCount];

								if(m_objCurrentConnection.m_blnIsVisible == true)
								{
									if(m_blnIsMultiSelected == true)
									{
										if(m_arlstListOfSelectedEntities.Contains(m_objCurrentConnection))
										{
											m_objCurrentConnection.m_blnIsSelected = false;
											m_arlstOldEntityData.RemoveAt(m_arlstListOfSelectedEntities.IndexOf(m_objCurrentConnection));
											m_arlstListOfSelectedEntities.Remove(m_objCurrentConnection);
										}
										else
										{
											m_objCurrentConnection.m_blnIsSelected = true;

											// Connections store their graphics path as old data
											// instead of a rectangle.
											m_arlstOldEntityData.Add(new EntityData(m_objCurrentConnection.m_objGraphicsPath, m_objCurrentConnection.GetType().ToString()));													
											m_arlstListOfSelectedEntities.Add(m_objCurrentConnection);

											this.SetContext(true);
										}
									}
									else
									{
										DeselectAll();
										m_arlstListOfSelectedEntities.Clear();
										m_arlstOldEntityData.Clear();
										m_arlstDevicesToBeMovedWithPartition.Clear();
										m_arlstOldRectOfDevices.Clear();

										m_objCurrentConnection.m_blnIsSelected = true;

										m_arlstOldEntityData.Add(new EntityData(m_objCurrentConnection.m_objGraphicsPath, m_objCurrentConnection.GetType().ToString()));													
										m_arlstListOfSelectedEntities.Add(m_objCurrentConnection);

										this.SetContext(true);
									}
								}
								// Refresh repaints at once, unlike the Invalidate calls in the
								// device and partition paths.
								this.Refresh();
								return;
							}
						}
						//if execution comes is here then no device or no connections are found, then should think about adding new partition
						if(this.CurrentMode == enmMode.SectionMode)	// Create New Partition Action
						{
							// Freehand drawing is handed off with the raw event arguments.
							if(this.m_enmActiveShapeCategory == enmShapeCategory.FREEHAND_DRAWING)
							{
								this.DrawFreeHandDrawing(e);
							}
							else
							{
								// The new partition starts at the press point with zero size and
								// hidden. It is appended to the partition list right away, but no
								// old-data entry is added for it.
								m_enmActionFlag = enmActionFlag.PartitionAdd;
								m_objCurrentPartition = new Partition();
								m_objCurrentPartition.m_objRectangleF = new RectangleF(m_intMouseDownX, m_intMouseDownY, 0.0f, 0.0f);
								m_objCurrentPartition.m_blnIsSelected = true;
								m_objCurrentPartition.m_enmShapeCategory = this.m_enmActiveShapeCategory;
								m_objCurrentPartition.m_blnIsVisible = false;
								DeselectAll();
								m_arlstListOfSelectedEntities.Add(m_objCurrentPartition);
								m_arlstPartition.Add(m_objCurrentPartition);

								this.SetContext(true);
								this.Refresh();
							}
						}
						else if(CurrentMode == enmMode.ModifyMode)
						{
							// start of drag select maintaining the rotation context for multi selection
							bool blnIsMouseCurrWithinRotatePointerContext = rotateOffset.Contains(m_intMouseDownX,m_intMouseDownY);

							// The existing selection is kept when multi-selecting or when the
							// press is on the rotation handle. Otherwise everything is cleared,
							// including the current partition.
							if((m_blnIsMultiSelected == false) && (blnIsMouseCurrWithinRotatePointerContext == false))
							{
								DeselectAll();							
								this.m_arlstOldEntityData.Clear();
								this.m_arlstOldRectOfDevices.Clear();
								this.m_arlstDevicesToBeMovedWithPartition.Clear();
								this.m_objCurrentPartition = null;
								this.DoRefresh();
							}
							// Drag-select rectangle anchored at the press with zero size.
							this.m_objDragSelectRectangleF = new RectangleF();
							m_objDragSelectRectangleF.X = m_intMouseDownX;
							m_objDragSelectRectangleF.Y = m_intMouseDownY;
						}
					}
					else if(e.Button == MouseButtons.Right)
					{
						// Only ModifyMode reacts to the right button. In the other two modes a
						// right press does nothing further.
						if(this.CurrentMode == enmMode.ModifyMode)
						{
							int intxIndex 		= m_intMouseDownX / m_intVirtualMatrixWidth;
							int intyIndex 		= m_intMouseDownY / m_intVirtualMatrixHeight;
							int intMouseDownCount	= m_arlstVirtualMatrices[intxIndex, intyIndex].Count;
							// Stays true only if no case below handles the press, which triggers
							// the empty-area menu at the end.
							bool blnIsSaveMenuContextReq = true;
							RectangleF rectF = new RectangleF();
							for( int intCount = intMouseDownCount - 1; intCount >= 0; intCount--)
							{
								
								object objTemp = m_arlstVirtualMatrices[intxIndex, intyIndex][intCount];
								// Entities are dispatched by exact runtime type name. Any other
								// type falls out of the switch and the scan continues.
								switch(objTemp.GetType().ToString())
								{
									case SHAPE_TYPE_NAME:
										m_objCurrentShape = (Shape) m_arlstVirtualMatrices[intxIndex, intyIndex][intCount];
										rectF = m_objCurrentShape.m_objRectangleF;

										// Unlike the left-button path, the device rectangle is not
										// zoom-scaled here.
										if( rectF.Contains(m_intMouseDownX, m_intMouseDownY) && (m_objCurrentShape.m_blnIsVisible == true ) )
										{
											m_enmActionFlag = enmActionFlag.DeviceSelect;											

											if(m_blnIsMultiSelected == true)
											{
												if(m_arlstListOfSelectedEntities.Contains(m_objCurrentShape)== false)
												{
													m_objCurrentShape.m_blnIsSelected = true;
													m_arlstOldEntityData.Add(new EntityData(m_objCurrentShape.m_objRectangleF, m_objCurrentShape.GetType().ToString()));
													m_arlstListOfSelectedEntities.Add(m_objCurrentShape);													
													this.SetContext(true);
												}

											}
											else
											{
												if(m_enmActionFlag != enmActionFlag.DragSelect)
												{
													DeselectAll();
												}
												m_arlstOldEntityData.Clear();													
												m_objCurrentShape.m_blnIsSelected = true;

												m_arlstOldEntityData.Add(new EntityData(m_objCurrentShape.m_objRectangleF, m_objCurrentShape.GetType().ToString()));
												m_arlstListOfSelectedEntities.Add(m_objCurrentShape);	
												this.SetContext(true);
											}
											this.Refresh();
											blnIsSaveMenuContextReq = false;
											// The context menu opens at the client-space cursor
											// captured at the start of the handler.
											this.SetContext(true);
											ShowContextMenu(ptCurrentCursorPos);
											return;
										}
										// A device whose rectangle misses the press is skipped,
										// so lower entries are still examined.
										continue;

									case PARTITION_TYPE_NAME:
										m_objCurrentPartition = (Partition) m_arlstVirtualMatrices[intxIndex, intyIndex][intCount];

										// A partition with a non-empty path is skipped only when
										// the press misses both the fill and the one-pixel
										// outline. A partition with an empty path is never skipped
										// here.
										if(((m_objCurrentPartition.m_objGraphicsPath.PointCount > 0) 
												&& (m_objCurrentPartition.m_objGraphicsPath.IsVisible(m_intMouseDownX, m_intMouseDownY) != true)
												&& (m_objCurrentPartition.m_objGraphicsPath.IsOutlineVisible(new Point(m_intMouseDownX, m_intMouseDownY), Pens.Black) != true)))
										{
											continue;
										}

										Partition currPart1 = m_objCurrentPartition;
										PointF   ptOriginSource = CalculateOriginPointOfPartitionRect(currPart1);
										PointF   ptTargetOnInverseRotate = RotateEditorCoordinates(-currPart1.m_fltAngle, new PointF(m_intMouseDownX, m_intMouseDownY), ptOriginSource);
						
										// Any partition that passes the path test ends the scan at
										// the return below, even if its rectangle then misses and
										// no menu is shown.
										m_enmActionFlag = enmActionFlag.PartitionSelect;
										rectF = m_objCurrentPartition.m_objRectangleF;

										if(rectF.Contains(m_intMouseDownX, m_intMouseDownY) || rectF.Contains(ptTargetOnInverseRotate))		
										{
											if(m_objCurrentPartition.m_blnIsVisible == true)
											{
												if(m_blnIsMultiSelected == true)
												{
													if(m_arlstListOfSelectedEntities.Contains(m_objCurrentPartition) == false)
													{
														m_objCurrentPartition.m_blnIsSelected = true;
														m_arlstOldEntityData.Add(new EntityData(m_objCurrentPartition.m_objRectangleF, m_objCurrentPartition.GetType().ToString()));													
														m_arlstListOfSelectedEntities.Add(m_objCurrentPartition); 
														this.SetContext(true);
													}
												}
												else
												{
													if(m_enmActionFlag != enmActionFlag.DragSelect)
													{
														DeselectAll();
													}
													m_arlstOldEntityData.Clear();

													m_fltCurrPartitionOriginalAngle = this.m_objCurrentPartition.m_fltAngle;
													m_objCurrentPartition.m_blnIsSelected = true;

													m_arlstOldEntityData.Add(new EntityData(m_objCurrentPartition.m_objRectangleF, m_objCurrentPartition.GetType().ToString()));

													m_arlstListOfSelectedEntities.Add(m_objCurrentPartition);
													this.SetContext(true);
													// The partition's devices are appended to both lists
													// in the same order, without a duplicate check.
													ArrayList arlstDevices = this.GetDevicesWithinAPartition(m_objCurrentPartition);
													// The right-click selection appends the partition's
													// devices with matching old-data entries, so the
													// two lists stay index-aligned.
													foreach (Shape selectedShape in arlstDevices)
													{
														m_arlstOldEntityData.Add(new EntityData(selectedShape.m_objRectangleF, selectedShape.GetType().ToString()));
													}
													m_arlstListOfSelectedEntities.AddRange(arlstDevices);
													this.SetContext(true);
												}
												this.Refresh();
												blnIsSaveMenuContextReq = false;
												ShowContextMenu(ptCurrentCursorPos);
											}
										}
										return;
									// As in the left path, any connection in the cell counts as
									// hit, and hidden ones still end the press with a refresh and
									// menu.
									case CONNECTION_TYPE_NAME:
										m_enmActionFlag = enmActionFlag.ConnectionSelect;
										m_objCurrentConnection = (Connection) m_arlstVirtualMatrices[intxIndex, intyIndex][intCount];
										if(m_objCurrentConnection.IsVisible == true)
										{
											if(m_blnIsMultiSelected == true)
											{
												if(m_arlstListOfSelectedEntities.Contains(m_objCurrentConnection) == false)
												{
													m_objCurrentConnection.m_blnIsSelected = true;
													m_arlstOldEntityData.Add(new EntityData(m_objCurrentConnection.m_objGraphicsPath, m_objCurrentConnection.GetType().ToString()));													
													m_arlstListOfSelectedEntities.Add(m_objCurrentConnection);
													SetContext(true);
												}
											}
											else
											{
												if(m_enmActionFlag != enmActionFlag.DragSelect)
												{
													DeselectAll();
												}
												m_arlstOldEntityData.Clear();

												m_objCurrentConnection.m_blnIsSelected = true;

												m_arlstOldEntityData.Add(new EntityData(m_objCurrentConnection.m_objGraphicsPath, m_objCurrentConnection.GetType().ToString()));													
												m_arlstListOfSelectedEntities.Add(m_objCurrentConnection);

												this.SetContext(true);
											}
										}
										this.Refresh();
										blnIsSaveMenuContextReq = false;
										ShowContextMenu(ptCurrentCursorPos);
										return;

								}
							}

							// Nothing in the cell was hit: the selection is cleared and the
							// general context menu is shown.
							if(blnIsSaveMenuContextReq == true)
							{
								DeselectAll();
								this.SetContext(true);
								this.Refresh();
								ShowContextMenu(ptCurrentCursorPos);
							}
						}
					}
				}
				else if( this.CurrentMode == enmMode.HandOverMode )
				{
					if	(e.Button == MouseButtons.Left)
					{
						// Pan start is stored as the absolute scroll offset, since
						// AutoScrollPosition reports negative values.
						m_objOriginalAutoScrollPosition = new Point(Math.Abs(this.AutoScrollPosition.X), Math.Abs(this.AutoScrollPosition.Y));
					}
				}
				else if( this.CurrentMode == enmMode.ConnectionMode )
				{
					// Connection mode has its own press handling, including both buttons.
					this.OnMouseDownConnectionMode(e);
				}
			}
			catch(Exception ex)
			{
				// The exception text and this method's name are passed on. The press is abandoned
				// without rethrowing.
				m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Err: " + ex, enmExceptionType.Error, "Help");
			}
		}

		/// <summary>
		/// Device hit test used when zoomed out. It visits every point in a square ending just
		/// above and left of the press, sized by ScalePointForZoom applied to 16 by 16, and tests
		/// devices in each point's cell. It returns true only after selecting a device. It returns
		/// false when nothing is hit, or when the hit device belongs to a selected partition group,
		/// and then the caller's exact-cell scan runs.
		/// </summary>
		private bool CheckForShapeSelectionOnZoomOut()
		{
			bool flag = false;
			int width = 16;
			int height = 16;
			Point widthHeightPoint = ScalePointForZoom(new Point(width, height));

			// The square ends one unit before the press. For example, a press at (100, 100) with a
			// scaled size of 8 covers 92 to 99 on each axis.
			Rectangle rec = new Rectangle(m_intMouseDownX - widthHeightPoint.X,m_intMouseDownY - widthHeightPoint.Y,widthHeightPoint.X,widthHeightPoint.Y);

			for(int recCountX = rec.X; recCountX < rec.X + rec.Width; recCountX++)
			{
				for(int recCountY = rec.Y; recCountY < rec.Y + rec.Height; recCountY++)
				{
					// Neighbouring points usually share a cell, so the same cell is scanned
					// repeatedly until a hit returns.
					int intxIndex = recCountX / m_intVirtualMatrixWidth;
					int intyIndex = recCountY / m_intVirtualMatrixHeight;
					int intMouseDownCount	= m_arlstVirtualMatrices[intxIndex, intyIndex].Count;

					for( int intCount = intMouseDownCount - 1; intCount >= 0; intCount--)
					{
						object objTemp = m_arlstVirtualMatrices[intxIndex, intyIndex][intCount];

						// The as-cast accepts subclasses of Shape as well, unlike the type-name
						// comparison in the main handler.
						Shape shape = objTemp as Shape;

						if(null != shape)
						{
							RectangleF rectF = shape.m_objRectangleF;
							// Only the size is zoom-scaled, exactly as in the main handler's
							// device test.
							Point widthHeightPoint1 = this.ScalePointForZoom(new Point(Convert.ToInt32(rectF.Width), Convert.ToInt32(rectF.Height)));
							rectF.Width = widthHeightPoint1.X;
							rectF.Height = widthHeightPoint1.Y;

							if(rectF.Contains(m_intMouseDownX, m_intMouseDownY))
							{
								m_enmActionFlag = enmActionFlag.DeviceSelect;
								m_objCurrentShape = (Shape)objTemp;
								if(m_blnIsMultiSelected == true)
								{
									if(m_arlstListOfSelectedEntities.Contains(m_objCurrentShape))
									{
										m_objCurrentShape.m_blnIsSelected = false;
										m_arlstOldEntityData.RemoveAt(m_arlstListOfSelectedEntities.IndexOf(m_objCurrentShape));
										m_arlstListOfSelectedEntities.Remove(m_objCurrentShape);
										this.SetContext(true);
									}
									else
									{
										foreach(ArrayList checkArrlst in m_arlstDevicesToBeMovedWithPartition)
										{
											if(checkArrlst.Contains(m_objCurrentShape) == true)
											{
												// Returns false after the action flag and current
												// shape have already been changed, so the caller's
												// scan continues from that state.
												return flag;
											}
										}
										m_objCurrentShape.m_blnIsSelected = true;
										m_arlstOldEntityData.Add(new EntityData(m_objCurrentShape.m_objRectangleF, m_objCurrentShape.GetType().ToString()));
										m_arlstListOfSelectedEntities.Add(m_objCurrentShape);
										this.SetContext(true);
									}
								}
								else
								{
									// Single selection clears all four lists before selecting the
									// device, as in the main handler.
									DeselectAll();
									// Deselcting			
									m_arlstListOfSelectedEntities.Clear();
									m_arlstOldEntityData.Clear();
									m_arlstDevicesToBeMovedWithPartition.Clear();
									m_arlstOldRectOfDevices.Clear();					

									// Then Selecting the current one

									m_objCurrentShape.m_blnIsSelected = true;

									m_arlstOldEntityData.Add(new EntityData(m_objCurrentShape.m_objRectangleF, m_objCurrentShape.GetType().ToString()));
									m_arlstListOfSelectedEntities.Add(m_objCurrentShape);
									this.SetContext(true);
								}
								if((IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.Move) == false ) 
									&& (IsEditorEntityLocked(m_objCurrentShape.LockOptions, EntityLockMode.Move) == false)) // Mouse Down in device
								{
									m_enmActionFlag = enmActionFlag.DeviceMove;
								}
								if(true != m_blnIsMultiSelected)
								{
									PaintRulerPointer();
								}
								// Repaints immediately, while the main handler's device path only
								// invalidates.
								this.Refresh();
								flag = true;
								return flag;
							}
						}
					}
				}
			}
			// Reached only when no device under any scanned point contains the press.
			return flag;
		}
		#endregion
	}
	#endregion
}

/*
 * Turns the program entity's children into blocks and connections, paints them through a
 * scroll-and-zoom transform, and lets the mouse select, drag and open menus on them. Connect must
 * run before Initialize, because loading hands the tool infrastructure and rules manager to every
 * block and connection. LoadDiagram rebuilds everything from the entity and keeps the selection by
 * Id, and the four entity handlers call it again unless m_bEntityChangeBlockFlag is set. The
 * visible-connection list is rebuilt at each paint before any wire draws, so Connection can place
 * hops against it. Simulation ordering fills a table that blocks read back through GetExecOrder.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ToolFramework
{
	/// <summary>
	/// The block-diagram canvas of the GraphicalEditor. The children of the program entity are
	/// its shapes: a child with Source and Destination ("blockId.port") is a Connection, a child
	/// with Coordinates is a Block. Blocks sit in a matrix of cells (row, column) that the
	/// editor's find/replace walks. Drawing is GDI+ at the zoom level Fzoomlevel.
	/// </summary>
	public class Canvas : UserControl
	{
		#region Member Data
		/// <summary>
		/// LoadFeatures only switches flags on and never off, so a second call adds features to the
		/// first.
		/// </summary>
		public GraphicalFeatures m_objFeatures = new GraphicalFeatures();
		public Entity m_objProgramEntity;
		/// <summary>
		/// Indexed [row, column], that is [Y cell, X cell]. It is null between Uninitialize and the
		/// next BuildMatrix.
		/// </summary>
		public Block[,] m_objblockMatrix;
		/// <summary>
		/// Holds blocks only: every reader casts its items to Block.
		/// </summary>
		public ShapeEntityCollection m_objSECollection = new ShapeEntityCollection();
		public ShapeEntityCollection m_objConnectionCollection = new ShapeEntityCollection();
		/// <summary>
		/// Order matters, because CurrentContext reports item 0 as the single entity on the event.
		/// </summary>
		public ShapeEntityCollection m_objSelectedShapeswithclick = new ShapeEntityCollection();
		/// <summary>Set while the canvas itself changes the program entity, so its own change events are not reloaded.</summary>
		public bool m_bEntityChangeBlockFlag;
		/// <summary>Set when a simulation was asked for on the canvas; the editor's SimulationStarted takes it up.</summary>
		public bool m_SimulationStarted;
		/// <summary>Set by the editor while the simulation runs (the canvas is frozen and shows the execution order).</summary>
		public bool m_bSimulationPropStarted;

		/// <summary>
		/// Cleared and refilled by PaintDiagram, so between paints it lists the connections that
		/// were visible at the last paint.
		/// </summary>
		private ShapeEntityCollection m_objVisibleConnections = new ShapeEntityCollection();
		private IToolInfrastructure m_objIToolInfrastructure;
		private IRuleMgr m_objIRulesMgr;
		private ResourceManager m_objRM;
		private string m_strViewName;
		/// <summary>
		/// ToDiagram divides by this value, so it must not be zero. At 1, diagram units and client
		/// pixels match.
		/// </summary>
		private float m_fZoomLevel = 1;
		private string m_strDisplayText;
		private Font m_objDisplayFont;
		private Color m_objDisplayColor;
		/// <summary>
		/// An empty table means no simulation has been ordered, so GetExecOrder returns 0 for every
		/// block.
		/// </summary>
		private SimulationOrderTable[] m_arrSimulationOrder = new SimulationOrderTable[0];
		/// <summary>
		/// Non-null only from a mouse down on a draggable block until the mouse up. The offset
		/// keeps the grab point under the cursor so the block does not jump to it.
		/// </summary>
		private Block m_objDragBlock;
		private Size m_objDragOffset;
		/// <summary>
		/// A block at X 320, Y 250 lands in column 320 / 150 = 2 and row 250 / 100 = 2.
		/// </summary>
		private const int CELL_WIDTH = 150;
		private const int CELL_HEIGHT = 100;
		#endregion

		public Canvas()
		{
			// Painting goes to an off-screen buffer first, so repaints during a drag do not
			// flicker.
			this.DoubleBuffered = true;
			this.BackColor = Color.White;
		}

		#region Properties
		/// <summary>
		/// The setter does not repaint; callers must invalidate after changing the zoom.
		/// </summary>
		public float Fzoomlevel
		{
			get { return m_fZoomLevel; }
			set { m_fZoomLevel = value; }
		}

		/// <summary>
		/// The connections whose two ports are shown, refreshed at each paint; a connection's
		/// hop marks are drawn where it crosses these.
		/// </summary>
		public ShapeEntityCollection VisibleConnectionCollection
		{
			get { return m_objVisibleConnections; }
		}

		/// <summary>
		/// The selection as event arguments: the program entity as parent, the selected entities.
		/// </summary>
		public EntityEventArgs CurrentContext
		{
			// With nothing selected, EntitiesOnEvent is empty and the program entity itself is the
			// entity on the event.
			get
			{
				EntityEventArgs objArgs = new EntityEventArgs();
				objArgs.Parent = m_objProgramEntity;
				objArgs.Root = m_objProgramEntity;
				objArgs.SourceViewName = m_strViewName;
				objArgs.SourceWindowName = m_strViewName;
				objArgs.EntitiesOnEvent = new EntityCollection();
				for (int i = 0; i < m_objSelectedShapeswithclick.Count; i++)
					objArgs.EntitiesOnEvent.Add(m_objSelectedShapeswithclick[i].Entity);
				objArgs.EntityOnEvent = m_objSelectedShapeswithclick.Count > 0 ? m_objSelectedShapeswithclick[0].Entity : m_objProgramEntity;
				objArgs.MultipleSelection = m_objSelectedShapeswithclick.Count > 1;
				return objArgs;
			}
		}
		#endregion

		#region Set up
		public void Connect(IToolInfrastructure objIToolInfrastructure, Entity objProgramEntity, string strViewName)
		{
			m_objIToolInfrastructure = objIToolInfrastructure;
			m_objIRulesMgr = objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
			m_objProgramEntity = objProgramEntity;
			m_strViewName = strViewName;
		}

		/// <summary>
		/// The culture is not used. A null manager keeps whatever manager was set before.
		/// </summary>
		public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
		{
			if (objRM != null)
				m_objRM = objRM;
		}

		/// <summary>
		/// The editor rule's comma-separated features ("AllowDragDrop,AllowCanvasEdit,...") that
		/// switch on the canvas's features.
		/// </summary>
		public void LoadFeatures(string strFeatures)
		{
			// Names are trimmed and lower-cased before matching, so " AllowZoom" also counts.
			// Unknown names are ignored.
			if (string.IsNullOrEmpty(strFeatures))
				return;
			foreach (string strFeature in strFeatures.Split(','))
			{
				switch (strFeature.Trim().ToLower())
				{
					case "allowdragdrop": m_objFeatures.m_bAllowDragDrop = true; break;
					case "allownewconnections": m_objFeatures.m_bAllowNewConnections = true; break;
					case "allowcanvasedit": m_objFeatures.m_bAllowCanvasEdit = true; break;
					case "allowshowvalue": m_objFeatures.m_bAllowShowValue = true; break;
					case "allowstatecolor": m_objFeatures.m_bAllowStateColor = true; break;
					case "allowcanvasfreeze": m_objFeatures.m_bAllowCanvasFreeze = true; break;
					case "allowoneblockpercell": m_objFeatures.m_bAllowOneBlockperCell = true; break;
					case "allowfanout": m_objFeatures.m_bAllowFanOut = true; break;
					case "allowfanin": m_objFeatures.m_AllowFanIn = true; break;
					case "allowzoom": m_objFeatures.m_AllowZoom = true; break;
				}
			}
		}

		public bool Initialize()
		{
			// Without a program entity nothing is loaded and the caller gets false.
			if (m_objProgramEntity == null)
				return false;
			LoadDiagram();
			return true;
		}

		public void Uninitialize()
		{
			// The shapes are dropped without DeSelect, so they are not repainted as unselected.
			m_objSECollection.Clear();
			m_objConnectionCollection.Clear();
			m_objSelectedShapeswithclick.Clear();
			m_objVisibleConnections.Clear();
			m_objblockMatrix = null;
		}

		/// <summary>
		/// Builds the blocks, the block matrix and the connections from the program's children.
		/// </summary>
		private void LoadDiagram()
		{
			// Ids are saved before Uninitialize clears the selection, so the selection survives a
			// reload. Ids that no longer exist are dropped.
			ArrayList arrSelectedIds = new ArrayList();
			for (int i = 0; i < m_objSelectedShapeswithclick.Count; i++)
				arrSelectedIds.Add(m_objSelectedShapeswithclick[i].Id);
			Uninitialize();
			// Connection.AssignSourceDestination writes Source and Destination back onto the
			// entities, and the flag makes Reload ignore any change event those writes raise.
			m_bEntityChangeBlockFlag = true;
			ArrayList arrConnections = new ArrayList();
			foreach (Entity objChild in m_objProgramEntity.EntityCollection)
			{
				int nValue;
				string strCoordinates = objChild.GetPropertyValue("Coordinates");
				// The connection test runs first, so a child with both ends and Coordinates counts
				// as a connection. Coordinates must be two integers, such as "10,20"; "10,20,30"
				// or "a,5" makes no block.
				if (objChild.GetSourceId() != Constants.EMPTY_STRING && objChild.GetDestinationId() != Constants.EMPTY_STRING)
					arrConnections.Add(objChild);
				else if (strCoordinates != null && strCoordinates.Split(',').Length == 2 && int.TryParse(strCoordinates.Split(',')[0], out nValue) && int.TryParse(strCoordinates.Split(',')[1], out nValue))
					m_objSECollection.Add(new Block(objChild, m_objIRulesMgr));
			}
			// Blocks must exist before the connections, because each connection finds its two end
			// blocks by Id.
			BuildMatrix();
			foreach (Entity objChild in arrConnections)
			{
				Block objSource = GetBlock(objChild.GetSourceId());
				Block objDestination = GetBlock(objChild.GetDestinationId());
				// A connection whose end block is missing gets no shape, but its entity stays in
				// the program.
				if (objSource == null || objDestination == null)
					continue;
				Connection objConnection = new Connection();
				objConnection.Entity = objChild;
				objConnection.Initialize(m_objIToolInfrastructure);
				// If the two ports do not form an input and output pair, the Connection object is
				// discarded and nothing is drawn for it.
				if (objConnection.AssignSourceDestination(objSource.m_objConnectors.getConnector(objChild.GetSourcePropertyName()),
					objDestination.m_objConnectors.getConnector(objChild.GetDestinationPropertyName())))
					m_objConnectionCollection.Add(objConnection);
			}
			m_bEntityChangeBlockFlag = false;
			foreach (string strId in arrSelectedIds)
			{
				ShapeEntity objShape = GetShape(strId);
				if (objShape != null)
				{
					objShape.Select(this);
					m_objSelectedShapeswithclick.Add(objShape);
				}
			}
		}

		/// <summary>
		/// Puts each block in the cell (row = Y / cell height, column = X / cell width) its
		/// top-left corner lies in; a cell holds one block, the first one found.
		/// </summary>
		private void BuildMatrix()
		{
			// Starting at 1 keeps the matrix at least 1 by 1 even with no blocks.
			int nRows = 1, nColumns = 1;
			for (int i = 0; i < m_objSECollection.Count; i++)
			{
				Block objBlock = (Block)m_objSECollection[i];
				// Negative coordinates clamp into cell 0; X -30 gives column 0.
				objBlock.m_MatrixX = Math.Max(0, objBlock.X) / CELL_WIDTH;
				objBlock.m_MatrixY = Math.Max(0, objBlock.Y) / CELL_HEIGHT;
				nColumns = Math.Max(nColumns, objBlock.m_MatrixX + 1);
				nRows = Math.Max(nRows, objBlock.m_MatrixY + 1);
			}
			m_objblockMatrix = new Block[nRows, nColumns];
			for (int i = 0; i < m_objSECollection.Count; i++)
			{
				Block objBlock = (Block)m_objSECollection[i];
				// A later block in a taken cell keeps its m_MatrixX and m_MatrixY but is not in
				// the matrix.
				if (m_objblockMatrix[objBlock.m_MatrixY, objBlock.m_MatrixX] == null)
					m_objblockMatrix[objBlock.m_MatrixY, objBlock.m_MatrixX] = objBlock;
			}
		}

		/// <summary>
		/// Linear search by Id; returns the first match.
		/// </summary>
		private Block GetBlock(string strId)
		{
			for (int i = 0; i < m_objSECollection.Count; i++)
			{
				if (m_objSECollection[i].Id == strId)
					return (Block)m_objSECollection[i];
			}
			return null;
		}

		private ShapeEntity GetShape(string strId)
		{
			// Blocks are searched before connections, so a block wins if both share an Id.
			ShapeEntity objShape = GetBlock(strId);
			for (int i = 0; objShape == null && i < m_objConnectionCollection.Count; i++)
			{
				if (m_objConnectionCollection[i].Id == strId)
					objShape = m_objConnectionCollection[i];
			}
			return objShape;
		}
		#endregion

		#region Selection and editing
		/// <summary>
		/// Selects the block or connection with the Id alone and scrolls it into view.
		/// </summary>
		public void SelectEntity(string strId)
		{
			DeSelectAll();
			ShapeEntity objShape = GetShape(strId);
			if (objShape != null)
			{
				objShape.Select(this);
				m_objSelectedShapeswithclick.Add(objShape);
				// Setting AutoScrollPosition with positive values scrolls that point to the
				// top-left, with a 20 px margin. A block at X 400 and zoom 1.5 gives 400 * 1.5 -
				// 20 = 580.
				if (objShape is Block)
					this.AutoScrollPosition = new Point(Math.Max(0, (int)(objShape.Rect.X * m_fZoomLevel) - 20), Math.Max(0, (int)(objShape.Rect.Y * m_fZoomLevel) - 20));
			}
			Invalidate();
		}

		public void SelectAllFunction()
		{
			DeSelectAll();
			for (int i = 0; i < m_objSECollection.Count; i++)
			{
				m_objSECollection[i].Select(this);
				m_objSelectedShapeswithclick.Add(m_objSECollection[i]);
			}
			for (int i = 0; i < m_objConnectionCollection.Count; i++)
			{
				m_objConnectionCollection[i].Select(this);
				m_objSelectedShapeswithclick.Add(m_objConnectionCollection[i]);
			}
			Invalidate();
		}

		private void DeSelectAll()
		{
			for (int i = 0; i < m_objSelectedShapeswithclick.Count; i++)
				m_objSelectedShapeswithclick[i].DeSelect(this);
			m_objSelectedShapeswithclick.Clear();
		}

		/// <summary>
		/// Deletes the selected shapes (and their entities) when the canvas may be edited.
		/// </summary>
		public void DeleteFunction()
		{
			// Deleting needs canvas editing switched on and the canvas not frozen.
			if (!m_objFeatures.m_bAllowCanvasEdit || m_objFeatures.m_bAllowCanvasFreeze)
				return;
			// The selection is copied first because deleting shapes changes the canvas lists. The
			// Contains check skips any shape that has already left its list when its turn comes.
			ArrayList arrShapes = new ArrayList(m_objSelectedShapeswithclick);
			m_objSelectedShapeswithclick.Clear();
			foreach (ShapeEntity objShape in arrShapes)
			{
				if (objShape is Block ? m_objSECollection.Contains(objShape) : m_objConnectionCollection.Contains(objShape))
					objShape.delete(this);
			}
			Invalidate();
		}

		public void ContextMenuItem(object Sender, MenuDetails objMenuDetails)
		{
			// Menu codes other than these two are ignored.
			switch (objMenuDetails.MenuCode)
			{
				case Constants.MENU_CODE_DELETE:
					DeleteFunction();
					break;
				case Constants.MENU_CODE_SELECTALL:
					SelectAllFunction();
					break;
			}
		}

		/// <summary>
		/// The location argument is not used; the text is always drawn at (5,5). The result is
		/// always true.
		/// </summary>
		public bool SetDisplayText(string strText, Font objFont, Color objColor, enmDisplayLocation enmLocation)
		{
			m_strDisplayText = strText;
			m_objDisplayFont = objFont;
			m_objDisplayColor = objColor;
			Invalidate();
			return true;
		}
		#endregion

		#region Simulation
		/// <summary>
		/// Orders the blocks for a simulation: a block runs after every block whose output port
		/// is wired to one of its input ports (order 1 for blocks nothing feeds; a feedback loop
		/// keeps the order reached after one pass per block). The editor's SimulationStarted then
		/// freezes the canvas, which shows each block's order.
		/// </summary>
		private void StartSimulation()
		{
			int nCount = m_objSECollection.Count;
			m_arrSimulationOrder = new SimulationOrderTable[nCount];
			for (int i = 0; i < nCount; i++)
			{
				Block objBlock = (Block)m_objSECollection[i];
				ArrayList arrSource = new ArrayList(), arrSrcConnectors = new ArrayList(), arrDestination = new ArrayList(), arrDestConnectors = new ArrayList();
				for (int j = 0; j < objBlock.m_connectionCollection.Count; j++)
				{
					Connection objConnection = (Connection)objBlock.m_connectionCollection[j];
					// If the connection's input port is on this block, the block at the output
					// port feeds it and becomes a source. The reverse case makes that block a
					// destination.
					if (objConnection.m_InputShape.Parent == objBlock)
					{
						arrSource.Add(objConnection.m_OutputShape.Parent.Id);
						arrSrcConnectors.Add(objConnection.m_InputShape.ConnectorName);
					}
					if (objConnection.m_OutputShape.Parent == objBlock)
					{
						arrDestination.Add(objConnection.m_InputShape.Parent.Id);
						arrDestConnectors.Add(objConnection.m_OutputShape.ConnectorName);
					}
				}
				m_arrSimulationOrder[i].objFnBlock = objBlock.Entity;
				m_arrSimulationOrder[i].FnBlockType = objBlock.Entity.EntityType;
				// Every block starts at order 1, the order for a block that nothing feeds.
				m_arrSimulationOrder[i].ExecOrder = 1;
				m_arrSimulationOrder[i].source = arrSource.ToArray();
				m_arrSimulationOrder[i].SrcConnectors = arrSrcConnectors.ToArray();
				m_arrSimulationOrder[i].destination = arrDestination.ToArray();
				m_arrSimulationOrder[i].destConnectors = arrDestConnectors.ToArray();
			}
			// Each pass raises a block's order to one more than its highest source order. For A
			// feeding B feeding C, listed C, B, A: pass 1 gives B 2 and C 2; pass 2 gives C 3.
			for (int nPass = 0; nPass < nCount; nPass++)
			{
				for (int i = 0; i < nCount; i++)
				{
					foreach (string strSource in m_arrSimulationOrder[i].source)
					{
						// A source Id not found in the table gives 0, so it cannot push the order
						// below 1.
						int nSourceOrder = GetExecOrder(strSource);
						if (nSourceOrder + 1 > m_arrSimulationOrder[i].ExecOrder)
							m_arrSimulationOrder[i].ExecOrder = nSourceOrder + 1;
					}
				}
			}
			// The table is sorted by its own comparison, so row i no longer matches block i. This
			// is why every later lookup goes by Id.
			Array.Sort(m_arrSimulationOrder);
			m_SimulationStarted = true;
			// When the parent is not an IGraphicalEditor, only the flag is set and nothing freezes
			// the canvas.
			IGraphicalEditor objEditor = this.Parent as IGraphicalEditor;
			if (objEditor != null)
				objEditor.SimulationStarted();
			Invalidate();
		}

		public void SimulationCompleted()
		{
			m_SimulationStarted = false;
			m_arrSimulationOrder = new SimulationOrderTable[0];
			Invalidate();
		}

		private int GetExecOrder(string strId)
		{
			// The Id property of each row's entity is compared; the first match wins.
			foreach (SimulationOrderTable objRow in m_arrSimulationOrder)
			{
				if (objRow.objFnBlock.GetPropertyValue("Id") == strId)
					return objRow.ExecOrder;
			}
			return 0;
		}

		/// <summary>
		/// The block's place in the simulation order, 0 when no simulation was ordered.
		/// </summary>
		public int GetExecOrder(Block objBlock)
		{
			return GetExecOrder(objBlock.Id);
		}
		#endregion

		#region Painting
		/// <summary>
		/// Invalidates the area given in diagram coordinates, where it shows after zoom and scroll.
		/// </summary>
		public new void Invalidate(Region rgn)
		{
			// A clone is transformed, so the caller's region stays in diagram units. At zoom 2 and
			// scroll X -100, diagram X 60 maps to 2 * 60 - 100 = 20.
			using (Region objScaled = rgn.Clone())
			using (Matrix objMatrix = DiagramMatrix())
			{
				objScaled.Transform(objMatrix);
				base.Invalidate(objScaled);
			}
		}

		private Matrix DiagramMatrix()
		{
			Matrix objMatrix = new Matrix();
			objMatrix.Translate(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
			objMatrix.Scale(m_fZoomLevel, m_fZoomLevel);
			return objMatrix;
		}

		private Point ToDiagram(Point objPoint)
		{
			// Inverse of DiagramMatrix, truncated to whole units: client X 20 at zoom 2 and scroll
			// -100 gives (20 + 100) / 2 = 60.
			return new Point((int)((objPoint.X - this.AutoScrollPosition.X) / m_fZoomLevel), (int)((objPoint.Y - this.AutoScrollPosition.Y) / m_fZoomLevel));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The text is drawn before the transform is set, so it stays at the client top-left,
			// unscaled and unscrolled.
			if (!string.IsNullOrEmpty(m_strDisplayText))
			{
				using (SolidBrush objBrush = new SolidBrush(m_objDisplayColor))
					e.Graphics.DrawString(m_strDisplayText, m_objDisplayFont ?? this.Font, objBrush, 5, 5);
			}
			using (Matrix objMatrix = DiagramMatrix())
				e.Graphics.Transform = objMatrix;
			// The transform is set first, so every shape paints in diagram coordinates.
			PaintDiagram(e.Graphics);
		}

		private void PaintDiagram(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// Rebuilt before any connection paints, because Connection reads this list for hop
			// marks. Blocks paint before connections, so wires lie on top.
			m_objVisibleConnections.Clear();
			for (int i = 0; i < m_objConnectionCollection.Count; i++)
			{
				Connection objConnection = (Connection)m_objConnectionCollection[i];
				if (objConnection.m_InputShape != null && objConnection.m_OutputShape != null && objConnection.m_InputShape.Visible && objConnection.m_OutputShape.Visible)
					m_objVisibleConnections.Add(objConnection);
			}
			for (int i = 0; i < m_objSECollection.Count; i++)
				m_objSECollection[i].Paint(g, this);
			for (int i = 0; i < m_objConnectionCollection.Count; i++)
				m_objConnectionCollection[i].Paint(g, this);
		}

		/// <summary>
		/// The diagram drawn at the zoom level, to the right and bottom edges of its blocks.
		/// </summary>
		public Bitmap GetBitmap()
		{
			int nWidth = 1, nHeight = 1;
			for (int i = 0; i < m_objSECollection.Count; i++)
			{
				// A 20 px margin is kept past the furthest block edge. A block with Right 300 at
				// zoom 2 gives a width of 640. The scroll position plays no part.
				nWidth = Math.Max(nWidth, m_objSECollection[i].Rect.Right + 20);
				nHeight = Math.Max(nHeight, m_objSECollection[i].Rect.Bottom + 20);
			}
			Bitmap objBitmap = new Bitmap(Math.Max(1, (int)(nWidth * m_fZoomLevel)), Math.Max(1, (int)(nHeight * m_fZoomLevel)));
			using (Graphics g = Graphics.FromImage(objBitmap))
			{
				g.Clear(this.BackColor);
				g.ScaleTransform(m_fZoomLevel, m_fZoomLevel);
				PaintDiagram(g);
			}
			return objBitmap;
		}
		#endregion

		#region Mouse
		private ShapeEntity HitShape(Point objPoint)
		{
			// Blocks are scanned from last to first, so the one painted last, on top, wins. A
			// block's hit test may return one of its connectors. Connections are only tried when
			// no block is hit.
			for (int i = m_objSECollection.Count - 1; i >= 0; i--)
			{
				ShapeEntity objHit = m_objSECollection[i].HitTest(objPoint);
				if (objHit != null)
					return objHit;
			}
			for (int i = 0; i < m_objConnectionCollection.Count; i++)
			{
				if (m_objConnectionCollection[i].Hit(objPoint))
					return m_objConnectionCollection[i];
			}
			return null;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.Focus();
			Point objPoint = ToDiagram(e.Location);
			ShapeEntity objHit = HitShape(objPoint);
			// Hitting a connector counts as hitting its block.
			if (objHit is Connector)
				objHit = ((Connector)objHit).Parent;
			if (e.Button == MouseButtons.Left)
			{
				// Control-click adds to the selection; a click on empty space clears it even with
				// Control held.
				if ((Control.ModifierKeys & Keys.Control) == 0 || objHit == null)
					DeSelectAll();
				if (objHit != null && !m_objSelectedShapeswithclick.Contains(objHit))
				{
					objHit.Select(this);
					m_objSelectedShapeswithclick.Add(objHit);
				}
				if (objHit is Block && m_objFeatures.m_bAllowDragDrop && !m_objFeatures.m_bAllowCanvasFreeze)
				{
					m_objDragBlock = (Block)objHit;
					// Grabbing a block at X 120 whose Rect.X is 100 stores 20, so the block
					// follows the cursor 20 units to its left.
					m_objDragOffset = new Size(objPoint.X - objHit.Rect.X, objPoint.Y - objHit.Rect.Y);
				}
				Invalidate();
			}
			else if (e.Button == MouseButtons.Right)
			{
				if (objHit != null)
				{
					objHit.RightClickHandler(e.Location, this);
				}
				else if (!m_objFeatures.m_bAllowCanvasFreeze && m_objSECollection.Count > 0)
				{
					ContextMenu objMenu = new ContextMenu();
					// The localized SIMULATE text is used when present; otherwise the menu shows
					// "Simulate".
					objMenu.MenuItems.Add(m_objRM != null && m_objRM.GetString("SIMULATE") != null ? m_objRM.GetString("SIMULATE") : "Simulate", delegate { StartSimulation(); });
					objMenu.Show(this, e.Location);
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Point objPoint = ToDiagram(e.Location);
			if (m_objDragBlock != null)
			{
				// Hover handling is skipped while dragging. Move receives the block's new top-left
				// corner.
				m_objDragBlock.Move(objPoint - m_objDragOffset, this);
				return;
			}
			// The cursor is reset before the hover pass, so a block under the mouse can set its
			// own.
			this.Cursor = Cursors.Default;
			for (int i = 0; i < m_objSECollection.Count; i++)
				m_objSECollection[i].MouseHover(objPoint, this);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (m_objDragBlock != null)
			{
				m_objDragBlock = null;
				// The matrix is rebuilt on release because the block may now sit in another cell.
				BuildMatrix();
				Invalidate();
			}
		}
		#endregion

		#region Entity events
		/// <summary>
		/// All four change handlers do a full reload, whatever changed.
		/// </summary>
		public void EntityAdded_Canvas(object sender, EntityEventArgs objEventArgs)
		{
			Reload();
		}

		public void EntityRemoved_Canvas(object sender, EntityEventArgs objEventArgs)
		{
			Reload();
		}

		public void EntityReplaced_Canvas(object sender, EntityEventArgs objEventArgs)
		{
			Reload();
		}

		public void PropertyValueChanged_Canvas(object sender, EntityEventArgs objEventArgs)
		{
			Reload();
		}

		/// <summary>
		/// Rebuilds the diagram after a change made elsewhere to the program entity.
		/// </summary>
		private void Reload()
		{
			// Changes the canvas makes itself are ignored while the flag is set, which avoids
			// reloading in the middle of LoadDiagram or a delete.
			if (m_bEntityChangeBlockFlag || m_objProgramEntity == null)
				return;
			LoadDiagram();
			Invalidate();
		}
		#endregion
	}
}

/*
 * Draws and edits one function block on the canvas: its body rectangle, its title and its side
 * ports. The constructor builds a Connector for each typed property and lays the ports out; Move
 * lays them out again, and Paint reads the same rectangles. HitTest and MouseHover try the ports
 * before the block itself. Wires attached to the block are kept so that Invalidate can repaint
 * them and delete can remove them before the block's entity leaves the program, its canvas lists
 * and its matrix cell.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
	/// <summary>
	/// A function block of the GraphicalEditor's canvas: the rectangle of its entity
	/// (Coordinates, Size), its name, and a Connector for each property the rules give an IOType
	/// (inputs on the left side, outputs on the right), ordered by their DisplayOrder.
	/// </summary>
	[Serializable]
	public class Block : ShapeEntity
	{
		public IRuleMgr m_objIRulesMgr;
		/// <summary>
		/// Wires attached to this block; Invalidate repaints every one of them and delete removes
		/// them all.
		/// </summary>
		public ShapeEntityCollection m_connectionCollection = new ShapeEntityCollection();
		public ConnectorCollection m_objConnectors = new ConnectorCollection();
		/// <summary>
		/// How far a port sticks out past the body's side, in canvas pixels; it is also the
		/// smallest X a block may move to.
		/// </summary>
		private const int PORT_LENGTH = 10;

		public Block(Entity objEntity, IRuleMgr objIRulesMgr)
		{
			m_objEntity = objEntity;
			m_objIRulesMgr = objIRulesMgr;
			m_strId = objEntity.GetPropertyValue("Id");
			// Without a rules manager no ports are made, and the block is drawn as a bare body.
			if (m_objIRulesMgr != null)
			{
				AddConnectors(objEntity.FrameworkPropertyCollection);
				AddConnectors(objEntity.PluginPropertyCollection);
				m_objConnectors.SortByDisplayOrder();
			}
			LayoutConnectors();
		}

		private void AddConnectors(PropertyCollection objProperties)
		{
			if (objProperties == null)
				return;
			for (int i = 0; i < objProperties.Count; i++)
			{
				Connector objConnector = new Connector(this);
				objConnector.ConnectorName = objProperties[i].Name;
				// TypeOfIO is read only after the name is set; a property whose type comes back
				// Undefined gets no port.
				if (objConnector.TypeOfIO == enmIOType.Undefined)
					continue;
				// Input-like types (I, Internal, Bidirect, Power, Jumper) go on the left side;
				// every other type goes on the right.
				switch (objConnector.TypeOfIO)
				{
					case enmIOType.I:
					case enmIOType.Internal:
					case enmIOType.Bidirect:
					case enmIOType.Power:
					case enmIOType.Jumper:
						objConnector.Side = enmSide.Left;
						break;
					default:
						objConnector.Side = enmSide.Right;
						break;
				}
				objConnector.eIOType = objConnector.TypeOfIO;
				m_objConnectors.Add(objConnector);
			}
		}

		/// <summary>
		/// Places the ports along the left and right sides, evenly spaced.
		/// </summary>
		public void LayoutConnectors()
		{
			Rectangle objRect = Rect;
			int nLeft = 0, nRight = 0;
			foreach (Connector objConnector in m_objConnectors)
			{
				if (objConnector.Side == enmSide.Left) nLeft++; else nRight++;
			}
			int iLeft = 0, iRight = 0;
			foreach (Connector objConnector in m_objConnectors)
			{
				bool bLeft = objConnector.Side == enmSide.Left;
				// The ports on one side split its height into count+1 equal steps, multiplying
				// before the integer divide. For example, a height of 100 with three left ports
				// gives Y+25, Y+50 and Y+75. The divisor is at least 1, so it never divides by
				// zero.
				int nY = objRect.Y + objRect.Height * (bLeft ? ++iLeft : ++iRight) / ((bLeft ? nLeft : nRight) + 1);
				// Left ports fill the 10 pixels before the body's X, and right ports the 10 pixels
				// after its right edge.
				int nX = bLeft ? objRect.X - PORT_LENGTH : objRect.Right;
				objConnector.m_Rectangle = new Rectangle(nX, nY - 4, PORT_LENGTH, 8);
				// The wire end is the port's outer tip: the left end of a left port and the right
				// end of a right port.
				objConnector.m_ConnectionPoint = new Point(bLeft ? nX : nX + PORT_LENGTH, nY);
			}
		}

		/// <summary>
		/// Column and row of the block in the canvas's block matrix.
		/// </summary>
		public ArrayList GetBlockCell()
		{
			// Returns [column, row] as boxed ints, with X first.
			ArrayList arrCell = new ArrayList();
			arrCell.Add(m_MatrixX);
			arrCell.Add(m_MatrixY);
			return arrCell;
		}

		public override ShapeEntity HitTest(Point objPoint)
		{
			foreach (Connector objConnector in m_objConnectors)
			{
				// Ports are tested first, against their scaled rectangle, so a click on a visible
				// port returns that Connector rather than the block.
				if (objConnector.Visible && objConnector.ScaleRectf().Contains(objPoint))
					return objConnector;
			}
			return base.HitTest(objPoint);
		}

		public override bool Hit(Rectangle objRect)
		{
			// Rubber-band selection tests only the body rectangle, not the ports that stick out of
			// it.
			return objRect.IntersectsWith(Rect);
		}

		public override bool MouseHover(Point objPoint, Canvas objCnv)
		{
			bool bHover = false;
			foreach (Connector objConnector in m_objConnectors)
			{
				// Using |= rather than || calls MouseHover on every port, so each one updates its
				// own hover state; the result is true if any port is hovered.
				bHover |= objConnector.MouseHover(objPoint, objCnv);
			}
			return bHover;
		}

		/// <summary>
		/// Moves the block to the point (its new top-left corner) and redraws it and its wires.
		/// </summary>
		public override void Move(Point objPoint, Canvas objCnv)
		{
			// Invalidating both before and after the move repaints the old and the new position.
			Invalidate(objCnv);
			// Keeping X at least PORT_LENGTH keeps the left ports at X >= 0; Y is kept at 0 or
			// more.
			X = Math.Max(PORT_LENGTH, objPoint.X);
			Y = Math.Max(0, objPoint.Y);
			LayoutConnectors();
			Invalidate(objCnv);
		}

		public void Invalidate(Canvas objCnv)
		{
			if (objCnv == null)
				return;
			Rectangle objRect = Rect;
			// The area grows by PORT_LENGTH plus 2 sideways and by 2 vertically, which covers the
			// ports and the 2-pixel selection border.
			objRect.Inflate(PORT_LENGTH + 2, 2);
			Region rgn = new Region(objRect);
			objCnv.Invalidate(rgn);
			rgn.Dispose();
			for (int i = 0; i < m_connectionCollection.Count; i++)
			{
				((Connection)m_connectionCollection[i]).Invalidate(objCnv, true);
			}
		}

		public override void RightClickHandler(Point objPoint, Canvas objCnv)
		{
			// The menu appears only when the canvas allows editing; its Delete item runs the
			// canvas's DeleteFunction.
			if (objCnv.m_objFeatures.m_bAllowCanvasEdit)
			{
				ContextMenu m = new ContextMenu();
				m.MenuItems.Add("Delete", delegate { objCnv.DeleteFunction(); });
				m.Show(objCnv, objPoint);
			}
		}

		/// <summary>
		/// Removes the block, its wires and its entity from the program.
		/// </summary>
		public override void delete(Canvas objCnv)
		{
			// The loop ends only if each Connection.delete removes its wire from
			// m_connectionCollection. It always takes index 0 because each removal shifts the rest
			// down.
			while (m_connectionCollection.Count > 0)
			{
				((Connection)m_connectionCollection[0]).delete(objCnv);
			}
			Invalidate(objCnv);
			// The flag is raised only for the span of the entity's removal from the program and
			// lowered right after.
			objCnv.m_bEntityChangeBlockFlag = true;
			objCnv.m_objProgramEntity.EntityCollection.Remove(this.Entity);
			objCnv.m_bEntityChangeBlockFlag = false;
			objCnv.m_objSECollection.Remove(this);
			objCnv.m_objSelectedShapeswithclick.Remove(this);
			// The matrix is indexed [row, column], so MatrixY is checked against dimension 0 and
			// MatrixX against dimension 1. The cell is cleared only if it still holds this block.
			if (objCnv.m_objblockMatrix != null && m_MatrixY < objCnv.m_objblockMatrix.GetLength(0) && m_MatrixX < objCnv.m_objblockMatrix.GetLength(1)
				&& objCnv.m_objblockMatrix[m_MatrixY, m_MatrixX] == this)
				objCnv.m_objblockMatrix[m_MatrixY, m_MatrixX] = null;
		}

		public override void Paint(Graphics g, Canvas objCnv)
		{
			Rectangle objRect = Rect;
			// The body colour comes from the BodyColor property and is white by default. When
			// state colours are enabled, a known colour in StateColor overrides it.
			Color objBody = ColorOf(m_objEntity.GetPropertyValue("BodyColor"), Color.White);
			if (objCnv != null && objCnv.m_objFeatures.m_bAllowStateColor)
				objBody = ColorOf(m_objEntity.GetPropertyValue("StateColor"), objBody);
			Color objBorder = Color.Black;
			// A selected block gets the rules' SelectionColor, or blue when that is missing or
			// unknown, drawn at pen width 2.
			if (IsSelected)
				objBorder = ColorOf(m_objIRulesMgr == null ? null : m_objIRulesMgr.GetPropertyValue(m_objEntity.EntityTypeCode, "SelectionColor"), Color.Blue);
			using (SolidBrush objBrush = new SolidBrush(objBody))
				g.FillRectangle(objBrush, objRect);
			using (Pen objPen = new Pen(objBorder, IsSelected ? 2 : 1))
				g.DrawRectangle(objPen, objRect);
			using (Font objFont = new Font(FontFamily.GenericSansSerif, 8))
			{
				StringFormat objFormat = new StringFormat();
				objFormat.Alignment = StringAlignment.Center;
				g.DrawString(m_objEntity.Name, objFont, Brushes.Black, new RectangleF(objRect.X, objRect.Y + 2, objRect.Width, objFont.Height), objFormat);
				foreach (Connector objConnector in m_objConnectors)
				{
					objConnector.Paint(g, objCnv);
					if (!objConnector.Visible)
						continue;
					// Port labels sit inside the body, left-aligned for left ports and
					// right-aligned for right ports, centred on the port's connection Y.
					objFormat.Alignment = objConnector.Side == enmSide.Left ? StringAlignment.Near : StringAlignment.Far;
					g.DrawString(objConnector.ConnectorDisplayText ?? objConnector.ConnectorName, objFont, Brushes.Black,
						new RectangleF(objRect.X + 2, objConnector.ConnectionPoint.Y - objFont.Height / 2, objRect.Width - 4, objFont.Height), objFormat);
				}
				// The execution order is drawn in dark red at the bottom left, only while
				// simulation has started and the order is above zero.
				if (objCnv != null && objCnv.m_bSimulationPropStarted && objCnv.GetExecOrder(this) > 0)
					g.DrawString(objCnv.GetExecOrder(this).ToString(), objFont, Brushes.DarkRed, objRect.X + 2, objRect.Bottom - objFont.Height - 1);
			}
		}

		private static Color ColorOf(string strName, Color objDefault)
		{
			if (string.IsNullOrEmpty(strName))
				return objDefault;
			// Colour names go through Color.FromName. A name such as "Foo" is not a known colour
			// and yields the default, while "Red" yields red.
			Color objColor = Color.FromName(strName);
			return objColor.IsKnownColor ? objColor : objDefault;
		}
	}
}

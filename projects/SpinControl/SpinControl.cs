#region Using directive

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading;

#endregion

namespace SpinControl
{
	/// <summary>
	/// Animated indicator drawn as a row or a circle of segments.
	/// 
	/// Styles most used:
	/// 
	/// MarqueeLeft		-> Marquee flowing to the left
	/// MarqueeRight	-> Marquee flowing to the right
	/// SpinCW			-> Spinning circle CW
	/// SpinCCW			-> Spinning circle CCW
	/// ChaserLeft		-> Row with a fade effect. 
	///						Segments flow from right to left and fade in and out.
	/// ChaserRight		-> Row with a fade effect. 
	///						Segments flow from left to right and fade in and out.
	/// ChaserCW		-> Spinning circle with a fade effect. 
	///						Segments spin in CW direction.
	/// ChaserCCW		-> Spinning circle with a fade effect. 
	///						Segments spin in CCW direction.
	/// 
	/// Example : 
	///		//1) Add the control
	///		private SpinControl.SpinControl m_objSpinControl = new SpinControl.SpinControl();
	///
	///		//2) Set the properties first
	///		 m_objSpinControl.Style =  enmStyle.SpinCW;
	///		 m_objSpinControl.Size = new Size(66, 66);
	///		 m_objSpinControl.color = Color.Blue;
	///		 m_objSpinControl.Speed = 300;
	///
	///		//3) then call "Initialize" function
	///		 m_objSpinControl.Initialize();
	/// </summary>
	public class SpinControl : System.Windows.Forms.UserControl
	{
		private int m_nSize = 10;
		private int NumberOfSpin;
		private Point[] arrySpins;
		private Pen m_objPen;


		/// <summary>
		/// Static, so the colour is shared by every SpinControl instance; setting it on one changes
		/// the brushes the next Initialize builds for all of them.
		/// </summary>
		private static Color m_color = Color.Blue;
		/// <summary>
		/// Gets or sets the color of the segments.
		/// </summary>
		public Color color
		{
			get
			{
				return SpinControl.m_color;
			}
			set
			{
				SpinControl.m_color = value;
			}
		}
		
		/// <summary>The marquee is just a timer, this property set the speed of the timer</summary>
		public int Speed
		{
			set
			{
				m_Speed = value;
			}
			get
			{
				return m_Speed;
			}
		}
		private int m_Speed;

		private System.Windows.Forms.Timer m_TmrScroll;

		private enum enmDirection
		{
			ToLeft,
			ToRight
		}

		private enmStyle m_enmStyle;

		private enmDirection m_enmDir;

		/// <summary>This property set the style of the circle</summary>
		public enmStyle Style
		{
			set
			{
				m_enmStyle = value;
			}
			get
			{
				return m_enmStyle;
			}
		}

		private bool bStart;
		private int[] arryAngle;

		private ArrayList arryBrush;
		private Bitmap offScreenBmp;
		private Graphics offScreenDC;

		private System.Threading.Thread TimerThread;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructor, Initialize functions

		public SpinControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Pen for paint
			m_objPen = new System.Drawing.Pen(System.Drawing.Color.Black, 1.3f);

			arryBrush = new ArrayList();

			// Instance the timer
			m_TmrScroll = new System.Windows.Forms.Timer();
			m_TmrScroll.Tick += new EventHandler(m_TmrScroll_Tick);
		}

		public void Initialize()
		{
			// Create the Image ForNext paint
			offScreenBmp = new Bitmap(this.Width, this.Height);
			offScreenDC = Graphics.FromImage(offScreenBmp);
			this.DoubleBuffered = true;

			// Set style variable
			m_enmStyle = Style;

			// Calculate number of spins according to style
			NumberOfSpin = CalculateNumberOfSpin();

			// Set color variable
			m_color = color;

			// Initialize spins
			if (m_enmStyle == enmStyle.MarqueeLeft ||
				m_enmStyle == enmStyle.MarqueeRight ||
				m_enmStyle == enmStyle.ChaserLeft ||
				m_enmStyle == enmStyle.ChaserRight)
			{
				// Set The Shape 
				this.m_nSize = this.Size.Height - 1;
			}
			else
			{
				// Circle styles use a quarter of the height as segment size, e.g. height 66 gives
				// (33 * 0.5 - 1) = 15; row styles use the full height minus one.
				this.m_nSize = (int)((this.Size.Height / 2 ) * 0.5 - 1) ;
			}
			
			// Set minimum size of shape
			if (m_nSize < 10)
			{
				m_nSize = 10;
			}

			// Check spin number
			if (NumberOfSpin > 0)
			{
				arrySpins = new Point[NumberOfSpin];
				arryAngle = new int[NumberOfSpin];
			}

			// Calculate the sins points
			if (arrySpins != null)
			{
				// Clear spin brush
				if (arryBrush != null)
				{
					arryBrush.Clear();
				}

				for (int i = 0 ; i < NumberOfSpin ; ++i)
				{
					if (m_enmStyle == enmStyle.MarqueeLeft ||
						m_enmStyle == enmStyle.MarqueeRight ||
						m_enmStyle == enmStyle.ChaserLeft ||
						m_enmStyle == enmStyle.ChaserRight)
					{
						arrySpins[i] = new Point((int) (i * 0.6 * this.Size.Height), 0);
						arryAngle[i] = 0;
					}
					else
					{
						// Set size for better calculate
						this.Size = new System.Drawing.Size(this.Size.Height, this.Size.Height);

						// Calculate angle of each spin from center
						int nAngle = 360 / NumberOfSpin * (i + 1);

						// Calculate the Point of each spin
						int x = (int)(((this.Size.Height / 2) * 0.7) * System.Math.Sin(0.0174532925199433 * nAngle) + (this.Size.Height / 2) - (this.m_nSize * 0.4));
						// Radius is 0.7 of half the height; the 0.4 * m_nSize offset moves each
						// point from the segment centre to its top-left corner before drawing.
						int y = (int)(((this.Size.Height / 2) * 0.7) * System.Math.Cos(0.0174532925199433 * nAngle ) + (this.Size.Height / 2) - (this.m_nSize * 0.4));

						// Save Point
						arrySpins[i] = new Point(x, y);

						// Save Angle
						arryAngle[i] = nAngle;
					}

					// Create Brush To fill
					arryBrush.Add(new SolidBrush(color));
				}
			}

			// Set speed
			if (Speed < 49)
			{
				Speed = 50;
			}

			// Init Timer
			m_TmrScroll.Interval = Speed;
			// The timer starts before the brushes get their alpha values, so SetForMarquee or
			// SetForChaser must finish before the first Tick runs on the UI thread.
			m_TmrScroll.Enabled = true;

			// Set the color map for a fader effect, for marquee and spin color map is not needed
			// for chaser it is needed
			if (m_enmStyle == enmStyle.MarqueeLeft ||
				m_enmStyle == enmStyle.MarqueeRight ||
				m_enmStyle == enmStyle.SpinCCW ||
				m_enmStyle == enmStyle.SpinCW)
			{
				// Marquee and Spin styles get a plain ramp: alpha is 255 / n * (i + 1), e.g. 5
				// segments gives 51, 102, 153, 204, 255.
				SetForMarquee();
			}
			else
			{
				SetForChaser();
			}

			// Set direction
			if (m_enmStyle == enmStyle.MarqueeLeft ||
				m_enmStyle == enmStyle.ChaserLeft ||
				m_enmStyle == enmStyle.SpinCCW ||
				m_enmStyle == enmStyle.ChaserCCW)
			{
				m_enmDir = enmDirection.ToLeft;
			}
			else if (m_enmStyle == enmStyle.MarqueeRight ||
					 m_enmStyle == enmStyle.ChaserRight ||
					 m_enmStyle == enmStyle.SpinCW ||
					 m_enmStyle == enmStyle.ChaserCW)
			{
				m_enmDir = enmDirection.ToRight;
			}

			// Draw the control
			Invalidate();

			// Start the first-frame thread
			TimerThread = new Thread(new ThreadStart(this.Run));
			TimerThread.Start();

			bStart = true;
		}

		// Function set colors, color for each spin
		private void SetForChaser()
		{
			int nAlpha = 0;
			if (arryBrush != null)
			{
				for (int i = 1, ix = 0 ; ix < arryBrush.Count; i++, ix++)
				{
					// Set color for the spin fader effect
					if (i > arryBrush.Count / 2)
					{
						i = 0;
					}
					
					// Alpha climbs to about 255 at the middle and the counter restarts at zero, so
					// the first half fades in and the second half repeats from transparent, e.g.
					// 10 segments gives 51, 102, 153, 204, 255, 0, 51, 102, 153, 204.
					nAlpha = 510 / NumberOfSpin * i;
					((SolidBrush)arryBrush[ix]).Color = Color.FromArgb(nAlpha, m_color);
				}
			}
		}
		#endregion 

		#region Timer
		// Timer
		private void m_TmrScroll_Tick(object sender, System.EventArgs e)
		{
			switch (m_enmStyle)
			{
				case enmStyle.MarqueeRight:
				case enmStyle.SpinCW:
				case enmStyle.ChaserRight:
				case enmStyle.ChaserCW:
					MarqueeRight();
					break;
				
				case enmStyle.MarqueeLeft:
				case enmStyle.SpinCCW:
				case enmStyle.ChaserLeft:
				case enmStyle.ChaserCCW:
					MarqueeLeft();
					break;
			}
		}

		// Set color for fader effect
		private void SetForMarquee()
		{
			int nAlpha = 0;
			if (arryBrush != null)
			{
				for (int i = 0 ; i < arryBrush.Count; i++)
				{
					// Set color for the spin fader effect
					nAlpha = 255 / NumberOfSpin * (i+1);
					((SolidBrush)arryBrush[i]).Color = Color.FromArgb(nAlpha, m_color);
				}
			}
		}

		private void MarqueeLeft()
		{
			if (!bStart)
			{
				bStart = true;
			}
			shiftLeft();

			// A new bitmap is made each frame so the image follows the current Width and Height.
			if (offScreenDC != null) offScreenDC.Dispose();
			if (offScreenBmp != null) offScreenBmp.Dispose();
			offScreenBmp = new Bitmap(Width, Height);
			offScreenDC = Graphics.FromImage(offScreenBmp);
			// Frames are drawn off-screen first; the Paint handler only copies the bitmap, which
			// keeps the visible drawing flicker-free.
			SpinControl_Paint(offScreenDC);
			Invalidate();
		}
		private void MarqueeRight()
		{
			if (!bStart)
			{
				bStart = true;
			}
			shiftRight();
			
			if (offScreenDC != null) offScreenDC.Dispose();
			if (offScreenBmp != null) offScreenBmp.Dispose();
			offScreenBmp = new Bitmap(Width, Height);
			offScreenDC = Graphics.FromImage(offScreenBmp);
			SpinControl_Paint(offScreenDC);
			Invalidate();
		}

		private void shiftRight()
		{
			if (arryBrush != null && arryBrush.Count > 0)
			{
				// Rotating brushes rather than points moves the colours along fixed segment
				// positions, which is what makes the row scroll and the circle spin.
				SolidBrush objBrush = (SolidBrush) arryBrush[arryBrush.Count - 1];
				arryBrush.Insert(0, objBrush);
				arryBrush.RemoveAt(arryBrush.Count - 1);
			}
		}

		private void shiftLeft()
		{
			if (arryBrush != null && arryBrush.Count > 0)
			{
				SolidBrush objBrush = (SolidBrush) arryBrush[0];
				arryBrush.RemoveAt(0);
				arryBrush.Add(objBrush);
			}
		}

		private int CalculateNumberOfSpin()
		{
			if (this.m_enmStyle == enmStyle.MarqueeLeft ||
				this.m_enmStyle == enmStyle.MarqueeRight ||
				this.m_enmStyle == enmStyle.ChaserRight ||
				this.m_enmStyle == enmStyle.ChaserLeft)
			{
				// Each row segment takes 0.6 of the height in width, the same step used for the
				// segment X positions in Initialize; e.g. 200 x 20 gives 200 / 12 = 16 segments.
				int nCount = (int)(this.Size.Width / (this.Size.Height * 0.6));
				if (nCount < 0)
					nCount = 0;
				return nCount;
			}
			else
			{
				// Count for circles is derived from the circumference at radius 0.7 of the height;
				// e.g. height 66 gives perimeter 145 and 145 * 0.6 / 4.95 = 17 segments.
				int nPerimiter = (int)(Math.PI * this.Size.Height * 0.7);
				// A height below 2 makes the divisor zero; the double division then yields
				// Infinity, and the int cast of that is not a usable count.
				int nCount = (int)(nPerimiter * 0.6 / ((this.Size.Height / 2) * 0.15));
				if (nCount < 0)
					nCount = 0;
				return nCount;
			}
		}

		// Abort Thread
		public void UnInitialize()
		{
			if (TimerThread != null)
			{
				if (TimerThread.IsAlive)
					TimerThread.Abort();
			}
		}
		#endregion

		#region StopRunning & StartRunning
		/// <summary>
		/// This function can be useful if SpinControl is shown on a form modally, 
		/// <c>StopRunning</c> will stop the timer inside SpinControl
		/// Example, you need to stop running & movement of the marquee because you used a modal form.
		/// </summary>
		public void StopRunning()
		{
			m_TmrScroll.Stop();
		}

		/// <summary>
		/// This function can be useful after calling <c>StopRunning</c>
		/// </summary>
		public void StartRunning()
		{
			// Stopping before starting restarts the interval count, so the next frame comes one
			// full interval later.
			m_TmrScroll.Stop();
			m_TmrScroll.Start();
		}
		#endregion

		#region Rotate
		// Rotate a bunch of points a certain # of degrees around a fixed point
		// returns: new location of points (aliased for speed)
		protected void Rotate(int angle, Point ptCenter, Point[] ptControl)
		{
			if (angle == 0)	return;

			int i;
			double radians, cosine, sine, dx, dy;
			double x,y;

			//cache all trig/offset values
			radians = angle / 57.29578;
			sine    = Math.Sin( radians );
			cosine  = Math.Cos( radians );
			// dx and dy fold the translation to the centre and back into one offset, so each point
			// only needs one multiply-add per axis.
			dx      = (ptCenter.X - (ptCenter.X * cosine)   - (ptCenter.Y * sine));
			dy      = (ptCenter.Y + (ptCenter.X * sine)     - (ptCenter.Y * cosine));

			// each value has to be cast as int prior to array assignment
			for (  i = 0; i < ptControl.Length; i++ )
			{
				x = (ptControl[i].X * cosine) + (ptControl[i].Y * sine) + dx;
				y = (-ptControl[i].X * sine) + (ptControl[i].Y * cosine) + dy;

				// Truncation toward zero may shift rotated points by one pixel.
				ptControl[i].X = (int)(x);
				ptControl[i].Y = (int) (y);
			}
		}
		#endregion

		#region UpdateSplash
		private void Run()
		{
			try
			{
				// Sleep for the marquee Timer
				Thread.Sleep(Speed);

				// Update the run page
				this.BeginInvoke(new MethodInvoker(UpdateSplash));
			}
			catch (System.Exception)
			{
				return;
			}
		}

		// Each tiem called displayed next frame
		private void UpdateSplash()
		{
			switch (m_enmStyle)
			{
				case enmStyle.MarqueeRight:
				case enmStyle.SpinCW:
				case enmStyle.ChaserRight:
				case enmStyle.ChaserCW:
					MarqueeRight();
					break;

				case enmStyle.MarqueeLeft:
				case enmStyle.SpinCCW:
				case enmStyle.ChaserLeft:
				case enmStyle.ChaserCCW:
					MarqueeLeft();
					break;
			}
		}
		#endregion

		#region Paint
		private void SpinControl_Paint(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// Nothing is drawn until Initialize or the first frame sets bStart and creates the
			// segment positions.
			if (bStart && arrySpins != null)
			{
				// Draw spins
				for (int i = 0 ; i < arrySpins.Length ; ++i)
				{
					// Calculate the shape of the spin
					Point[] ptControl = new Point[6];

					if (enmDirection.ToLeft == m_enmDir)
					{
						ptControl[0] = new Point((int)(m_nSize*0.3) + arrySpins[i].X, arrySpins[i].Y);
						ptControl[1] = new Point(arrySpins[i].X, m_nSize/2 + arrySpins[i].Y);
						ptControl[2] = new Point((int)(m_nSize*0.3) + arrySpins[i].X, m_nSize + arrySpins[i].Y);
						ptControl[3] = new Point((int)(m_nSize*0.6) + arrySpins[i].X, m_nSize + arrySpins[i].Y);
						ptControl[4] = new Point((int)(m_nSize*0.2) + arrySpins[i].X, m_nSize/2 + arrySpins[i].Y);
						ptControl[5] = new Point((int)(m_nSize*0.6) + arrySpins[i].X, arrySpins[i].Y);

						// Rotate the control on each spin
						Rotate(arryAngle[i], new Point(arrySpins[i].X + (int)(m_nSize * 0.6 / 2), arrySpins[i].Y + m_nSize / 2), ptControl);

						// Display the spin control
						g.DrawPolygon(m_objPen, ptControl);
						// arryBrush must hold at least as many brushes as arrySpins has points;
						// Initialize builds both with the same count.
						g.FillPolygon((SolidBrush)arryBrush[i], ptControl, System.Drawing.Drawing2D.FillMode.Alternate);
					}
					else
					{
						ptControl[0] = new Point(arrySpins[i].X, arrySpins[i].Y);
						ptControl[1] = new Point((int)(m_nSize*0.3) + arrySpins[i].X, arrySpins[i].Y);
						ptControl[2] = new Point((int)(m_nSize*0.6) + arrySpins[i].X, m_nSize/2 + arrySpins[i].Y);
						ptControl[3] = new Point((int)(m_nSize*0.3) + arrySpins[i].X, m_nSize + arrySpins[i].Y);
						ptControl[4] = new Point(arrySpins[i].X, m_nSize + arrySpins[i].Y);
						ptControl[5] = new Point((int)(m_nSize*0.4) + arrySpins[i].X, m_nSize/2 + arrySpins[i].Y);
	
						// Rotate the control on each spin
						Rotate(arryAngle[i], new Point(arrySpins[i].X + (int)(m_nSize * 0.6 / 2), arrySpins[i].Y + m_nSize / 2), ptControl);

						// Display the spin control
						g.DrawPolygon(m_objPen, ptControl);
						g.FillPolygon((SolidBrush)arryBrush[i], ptControl, System.Drawing.Drawing2D.FillMode.Alternate);
					}
				}
			}
		}

		/// <summary>
		/// Draw the off-screen image, or fill the control with the segment color when there is none.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs" /> that contains 
		/// the event data.</param>
		private void SpinControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics graphic = e.Graphics;
			if (offScreenBmp != null)
			{
				graphic.DrawImage(offScreenBmp, 0, 0);
			}
			else
			{
				// With no off-screen image yet, the whole control is filled with the segment
				// colour.
				graphic.FillRectangle(new SolidBrush(color), this.ClientRectangle);
			}
		}
		#endregion

		#region Component Designer generated code
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				m_TmrScroll.Stop();
				m_TmrScroll.Dispose();
				m_objPen.Dispose();
				foreach (SolidBrush objBrush in arryBrush)
					objBrush.Dispose();
				if (offScreenDC != null) offScreenDC.Dispose();
				if (offScreenBmp != null) offScreenBmp.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SpinControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "SpinControl";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.SpinControl_Paint);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

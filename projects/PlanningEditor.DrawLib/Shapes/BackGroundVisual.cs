/*
 * Renders a background layer from a vector DrawingGroup, an image URI or an already loaded
 * BitmapImage. Each constructor stores its source and then calls RefreshDrawing, which opens the
 * render context and runs Draw and so DrawBackGround. A DrawingGroup wins over any image. Visible
 * maps to opacity 1 or 0 and redraws.
 */
using System;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using PlanningEditor.DrawLib.Globals;


namespace PlanningEditor.DrawLib.Shapes
{
	/// <summary>
	/// This visual draws the background image or drawing on the screen.
	/// </summary>
	public class BackGroundVisual : VisualBase
	{
		#region Private Members

		private BitmapImage BitmapImageObject;
		private bool visible = true;
		#endregion

		#region Constructor

		public BackGroundVisual(string uniqueID , Uri imageSrc, Rect targetRect, BitmapImage imageObject) : base(uniqueID)
		{
			this.ImageSrc = imageSrc;
			this.TargetRect = targetRect;
			this.BitmapImageObject = imageObject;
			this.RefreshDrawing();
		}

		public BackGroundVisual(string uniqueID, DrawingGroup drawingGroup, Rect targetRect, Size cadSize)
			: base(uniqueID)
		{
			this.DrawingGroupObject = drawingGroup;
			this.TargetRect = targetRect;
			this.BackgroundDrawingSize = cadSize;
			this.RefreshDrawing();
		}

		#endregion

		#region Properties

		protected Uri ImageSrc { get; set; }
		protected Rect TargetRect { get; set; }
		protected DrawingGroup DrawingGroupObject { get; set; }
		public Size BackgroundDrawingSize { get; set; }

		internal bool Visible
		{
			get { return this.visible; }
			set
			{
				if (value != this.visible)
				{
					this.visible = value;
					// Hiding only zeroes the opacity; the visual keeps its content and stays in
					// place.
					this.VisualOpacity = this.visible ? 1 : 0;
					this.RefreshDrawing();
				}
			}
		}
		
		internal double BGOpacity
		{
			get
			{
				return this.VisualOpacity;
			}
			set
			{
				// Values outside 0 to 1 are rejected with an exception rather than clamped.
				if (value <= 1.0 && value >= 0)
				{
					this.VisualOpacity = value;
				}
				else
				{
					throw new ArgumentException("Opacity Value should be between 0 to 1");
				}
			}
		}
		#endregion

		protected virtual void DrawBackGround(DrawingContext drawingContext)
		{
			if (ImageSrc == null && DrawingGroupObject == null && BitmapImageObject == null)
			{
				return;
			}

			if (DrawingGroupObject != null)
			{
				drawingContext.DrawDrawing(DrawingGroupObject);
			}
			else
			{
				ImageSource drawingImage;
				if (ImageSrc != null)
				{
					BitmapImage bitmap = new BitmapImage();
					bitmap.BeginInit();
					// OnLoad reads the whole image during EndInit rather than on first use.
					bitmap.CacheOption = BitmapCacheOption.OnLoad;
					bitmap.UriSource = ImageSrc;
					bitmap.EndInit();

					drawingImage = bitmap;
				}
				else
				{
					drawingImage = BitmapImageObject;
				}
				drawingImage.Freeze();

				// The image is drawn from the origin at its own size, so an image whose Width and
				// Height are 800 and 600 fills the rectangle from 0,0 to 800,600, and that size is
				// published through BackgroundDrawingSize.
				BackgroundDrawingSize = new Size(drawingImage.Width, drawingImage.Height);
				drawingContext.DrawImage(drawingImage, new Rect(BackgroundDrawingSize));
			}
		}

		public override void Draw(DrawingContext drawingContext)
		{
			this.DrawBackGround(drawingContext);
		}
	}
}

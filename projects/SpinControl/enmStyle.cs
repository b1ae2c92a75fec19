namespace SpinControl
{
	/// <summary>Style of the shape or splash</summary>
	public enum enmStyle : int
	{
		/// <summary>The Shape will revolve to the left (Anti-ClockWise).</summary>
		MarqueeLeft = 0,

		/// <summary>The Shape will revolve to the right (ClockWise).</summary>
		MarqueeRight = 1,

		/// <summary>The shape will spin ClockWise</summary>
		SpinCW = 2,

		/// <summary>The shape will spin Anti-ClockWise</summary>
		SpinCCW = 3,
		
		/// <summary>ChaserLeft : Row with a fade effect.  Segments flow from right to left and fade in and out</summary>
		ChaserLeft = 4,

		/// <summary>Row with a fade effect.  Segments flow from left to right and fade in and out</summary>
		ChaserRight = 5,

		/// <summary>The shape will spin the segments CW and fade in and out</summary>
		ChaserCW = 6,
		
		/// <summary>The shape will spin the segments CCW and fade in and out</summary>
		ChaserCCW = 7
	}
}

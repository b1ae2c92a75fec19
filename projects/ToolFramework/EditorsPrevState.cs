namespace ToolFramework
{
	/// <summary>
	/// The canvas features the GraphicalEditor keeps while a simulation freezes the canvas
	/// (SimulationStarted) and gives back afterwards (SimulationCompleted).
	/// </summary>
	internal struct EditorsPrevState
	{
		public bool m_AllowCanvasFreeze;
		public bool m_bAllowCanvasEdit;
		public bool m_bAllowDragDrop;
		public bool m_bAllowNewConnection;
	}
}

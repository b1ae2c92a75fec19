using System.Resources;
using System.Globalization;

namespace ToolFramework
{
	/// <summary>
	/// Contract between the framework and a graphical editor. In GraphicalEditor, Connect creates
	/// the canvas and dereferences both the infrastructure and the rule, so neither may be null.
	/// Localize then passes its culture on to that canvas, and Initialize reads its captions from
	/// the resource manager Localize received. The calls therefore run Connect, Localize,
	/// Initialize.
	/// </summary>
	public interface IGraphicalEditor : IView
	{
		#region Methods Declaration

		/// <summary>
		/// This method creates the associations for the given ProgramEntity and Rules with Canvas associated with GraphicalEditor class
		/// </summary>
		/// <param name="objProgramEntity">Entity on which creation is being based upon</param>
		/// <param name="objIToolInfrastructure">Details about the infrastructure interface for communication between tool and framework</param>
		/// <param name="objEditorRule"> Rule associated with the GraphicalEditor</param>
		void Connect(Entity objProgramEntity,IToolInfrastructure objIToolInfrastructure,EditorRules objEditorRule);
		/// <summary>
		/// This method initializes the Canvas and the Toolbar associated with this grapgical editor
		/// </summary>
		/// <returns> Returns true,if the initialization of graphical editor is successful, else returns false.</returns>
		bool Initialize();

		/// <summary>
		/// This method uninitializes the canvas before closing the tool
		/// </summary>
		/// <returns>Returns true, if uninitialization of the canvas is successful, else returns false</returns>
		bool Uninitialize();
		/// <summary>
		/// This method sets Culture and the Resource Manager
		/// </summary>
		/// <param name="objCultureInfo">CultureInfo with which cluture of the canvas is set</param>
		/// <param name="objRM">objRM ResourceManager represtative of the resource file, with which resources of tool is set</param>
		void Localize(System.Globalization.CultureInfo objCultureInfo, System.Resources.ResourceManager objRM);
		/// <summary>
		/// This method returns the currently occupying Canvas
		/// </summary>
		/// <returns>Returns the canvas, which is currently occupying</returns>
		Canvas GetCanvas ();
		/// <summary>
		/// This method displays the given text with the given font in the specified location
		/// </summary>
		/// <param name="strText">Text to be displayed in the canvas</param>
		/// <param name="objFont">Font in which the text will be displayed</param>
		/// <param name="objColor">Color in which the text will be displayed</param>
		/// <param name="enmLocation">Location where the text will be displayed in canvas</param>
		/// <returns> Returns true,if the text is readily displayed in the canvas, else returns false</returns>
		bool DisplayText(string strText, System.Drawing.Font objFont, System.Drawing.Color objColor, enmDisplayLocation enmLocation);
		#endregion
	}
}

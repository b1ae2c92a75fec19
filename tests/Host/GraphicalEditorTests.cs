/*
 * Builds a three-block program in memory, connects a GraphicalEditor to it, and exercises zoom and
 * the find/replace panel. OpenDiagram is the shared setup: it adds ports to the Device template,
 * wires A to B to C, and calls Connect, Localize and Initialize in that order. The replace
 * scenarios mark the editor as the activated dock window, then send the Replace menu code through
 * DefaultHandler. They type into controls found by name and press buttons, then read block names
 * back from the canvas. Every scenario disposes the editor before returning.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>The graphical editor's block diagram, zoomed.</summary>
    public class GraphicalEditorTests
    {
        [Fact]
        public void ZoomScalesTheDiagramWithinItsLimits()
        {
            // Block C ends at x 360 (20 + 130·2 + 80), so the 380-pixel bitmap at 100% reaches
            // twenty beyond it.
            string[] arrResult = Host.Run(ZoomDiagram);
            // 100% (diagram 3 blocks wide), 200%, ZoomIn stops at 200%, a factor outside 40-200 is ignored.
            Assert.Equal(new[] { "True", "380", "760", "760", "760" }, arrResult);
        }

        private static string[] ZoomDiagram(HostRunner objHost)
        {
            GraphicalEditor objEditor = OpenDiagram(objHost);
            string strWidth100 = objEditor.GetBitMap().Width.ToString();
            // At 200% the width doubles, from 380 to 760.
            objEditor.Zoom(200);
            string strWidth200 = objEditor.GetBitMap().Width.ToString();
            // ZoomIn at the upper limit leaves the width at 760.
            objEditor.ZoomIn();
            string strWidthIn = objEditor.GetBitMap().Width.ToString();
            // 300 is outside the range, so the bitmap keeps its 200% width.
            objEditor.Zoom(300);
            string strWidthOut = objEditor.GetBitMap().Width.ToString();
            objEditor.Dispose();
            // True only if the canvas holds three shapes and two connections, one for each block
            // and each wire.
            return new[] { (objEditor.GetCanvas().m_objSECollection.Count == 3 && objEditor.GetCanvas().m_objConnectionCollection.Count == 2).ToString(), strWidth100, strWidth200, strWidthIn, strWidthOut };
        }

        [Fact]
        public void EditReplaceOpensTheFindPanelAndRenamesTheFoundBlock()
        {
            // The panel opens (its rule allows search); "b" renames B to X; X to A is refused (A is a block of the same type).
            Assert.Equal(new[] { "True", "A,X,C", "A,X,C" }, Host.Run(FindReplace));
        }

        private static string[] FindReplace(HostRunner objHost)
        {
            GraphicalEditor objEditor = OpenDiagram(objHost);
            // The editor is reported as the activated dock window before the Replace code reaches
            // the main frame.
            objHost.MainFrame.GetIDocumentMgr().CustomDockWindow_Activated(objEditor, EventArgs.Empty);
            MenuDetails objMenu = new MenuDetails();
            objMenu.MenuCode = Constants.MENU_CODE_REPLACE;
            // The handler is called directly with a null sender and a MenuDetails that carries
            // only the code.
            objHost.MainFrame.DefaultHandler(null, objMenu);
            Control objPanel = objEditor.Controls.Find("m_objFindReplacePanel", true)[0];
            // With the panel open, the canvas starts at the panel's right edge, so equal positions
            // show the panel was laid out.
            string strOpened = (objEditor.GetCanvas().Left == objPanel.Right).ToString();
            // Lower-case "b" still finds block B, so the search ignores case.
            string strRenamed = Replace(objEditor, "b", "X");
            // X to A would give two blocks of the same type the name A, so the names stay A,X,C.
            string strRefused = Replace(objEditor, "X", "A");
            objEditor.Dispose();
            return new[] { strOpened, strRenamed, strRefused };
        }

        /// <summary>Find and replace texts typed, Replace pressed twice (search, then rename); the block names.</summary>
        private static string Replace(GraphicalEditor objEditor, string strFind, string strReplace)
        {
            objEditor.Controls.Find("m_objFindCombo", true)[0].Text = strFind;
            objEditor.Controls.Find("m_objReplaceCombo", true)[0].Text = strReplace;
            Button objReplace = (Button)objEditor.Controls.Find("m_objReplaceButton", true)[0];
            objReplace.PerformClick();
            objReplace.PerformClick();
            // Names are read in the order of the canvas's shape collection.
            return string.Join(",", objEditor.GetCanvas().m_objSECollection.Cast<ShapeEntity>().Select(s => s.Entity.Name).ToArray());
        }

        [Fact]
        public void ReplaceAllRenamesTheOnlyFoundBlock()
        {
            // "b" finds B alone; Replace All pressed twice (search, then rename).
            Assert.Equal("A,X,C", Host.Run(ReplaceAllOneHit)[0]);
        }

        private static string[] ReplaceAllOneHit(HostRunner objHost)
        {
            return PressReplace(objHost, "m_objReplaceallButton", 2, "b", "X");
        }

        [Fact]
        public void ReplaceMovesOnToTheNextFoundBlock()
        {
            // "[ab]" finds A and B; Replace pressed twice (search, then rename A): B is selected next.
            Assert.Equal(new[] { "X,B,C", "B" }, Host.Run(ReplaceTwoHits));
        }

        private static string[] ReplaceTwoHits(HostRunner objHost)
        {
            // Here a bracket class acts as a pattern and matches both A and B. After A is renamed,
            // the selection moves on to B.
            return PressReplace(objHost, "m_objReplaceButton", 2, "[ab]", "X");
        }

        [Fact]
        public void FindTextWithAnUnbalancedBracketRenamesNothing()
        {
            Assert.Equal("A,B,C", Host.Run(ReplaceUnbalanced)[0]);
        }

        private static string[] ReplaceUnbalanced(HostRunner objHost)
        {
            // "b(" has an unclosed group; the expected names show that nothing is renamed.
            return PressReplace(objHost, "m_objReplaceButton", 2, "b(", "X");
        }

        /// <summary>The replace panel opened, find and replace texts typed, a button pressed; the block names and the selected block.</summary>
        private static string[] PressReplace(HostRunner objHost, string strButton, int intPresses, string strFind, string strReplace)
        {
            GraphicalEditor objEditor = OpenDiagram(objHost);
            objHost.MainFrame.GetIDocumentMgr().CustomDockWindow_Activated(objEditor, EventArgs.Empty);
            MenuDetails objMenu = new MenuDetails();
            objMenu.MenuCode = Constants.MENU_CODE_REPLACE;
            objHost.MainFrame.DefaultHandler(null, objMenu);
            objEditor.Controls.Find("m_objFindCombo", true)[0].Text = strFind;
            objEditor.Controls.Find("m_objReplaceCombo", true)[0].Text = strReplace;
            Button objButton = (Button)objEditor.Controls.Find(strButton, true)[0];
            // Every caller passes 2: the first press searches and the second acts on the hit.
            for (int i = 0; i < intPresses; i++)
            {
                objButton.PerformClick();
            }
            Canvas objCanvas = objEditor.GetCanvas();
            // The second entry is the first click-selected shape's name, or empty when nothing is
            // selected.
            string[] arrResult = { string.Join(",", objCanvas.m_objSECollection.Cast<ShapeEntity>().Select(s => s.Entity.Name).ToArray()),
                objCanvas.m_objSelectedShapeswithclick.Count > 0 ? objCanvas.m_objSelectedShapeswithclick[0].Entity.Name : "" };
            objEditor.Dispose();
            return arrResult;
        }

        /// <summary>
        /// A program of three blocks (the plug-in's Device type, given an input and an output
        /// port), wired A -> B -> C, in a graphical editor.
        /// </summary>
        public static GraphicalEditor OpenDiagram(HostRunner objHost)
        {
            // The In and Out properties and their IOType, Visible and DisplayOrder attributes go
            // on the type template fetched by code 3. Each block then carries only empty In and
            // Out values of its own.
            Entity objTemplate = objHost.Infrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr().GetEntityFromTypeCode(3);
            objTemplate.AddProperty(NewProperty("In", "", "IOType", "1", "Visible", "True", "DisplayOrder", "1"), enmType.Custom);
            objTemplate.AddProperty(NewProperty("Out", "", "IOType", "2", "Visible", "True", "DisplayOrder", "2"), enmType.Custom);
            // The program is not a Device, so NewEntity gives it type code 0 and no ports.
            Entity objProgram = NewEntity("P", "Program", "0,0");
            string[] arrNames = { "A", "B", "C" };
            for (int i = 0; i < 3; i++)
            {
                // Blocks step 130 right and 40 down: A at 20,20, B at 150,60, C at 280,100, each
                // 80 by 60.
                objProgram.EntityCollection.Add(NewEntity(arrNames[i], "Device", (20 + 130 * i) + "," + (20 + 40 * i)));
            }
            // Ports are written Block.Port. As given, Source names the receiving block's In and
            // Destination the sending block's Out, so W1 links A.Out to B.In.
            objProgram.EntityCollection.Add(NewConnection("W1", "B.In", "A.Out"));
            objProgram.EntityCollection.Add(NewConnection("W2", "C.In", "B.Out"));
            GraphicalEditor objEditor = new GraphicalEditor();
            EditorRules objRule = new EditorRules();
            // Only the source view is set; the rule's other fields keep their defaults.
            objRule.m_strSourceView = "Diagram";
            // Same sequence as SearchFilter in SearchTests: Connect first, then Localize, then
            // Initialize.
            objEditor.Connect(objProgram, objHost.Infrastructure, objRule);
            objEditor.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            objEditor.Initialize();
            return objEditor;
        }

        private static Entity NewEntity(string strName, string strType, string strCoordinates)
        {
            Entity objEntity = new Entity();
            objEntity.AddProperty(NewProperty("Id", strName), enmType.Framework);
            objEntity.AddProperty(NewProperty("Name", strName), enmType.Framework);
            // Only the literal "Device" maps to type code 3; every other type string gets 0.
            objEntity.AddProperty(NewProperty("EntityTypeCode", strType == "Device" ? "3" : "0"), enmType.Framework);
            objEntity.AddProperty(NewProperty("Coordinates", strCoordinates), enmType.Framework);
            // Every entity gets Size 80,60, the program included.
            objEntity.AddProperty(NewProperty("Size", "80,60"), enmType.Framework);
            if (strType == "Device")
            {
                objEntity.AddProperty(NewProperty("In", ""), enmType.Custom);
                objEntity.AddProperty(NewProperty("Out", ""), enmType.Custom);
            }
            return objEntity;
        }

        private static Entity NewConnection(string strName, string strSource, string strDestination)
        {
            Entity objEntity = new Entity();
            objEntity.AddProperty(NewProperty("Id", strName), enmType.Framework);
            objEntity.AddProperty(NewProperty("Name", strName), enmType.Framework);
            objEntity.AddProperty(NewProperty("Source", strSource), enmType.Framework);
            objEntity.AddProperty(NewProperty("Destination", strDestination), enmType.Framework);
            return objEntity;
        }

        private static Property NewProperty(string strName, string strValue, params string[] arrAttributes)
        {
            Property objProperty = new Property();
            objProperty.Name = strName;
            objProperty.Value = strValue;
            // Attributes come as name/value pairs, and a trailing name with no value is dropped.
            // Four strings give two TFAttributes; three strings give one.
            for (int i = 0; i + 1 < arrAttributes.Length; i += 2)
            {
                objProperty.TFAttrCollection.Add(new TFAttribute(arrAttributes[i], arrAttributes[i + 1]));
            }
            return objProperty;
        }
    }
}

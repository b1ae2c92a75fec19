/*
 * Parses DXF files with DXFParser and renders them through DrawingGenerator, the ICADReader used
 * by the CAD adapter. The checks cover entity geometry, layer colours, blocks relative to their
 * base point, lightweight-polyline bulges, text styles, the header collection and the rejection of
 * bad input. Fixture files come from DXF/data beside the test assembly, and small DXF texts are
 * written into fresh temp folders as group-code and value line pairs. Parse returns the parser
 * together with its integer result, where 1 means success and -1 means the file was rejected.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using DXFImport;
using Xunit;

namespace Tests.DXF
{
    /// <summary>
    /// DXF parse and render: DrawingGenerator through ICADReader, as the CAD adapter calls it,
    /// and the parser branches that job rests on.
    /// </summary>
    public class DXFImportTests
    {
        internal static string DataFile(string name)
        {
            // The path is resolved against the test assembly's location, so the data files must be
            // copied next to the built tests.
            return Path.Combine(Path.GetDirectoryName(typeof(DXFImportTests).Assembly.Location), "DXF", "data", name);
        }

        internal static string TempDir()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call gets a new folder
            // and tests never share output; the folders are not deleted.
            string dir = Path.Combine(Path.GetTempPath(), "dxftest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static DXFParser Parse(string path, out int rc)
        {
            DXFParser parser = new DXFParser();
            // The parser reads from the open stream, and the stream is disposed as soon as Parser
            // returns.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                rc = parser.Parser(fs);
            return parser;
        }

        [Fact]
        public void RenderWritesImageThumbnailAndLayerList()
        {
            string dir = TempDir();
            // This constructor parses the file and also writes plan.jpg and the plan_BV.jpg
            // thumbnail into dir.
            ICADReader reader = new DrawingGenerator(DataFile("plan.dxf"), dir, "plan");

            Assert.True(reader.IsParseSuccess);
            string[] layers = reader.GetLayersInfo().Cast<DrawingGenerator.LayerListInfo>().Select(l => l.Layername).ToArray();
            Assert.Equal(new[] { "WALLS", "DEVICES" }, layers);
            Assert.True(File.Exists(Path.Combine(dir, "plan_BV.jpg")));
            using (Bitmap image = new Bitmap(Path.Combine(dir, "plan.jpg")))
            {
                // Both layers are drawn in their own colours: WALLS red (1), DEVICES blue (5).
                bool red = false, blue = false;
                // Every second pixel on both axes is sampled; a pixel counts as red when R is
                // above 200 and G and B are below 60, and blue follows the same rule with the
                // channels swapped.
                for (int x = 0; x < image.Width; x += 2)
                    for (int y = 0; y < image.Height; y += 2)
                    {
                        Color c = image.GetPixel(x, y);
                        if (c.A > 0 && c.R > 200 && c.G < 60 && c.B < 60) red = true;
                        if (c.A > 0 && c.B > 200 && c.R < 60 && c.G < 60) blue = true;
                    }
                Assert.True(red && blue);
            }
        }

        [Fact]
        public void EachEntityKindIsReadWithItsGeometry()
        {
            int rc;
            DXFParser p = Parse(DataFile("plan.dxf"), out rc);

            Assert.Equal(1, rc);
            // Elements are listed in file order, one per entity kind in plan.dxf, with INSERT last
            // at index 6.
            Assert.Equal(new[] { "LINE", "LWPOLYLINE", "POLYLINE", "CIRCLE", "ARC", "TEXT", "INSERT" },
                p.listElementNodes.Select(e => e.strElemName).ToArray());
            Utilities.DXFElement line = p.listElementNodes[0];
            Assert.Equal(200, line.Data.Line.EndPoint.dxValue);
            Assert.Equal(100, line.Data.Line.EndPoint.dyValue);
            Assert.Equal(4, p.listElementNodes[1].Data.Polyline.VertexList.Count);
            // A flag of 1 is the closed bit of DXF group 70, so the four-vertex lightweight
            // polyline is closed.
            Assert.Equal(1, p.listElementNodes[1].Data.Polyline.iPolylineflg);
            ArrayList vertices = p.listElementNodes[2].Data.Polyline.VertexList;
            Assert.Equal(3, vertices.Count);
            // The old-style POLYLINE collects its VERTEX entities into the same VertexList, and
            // its third vertex lies at (60,60).
            Assert.Equal(60, ((Utilities.Vertex)vertices[2]).Location.dxValue);
            Assert.Equal(60, ((Utilities.Vertex)vertices[2]).Location.dyValue);
            Assert.Equal(20, p.listElementNodes[3].Data.Circle.dRadius);
            Assert.Equal(180, p.listElementNodes[4].Data.Arc.dEndAngle);
            Assert.Equal("ROOM 1", p.listElementNodes[5].Data.Text.strText);
            // The drawing extent's maximum x equals the line's end x of 200.
            Assert.Equal(200, p.m_drawingDimension.dxMax);
        }

        [Fact]
        public void LayersGiveTheirColourToElements()
        {
            int rc;
            DXFParser p = Parse(DataFile("plan.dxf"), out rc);

            // Single throws if the tables hold no LAYER table or more than one.
            Utilities.TableNode layerTable = p.listTableNodes.Single(t => t.strTablename == "LAYER");
            Assert.Equal(new[] { "WALLS", "DEVICES" },
                layerTable.TableEntrySetList.Cast<Utilities.TableEntrySet>().Select(t => t.Entry.Layer.strTablename).ToArray());
            // Each element takes its colour from its layer: WALLS uses colour index 1, which
            // becomes Color.Red as ARGB.
            Assert.Equal(Color.Red.ToArgb(), p.listElementNodes[0].iRgbColorNumber);
            Assert.Equal(Color.Blue.ToArgb(), p.listElementNodes[2].iRgbColorNumber);
        }

        [Fact]
        public void BlockIsKeptRelativeToItsBaseAndInsertScalesByOne()
        {
            int rc;
            DXFParser p = Parse(DataFile("plan.dxf"), out rc);

            Utilities.BlockNode block = p.listBlockNodes.Single();
            Utilities.DXFElement header = (Utilities.DXFElement)block.ElementNodeList[0];
            Assert.Equal("BOX", header.Data.Block.strBlockName);
            // The list starts with the BLOCK header element itself, so the block's geometry begins
            // at index 1.
            Assert.Equal(6, block.ElementNodeList.Count);
            // base point (5,5): the line from (15,5) is stored from (10,0)
            Utilities.DXFElement second = (Utilities.DXFElement)block.ElementNodeList[2];
            Assert.Equal(10, second.Data.Line.StartPoint.dxValue);
            Assert.Equal(0, second.Data.Line.StartPoint.dyValue);
            Utilities.DXFElement insert = p.listElementNodes[6];
            Assert.Equal("BOX", insert.Data.Insert.strBlockName);
            // The INSERT in plan.dxf carries scale factors of 1 on both axes.
            Assert.Equal(1, insert.Data.Insert.dXSizeFactor);
            Assert.Equal(1, insert.Data.Insert.dYSizeFactor);
        }

        [Fact]
        public void BulgeAfterALightweightVertexStaysOnThatVertex()
        {
            string path = Path.Combine(TempDir(), "bulge.dxf");
            // Group 90 gives three vertices and group 42 follows the second vertex, so the bulges
            // read back as 0 for (0,0), 0.5 for (10,0) and 0 for (10,10).
            File.WriteAllText(path, "0\nSECTION\n2\nENTITIES\n0\nLWPOLYLINE\n8\nA\n90\n3\n10\n0\n20\n0\n10\n10\n20\n0\n42\n0.5\n10\n10\n20\n10\n0\nENDSEC\n0\nEOF\n");
            int rc;
            DXFParser p = Parse(path, out rc);

            ArrayList vertices = p.listElementNodes[0].Data.Polyline.VertexList;
            Assert.Equal(new[] { 0.0, 0.5, 0.0 }, vertices.Cast<Utilities.Vertex>().Select(v => v.dAusbuchtung).ToArray());
        }

        [Fact]
        public void EllipseInABlockKeepsItsAxisRelativeToTheCentre()
        {
            string path = Path.Combine(TempDir(), "ellipse.dxf");
            // The block's base point is (5,5) via 10/20, the ellipse centre is (15,5), the
            // major-axis end 11/21 is (3,4), and 40 sets the axis ratio to 0.5.
            File.WriteAllText(path, "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n8\nA\n2\nOVAL\n70\n0\n10\n5\n20\n5\n30\n0\n0\nELLIPSE\n8\nA\n10\n15\n20\n5\n30\n0\n11\n3\n21\n4\n31\n0\n40\n0.5\n0\nENDBLK\n0\nENDSEC\n0\nEOF\n");
            int rc;
            DXFParser p = Parse(path, out rc);

            // base point (5,5): the centre (15,5) is stored as (10,0), the axis (3,4) stays as it is
            Utilities.DXFElement ellipse = (Utilities.DXFElement)p.listBlockNodes.Single().ElementNodeList[1];
            // Index 1 because index 0 holds the block header.
            Assert.Equal(10, ellipse.Data.Ellipse.Center.dxValue);
            Assert.Equal(3, ellipse.Data.Ellipse.MajorAxisEndPoint.dxValue);
            Assert.Equal(4, ellipse.Data.Ellipse.MajorAxisEndPoint.dyValue);
        }

        [Fact]
        public void BlockTextStyleGivesWidthFactorFirstThenSlant()
        {
            string path = Path.Combine(TempDir(), "style.dxf");
            // One STYLE entry named NARROW with height 0 (40), width factor 0.8 (41) and oblique
            // angle 15 (50).
            File.WriteAllText(path, "0\nSECTION\n2\nTABLES\n0\nTABLE\n2\nSTYLE\n70\n1\n0\nSTYLE\n2\nNARROW\n70\n0\n40\n0\n41\n0.8\n50\n15\n0\nENDTAB\n0\nENDSEC\n0\nEOF\n");
            int rc;
            DXFParser p = Parse(path, out rc);
            // BlockDrawing only needs the parsed tables to resolve a style, so no drawing is
            // rendered.
            BlockDrawing drawing = new BlockDrawing();
            drawing.listTableNodes = p.listTableNodes;

            double width = 0, slant = 0;
            int direction = 0;
            string fontset = "";
            // The style is looked up as "narrow" while the table holds "NARROW", so this call
            // finds the entry despite the case difference; width comes back through the first ref
            // and slant through the second.
            drawing.GetStyleAttribute(ref width, ref slant, ref direction, ref fontset, "narrow");
            Assert.Equal(0.8, width);
            Assert.Equal(15, slant);
        }

        [Fact]
        public void LayerDrawingWorksFirstAfterAParseOnlyImport()
        {
            // The width-and-height constructor parses the file without writing any image files.
            ICADReader reader = new DrawingGenerator(DataFile("plan.dxf"), 800, 600);
            Assert.True(reader.IsParseSuccess);

            // Selecting layers by name must return drawing objects even though no image was
            // rendered first.
            Assert.NotEmpty(reader.GetDrawingObject(1, new[] { "WALLS", "DEVICES" }));
        }

        [Fact]
        public void HeaderCollectionStaysAfterADrawing()
        {
            ICADReader reader = new DrawingGenerator(DataFile("plan.dxf"), 800, 600);
            reader.GetDrawingObject(1);

            // The header variables read at parse time must still be listed after GetDrawingObject.
            Assert.Contains(reader.ListHeaderNodesCollection, h => h.strVarName == "$INSUNITS");
        }

        [Fact]
        public void BadFileIsRejected()
        {
            int rc;
            Parse(DataFile("broken.dxf"), out rc);
            // A damaged DXF makes Parser return -1 instead of throwing.
            Assert.Equal(-1, rc);

            string notDxf = Path.Combine(TempDir(), "notes.dxf");
            File.WriteAllText(notDxf, "this is not a drawing\n");
            Parse(notDxf, out rc);
            // Plain text with no group codes is rejected the same way.
            Assert.Equal(-1, rc);

            ICADReader reader = new DrawingGenerator(DataFile("broken.dxf"), TempDir(), "broken");
            // The generator reports the failed parse through IsParseSuccess rather than throwing
            // from its constructor.
            Assert.False(reader.IsParseSuccess);
        }
    }
}

/*
 * Reads a DXF drawing through the inherited parser and turns its entities into layer-by-layer
 * preview drawings. A constructor opens the file, runs Generator or GeneratorForImage to read
 * header extents, layers, units and sizes, then closes the stream; GeneratorForImage also draws at
 * once and saves an image. Later, GetDrawingObject calls MakeDrawing, which passes every parsed
 * element through DrawObject to one Make method per entity type, each painting into a fresh
 * DrawingPreview. The Make methods and lookup helpers share the current-element, block and table
 * fields with the parser, so they run one after another on a single element at a time. htLayer and
 * Utilities.oDXFSize are static and shared by all instances.
 */
namespace DXFImport
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Threading;

    public class DrawingGenerator : DXFParser, ICADReader
    {
        #region Declarations

        /// <summary>
        /// One Layers entry per distinct layer name, in LAYER-table order; its Count also supplies
        /// the next 1-based layer ID in AddLayerHashTable.
        /// </summary>
        ArrayList alLayers = new ArrayList();
        /// <summary>
        /// Receives the same entries as alLayers; AddLayerInfo hands this very list out as the
        /// ICADReader LayerStructure, and GetLayerStatus reads the on/off flags from it.
        /// </summary>
        IList<Utilities.Layers> listLayers = new List<Utilities.Layers>();
        /// <summary>
        /// Layer names only, kept in the same order as alLayers.
        /// </summary>
        ArrayList alListOfLayers = new ArrayList();

        private string m_strDrawingGeneratorFileName = string.Empty;

        /// <summary>
        /// Scratch value filled field by field in AddLayerHashTable just before it is added to the
        /// three lists.
        /// </summary>
        Utilities.Layers oLayers;

        /// <summary>
        /// Layer-name filter read by DrawObject: null draws every layer, otherwise only elements
        /// whose layer name equals one of these strings.
        /// </summary>
        private string[] sLayers;
        /// <summary>
        /// Static, so one table serves every instance; constructors and StartImport replace it, and
        /// GeneratorForImage clears it after saving. It maps layer name to colour number and keeps
        /// AddLayerHashTable from adding a name twice.
        /// </summary>
        public static Hashtable htLayer = new Hashtable();
        public static PointF m_objExtMinPointF;
        public static PointF m_objExtMaxPointF;
        /// <summary>
        /// Drawing limits taken from the $LIMMIN and $LIMMAX header variables.
        /// </summary>
        private double limxmin;
        private double limymin;
        private double limxmax;
        private double limymax;
        /// <summary>
        /// Drawing extents taken from $EXTMIN and $EXTMAX, falling back to the limits when those
        /// variables are absent; MakeDrawing sizes the preview from them.
        /// </summary>
        private double extxmin;
        private double extymin;
        private double extxmax;
        private double extymax;
        private double factor;
        /// <summary>
        /// Raw $FILLMODE header value as the parser stored it.
        /// </summary>
        private int fillmode;

        private int xoffset;

        private int yoffset;

        private string sLocation;
        private string m_strOutPutImageName;

        private Utilities.DXFElement tmpelement = new Utilities.DXFElement();

        /// <summary>
        /// Preview canvas that the Make methods draw into; MakeDrawing replaces it with a new
        /// DrawingPreview on every run, so it is null until the first drawing.
        /// </summary>
        public DrawingPreview imgPrvw;
        private int iCustomWidth;
        private int iCustomHeight;

        /// <summary>
        /// Reused struct value; CreateLayerList fills it once per layer before adding it to
        /// LayerList.
        /// </summary>
        public LayerListInfo layerinfo;
        /// <summary>
        /// Per-layer preview objects rebuilt by CreateLayerList and returned by GetLayersInfo.
        /// </summary>
        private ArrayList LayerList;

        private double dMAXCOORD = 1000;
        /// <summary>
        /// Width and height of the extents in drawing units, set by MakeDrawing to derive the
        /// preview factors.
        /// </summary>
        private double jpgxmax;

        private double jpgymax;
        /// <summary>
        /// Every Make method draws into imgPrvw only while this is true; it starts true.
        /// </summary>
        private bool bPreview = true;

        /// <summary>
        /// Target area in pixels for GetScaleFactor; a value of 0 leaves that axis at factor 1.
        /// </summary>
        private int drawAreaWidth = 0;
        private int drawAreaHeight = 0;

        /// <summary>
        /// Result code from the last generator run: OK, NO_ELEMENTS or INVALID_FILE.
        /// </summary>
        private int ImportStatus;

        private double dAutoSizeFactor;
        /// <summary>
        /// Drawing height and width rounded to whole drawing units by SetDrawingDimensions, before
        /// the auto scale factor is applied.
        /// </summary>
        private int iDrawingHeight;
        private int iDrawingWidth;
        #endregion

        /// <summary>
        /// Creates an instance without reading any file; IsParseSuccess stays false, so
        /// GetDrawingObject returns empty lists.
        /// </summary>
        public DrawingGenerator()
        {
            LayerList = new ArrayList();
            return;
        }

        /// <summary>
        /// Parses an already opened stream with Generator and closes it afterwards, so the caller's
        /// FileStream is closed once construction ends. drawAreaWidth and drawAreaHeight stay 0
        /// here, so GetScaleFactor returns 1 and Width and Height equal the rounded drawing size.
        /// </summary>
        public DrawingGenerator(FileStream fs)
        {
            LayerList = new ArrayList();
            // The static size record is reset before parsing, so a parse that fails leaves zeros
            // rather than the previous file's size.
            Utilities.oDXFSize.iDXFHeight = 0;
            Utilities.oDXFSize.iDXFWidth = 0;
            this.iCustomHeight = 0;
            this.iCustomWidth = 0;
            // A fresh static table, so layer names from a previous file do not stop this file's
            // layers from being added in AddLayerHashTable.
            htLayer = new Hashtable();
            this.dxf_fp = fs;
            // IsParseSuccess, which Generator sets true only after a parse that found elements,
            // tells the caller whether this parse worked.
            this.Generator();
            dxf_fp.Close();
        }//end of DrawingGeneratorFunction

        /// <summary>
        /// Parses the file and immediately draws and saves an image through GeneratorForImage; the
        /// reported Width and Height are fitted into 1500 by 1500, and sLocation and
        /// strOutPutImageName go to SaveOrignalImage.
        /// </summary>
        public DrawingGenerator(string strFileName, string sLocation, string strOutPutImageName)
        {
            this.sLocation = sLocation;
            this.m_strOutPutImageName = strOutPutImageName;
            this.drawAreaWidth = 1500;
            this.drawAreaHeight = 1500;

            LayerList = new ArrayList();
            Utilities.oDXFSize.iDXFHeight = 0;
            Utilities.oDXFSize.iDXFWidth = 0;
            this.iCustomHeight = 0;
            this.iCustomWidth = 0;
            htLayer = new Hashtable();
            // FileShare.Read lets other readers open the file while it is parsed; the stream is
            // closed as soon as GeneratorForImage returns.
            this.dxf_fp = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            this.GeneratorForImage();
            dxf_fp.Close();
        }//end of DrawingGeneratorFunction

        /// <summary>
        /// Same as the previous constructor, but sLayers is stored first so DrawObject puts only
        /// those layers into the saved image, and IsParseSuccess ends false when GeneratorForImage
        /// returns -1.
        /// </summary>
        public DrawingGenerator(string strFileName, string sLocation, string strOutPutImageName, string[] sLayers)
        {
            this.sLocation = sLocation;
            this.m_strOutPutImageName = strOutPutImageName;
            this.drawAreaWidth = 1500;
            this.drawAreaHeight = 1500;

            LayerList = new ArrayList();
            bool bIsParsedSuccess = true;
            this.sLayers = sLayers;
            Utilities.oDXFSize.iDXFHeight = 0;
            Utilities.oDXFSize.iDXFWidth = 0;
            this.iCustomHeight = 0;
            this.iCustomWidth = 0;
            htLayer = new Hashtable();
            this.dxf_fp = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (this.GeneratorForImage() == -1)
                bIsParsedSuccess = false;
            dxf_fp.Close();
            this.bIsParseSuccess = bIsParsedSuccess;
        }

        /// <summary>
        /// Parses the stream, reads header extents, collects blocks and layers, draws every element
        /// at zoom 1 and saves the image. Returns the parser's result of 1 on success and -1 when
        /// no elements were found or the parse failed, with ImportStatus telling which.
        /// </summary>
        private int GeneratorForImage()
        {
            int ret = 0;
            bool extmaxstatus = false;
            bool extminstatus = false;

            // Both a parser result of 1 and at least one element are required; an empty element
            // list always takes the else branch, even after a good parse.
            if ((ret = Parser(dxf_fp)) == 1 && listElementNodes.Count != 0)
            {
                if (ret == -1)
                    return ret;

                try
                {
                    // The header scan picks five variables by exact, case-sensitive name and
                    // ignores all others.
                    int i = 0;
                    curHeaderNode = listHeaderNodes[i];
                    // The index advances and is checked at the bottom, so the loop ends right
                    // after the last node. An empty header list throws on the first read above,
                    // and the empty catch then skips the whole scan, leaving limits and extents at
                    // 0.
                    for (; i != listHeaderNodes.Count; )
                    {
                        // $LIMMIN and $LIMMAX also seed the extents, but only while the matching
                        // $EXT variable has not been seen. Example: $LIMMIN (0,0) then $EXTMIN
                        // (5,5) gives extxmin 5, and $EXTMIN (5,5) then $LIMMIN (0,0) also keeps 5
                        // because extminstatus is already set.
                        if (string.Compare(curHeaderNode.strVarName, "$LIMMIN") == 0)
                        {
                            limxmin = curHeaderNode.Data.Coordinates.dxValue + 0;
                            limymin = curHeaderNode.Data.Coordinates.dyValue + 0;
                            if (!extminstatus)
                            {
                                extxmin = curHeaderNode.Data.Coordinates.dxValue + 0;
                                extymin = curHeaderNode.Data.Coordinates.dyValue + 0;
                            }
                        }

                        else if (string.Compare(curHeaderNode.strVarName, "$LIMMAX") == 0)
                        {
                            limxmax = curHeaderNode.Data.Coordinates.dxValue + 0;
                            limymax = curHeaderNode.Data.Coordinates.dyValue + 0;
                            if (!extmaxstatus)
                            {
                                extxmax = curHeaderNode.Data.Coordinates.dxValue + 0;
                                extymax = curHeaderNode.Data.Coordinates.dyValue + 0;
                            }
                        }
                        else if (string.Compare(curHeaderNode.strVarName, "$EXTMIN") == 0)
                        {
                            extminstatus = true;
                            extxmin = curHeaderNode.Data.Coordinates.dxValue + 0;
                            extymin = curHeaderNode.Data.Coordinates.dyValue + 0;
                        }

                        else if (string.Compare(curHeaderNode.strVarName, "$EXTMAX") == 0)
                        {
                            extmaxstatus = true;
                            extxmax = curHeaderNode.Data.Coordinates.dxValue + 0;
                            extymax = curHeaderNode.Data.Coordinates.dyValue + 0;
                        }

                        else if (string.Compare(curHeaderNode.strVarName, "$FILLMODE") == 0)
                        {
                            fillmode = curHeaderNode.Data.iIntValue;
                        }

                        i++;
                        if (i == listHeaderNodes.Count)
                            break;

                        curHeaderNode = listHeaderNodes[i];

                    }//end of while
                }
                catch (Exception)
                {
                }

                // Set before SetDrawingDimensions, which copies the parser's dimensions only while
                // IsParseSuccess is true.
                this.bIsParseSuccess = true;

                this.SetDrawingDimensions();
                // Blocks and layers are collected before any drawing, so the layer table and
                // hashtable are filled when the Make methods look up layer colours and line types.
                this.AddBlockInfo();
                this.AddLayerInfo();

                // MakeDrawing clears listHeaderNodes, so the header data is gone once the image
                // has been drawn.
                MakeDrawing(1);
                this.UpdateElementCount();
                // dxf_fp is still open here and supplies the source file name; the constructor
                // closes it after this method returns.
                this.imgPrvw.SaveOrignalImage(dxf_fp.Name, this.sLocation, this.m_strOutPutImageName);
                // The static layer table is emptied once the image has been saved.
                htLayer.Clear();

                this.ImportStatus = (int)ImportStateCode.OK;
            }
            else
            {
                // The empty-list test comes first, so a failed parse that produced no elements
                // reports NO_ELEMENTS rather than INVALID_FILE.
                if (this.listElementNodes.Count == 0)
                {
                    this.ImportStatus = (int)ImportStateCode.NO_ELEMENTS;
                    return -1;

                }
                else
                {
                    this.ImportStatus = (int)ImportStateCode.INVALID_FILE;
                    return -1;
                }
            }//end of else

            return ret;
        }//end of GeneratorForImage

        /// <summary>
        /// Parses a file for later on-screen drawing, fitting the reported Width and Height into
        /// iWidth by iHeight; nothing is drawn until GetDrawingObject. IsParseSuccess is false when
        /// the path is empty, missing, not a .dxf name, or Generator returns -1.
        /// </summary>
        public DrawingGenerator(string strFileName, int iWidth, int iHeight)
        {
            this.m_strDrawingGeneratorFileName = "DrawingGenerator.cs";
            this.drawAreaWidth = iWidth;
            this.drawAreaHeight = iHeight;

            LayerList = new ArrayList();

            this.bIsParseSuccess = this.StartImport(strFileName);
        }

        /// <summary>
        /// Same as the previous constructor, plus a layer filter that GetDrawingObject(float)
        /// applies later when it draws.
        /// </summary>
        public DrawingGenerator(string strFileName, string[] sLayers, int iWidth, int iHeight)
        {
            this.m_strDrawingGeneratorFileName = "DrawingGenerator.cs";
            this.drawAreaWidth = iWidth;
            this.drawAreaHeight = iHeight;

            LayerList = new ArrayList();

            this.bIsParseSuccess = this.StartImport(strFileName, sLayers);
        }

        /// <summary>
        /// Rebuilds LayerList with one entry per layer canvas in imgPrvw.GraphicsObjectList, each
        /// marked with status true; imgPrvw must already exist, so a drawing has to have been made
        /// first.
        /// </summary>
        private void CreateLayerList()
        {
            LayerList = new ArrayList();

            int icount = imgPrvw.GraphicsObjectList.Count;
            for (int i = 0; i < icount; i++)
            {
                // layerinfo is a struct field reused for every layer; ArrayList.Add boxes a copy,
                // so later writes do not change entries already added, while the Graphics, Bitmap
                // and GraphicsPath fields still refer to the preview's own objects.
                layerinfo.Layername = ((ImageDrawing.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).strLayername;
                layerinfo.Graphicsobject = ((ImageDrawing.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).graphicsObject;
                layerinfo.BitmapObject = ((ImageDrawing.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).bmpImgObject;
                layerinfo.GraphicsPathobject = ((ImageDrawing.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).graphicsPathObject;
                layerinfo.LayerColor = ((ImageDrawing.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).colLayerColor;
                layerinfo.status = true;

                LayerList.Add(layerinfo);
            }
        }

        /// <summary>
        /// To get the details about the layers
        /// </summary>
        private void AddLayerInfo()
        {
            // Only the first table named LAYER is read; the break stops the search once that table
            // has been processed.
            int k = 0;
            for (; k != listTableNodes.Count;k++ )
            {
                tablescur = listTableNodes[k];
                if (tablescur.strTablename == "LAYER")//LAYER Table
                {
                    for (int i = 0; i != tablescur.TableEntrySetList.Count; i++)
                    {
                        curtable = (Utilities.TableEntrySet)(tablescur.TableEntrySetList[i]);

                        // Each entry's name, RGB colour and on/off flag are recorded; a repeated
                        // name is dropped by AddLayerHashTable.
                        this.AddLayerHashTable
                        (
                            curtable.Entry.Layer.strTablename,
                            curtable.Entry.Layer.iRgbColorNumber,
                            curtable.Entry.Layer.bLayerONOFFStatus
                        );
                    }
                    break;
                }

            }//while loops breaks here

            // The published LayerStructure is the same list object as listLayers, not a copy, so
            // entries added later are visible to callers.
            this.listLayerStructure = this.listLayers;

            
        }

        /// <summary>
        /// Adds the given layer name to hash table
        /// </summary>
        /// <param name="sLayerName">String related to Layer Name</param>
        /// <param name="iRGBColorNo">RGB value for the forground color</param>
        private void AddLayerHashTable(string sLayerName, int iRGBColorNo, bool bLayerONOFFStatus)
        {
            // The name test keeps each layer once. IDs are 1-based and follow insertion order:
            // layers A, B, A get IDs 1 and 2, and the second A is skipped without using up an ID.
            if (!htLayer.ContainsKey(sLayerName))
            {
                // The hashtable stores the colour per name; the three lists then receive the same
                // entry in the same order.
                htLayer.Add(sLayerName, iRGBColorNo);
                oLayers.iLayerID = alLayers.Count + 1;
                oLayers.sLayerName = sLayerName;
                oLayers.iRGBColorNo = iRGBColorNo;
                oLayers.bStatus = bLayerONOFFStatus;
                alLayers.Add(oLayers);
                this.listLayers.Add(oLayers);
                alListOfLayers.Add(sLayerName);
            }
        }

        /// <summary>
        /// Walks the entries of every LAYER table; the lasting effect is that the shared curtable
        /// field is left on the last entry seen.
        /// </summary>
        private void UpdateElementCount()
        {
            for (int k = 0; k != listTableNodes.Count; k++)
            {
                tablescur = listTableNodes[k];
                if (tablescur.strTablename == "LAYER")//LAYER Table
                {
                    for (int i = 0; i != tablescur.TableEntrySetList.Count; i++)
                    {
                        curtable = (Utilities.TableEntrySet)(tablescur.TableEntrySetList[i]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds the Block Info
        /// </summary>
        private void AddBlockInfo()
        {
            string name = "";
            ArrayList secondarylist = new ArrayList();

            int i;
            int iUnknownBlockCount = 1;
            // Each block node must hold at least one element, because element 0 is read as the
            // block header; an empty ElementNodeList makes that read throw, and neither generator
            // catches it.
            for (i = 0; i != listBlockNodes.Count; i++)
            {
                curBlock = listBlockNodes[i];
                secondarylist = curBlock.ElementNodeList;
                curElement = (Utilities.DXFElement)secondarylist[0];
                name = curElement.Data.Block.strBlockName;

                // IsValidDrawingBlock decides which block names count; afterwards the shared
                // curBlock and curElement fields are left on the last block's header element.
                if (IsValidDrawingBlock(name))
                    iUnknownBlockCount++;
            }
        }

        /// <summary>
        /// Resets the static size and the static layer table, then parses only when the path is
        /// non-empty, exists and passes IsDXFFile; returns false for any failed check or when
        /// Generator returns -1.
        /// </summary>
        private bool StartImport(string strFileName)
        {
            bool bIsParsedSuccess = true;

            Utilities.oDXFSize.iDXFHeight = 0;
            Utilities.oDXFSize.iDXFWidth = 0;
            this.iCustomHeight = 0;
            this.iCustomWidth = 0;

            
            htLayer = new Hashtable();
           
            if (!string.IsNullOrEmpty(strFileName) && File.Exists(strFileName) && IsDXFFile(strFileName))
            {
                // Opened for shared reading and closed right after Generator returns.
                this.dxf_fp = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read);                

                if (this.Generator() == -1)
                    bIsParsedSuccess = false;
                this.dxf_fp.Close();            
            }
            else
            {
                bIsParsedSuccess = false;
            }
            return bIsParsedSuccess;
        }


        /// <summary>
        /// Differs from the one-argument overload only by storing sLayers first; Generator does not
        /// read it, so the filter takes effect when DrawObject runs during a later drawing.
        /// </summary>
        private bool StartImport(string strFileName, string[] sLayers)
        {
            bool bIsParsedSuccess = true;
            this.sLayers = sLayers;

            Utilities.oDXFSize.iDXFHeight = 0;
            Utilities.oDXFSize.iDXFWidth = 0;
            this.iCustomHeight = 0;
            this.iCustomWidth = 0;
                        
            htLayer = new Hashtable();
            if (!string.IsNullOrEmpty(strFileName) && File.Exists(strFileName) && IsDXFFile(strFileName))
            {
                this.dxf_fp = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (this.Generator() == -1)
                    bIsParsedSuccess = false;
                this.dxf_fp.Close();
            }
            else
            {
                bIsParsedSuccess = false;
            }

            return bIsParsedSuccess;
        }


        /// <summary>
        /// Accepts a path whose last backslash-separated part has exactly one dot and the extension
        /// DXF in any letter case. Examples: C:\maps\plan.dxf and plan.DXF pass; plan.v2.dxf splits
        /// into three parts and fails, as does a name without a dot.
        /// </summary>
        private bool IsDXFFile(string strFilePath)
        {
            bool bFlag = false;

            if (string.IsNullOrEmpty(strFilePath))
                return bFlag;

            // LastIndexOf returns -1 when there is no backslash, so the whole path becomes the
            // name; a path with only forward slashes and a dotted folder such as dir.x/plan.dxf
            // then splits into three parts and fails.
            string strFileName = strFilePath.Substring(strFilePath.LastIndexOf('\\') + 1, (strFilePath.Length - (strFilePath.LastIndexOf('\\') + 1)));

            try
            {
                if (strFileName.Split('.').Length == 2)
                {
                    if (strFileName.Split('.')[1].ToUpper() == "DXF")
                        bFlag = true;
                    else
                        bFlag = false;
                }

            }
            catch
            {
                bFlag = false;
            }

            return bFlag;
        }
       
        /// <summary>
        /// Parses the dxf file and collects its header, block and layer information.
        /// </summary>
        private int Generator()
        {
            // Returns 1 from the parser on success and -1 on failure, with ImportStatus set to OK,
            // NO_ELEMENTS or INVALID_FILE. Unlike GeneratorForImage nothing is drawn here; drawing
            // waits for GetDrawingObject.
            int ret = 0;
            bool extmaxstatus = false;
            bool extminstatus = false;

            // Same success test as GeneratorForImage: a parser result of 1 and a non-empty element
            // list are both required.
            if ((ret = Parser(dxf_fp)) == 1 && listElementNodes.Count != 0)
            {
                if (ret == -1)
                    return ret;

                try
                {
                    int i = 0;
                    curHeaderNode = listHeaderNodes[i];
                    for (; i != listHeaderNodes.Count; )
                    {
                        // Same header rules as in GeneratorForImage: limits always come from
                        // $LIMMIN/$LIMMAX, and extents come from $EXTMIN/$EXTMAX when present,
                        // otherwise from the limits.
                        if (string.Compare(curHeaderNode.strVarName, "$LIMMIN") == 0)
                        {
                            limxmin = curHeaderNode.Data.Coordinates.dxValue + 0;
                            limymin = curHeaderNode.Data.Coordinates.dyValue + 0;
                            if (!extminstatus)
                            {
                                extxmin = curHeaderNode.Data.Coordinates.dxValue + 0;
                                extymin = curHeaderNode.Data.Coordinates.dyValue + 0;
                            }
                        }

                        else if (string.Compare(curHeaderNode.strVarName, "$LIMMAX") == 0)
                        {
                            limxmax = curHeaderNode.Data.Coordinates.dxValue + 0;
                            limymax = curHeaderNode.Data.Coordinates.dyValue + 0;
                            if (!extmaxstatus)
                            {
                                extxmax = curHeaderNode.Data.Coordinates.dxValue + 0;
                                extymax = curHeaderNode.Data.Coordinates.dyValue + 0;
                            }
                        }
                        else if (string.Compare(curHeaderNode.strVarName, "$EXTMIN") == 0)
                        {
                            extminstatus = true;
                            extxmin = curHeaderNode.Data.Coordinates.dxValue + 0;
                            extymin = curHeaderNode.Data.Coordinates.dyValue + 0;
                        }

                        else if (string.Compare(curHeaderNode.strVarName, "$EXTMAX") == 0)
                        {
                            extmaxstatus = true;
                            extxmax = curHeaderNode.Data.Coordinates.dxValue + 0;
                            extymax = curHeaderNode.Data.Coordinates.dyValue + 0;
                        }

                        else if (string.Compare(curHeaderNode.strVarName, "$FILLMODE") == 0)
                        {
                            fillmode = curHeaderNode.Data.iIntValue;
                        }

                        i++;
                        if (i == listHeaderNodes.Count)
                            break;

                        curHeaderNode = listHeaderNodes[i];

                    }//end of while
                }
                catch (Exception)
                {
                }

                // Must be set before the two calls below, which only copy parser results while
                // IsParseSuccess is true.
                this.bIsParseSuccess = true;

                this.SetDrawingDimensions();
                // Fills DrawingUnit from the parser's unit code through GetDrawingUnit.
                this.SetDrawingUnit();

                // The element, block and table collections are handed out as the same lists the
                // parser filled. The header collection is a copy.
                this.ListElementCollection = this.listElementNodes;
                // The copy matters because MakeDrawing calls listHeaderNodes.Clear() before
                // drawing, which would otherwise empty the list handed to callers.
                this.ListHeaderNodesCollection = new List<Utilities.HeaderNode>(this.listHeaderNodes);
                this.ListBlockNodesCollection = this.listBlockNodes;
                this.ListTableNodesCollection = this.listTableNodes;

                // Blocks, then layers; AddLayerInfo fills listLayers and publishes it as
                // LayerStructure, and GetLayerStatus reads it when GetDrawingObject builds its
                // paths.
                this.AddBlockInfo();
                this.AddLayerInfo();
                this.UpdateElementCount();

                this.ImportStatus = (int)ImportStateCode.OK;
            }
            else
            {
                // Same status rule as in GeneratorForImage: an empty element list reports
                // NO_ELEMENTS before INVALID_FILE is considered.
                if (this.listElementNodes.Count == 0)
                {
                    this.ImportStatus = (int)ImportStateCode.NO_ELEMENTS;
                    return -1;
                    
                }
                else
                {
                    this.ImportStatus = (int)ImportStateCode.INVALID_FILE;
                    return -1;
                    
                }
            }//end of else

            return ret;
        }


        /// <summary>
        /// Copies the parser's extents into the ICADReader fields, rounds the drawing's size, then
        /// scales it to the draw area. Example: x extents 20 to 120.5 and y 0 to 50 in a 1500 by
        /// 1500 area give width Convert.ToInt32(100.5) = 100 (round half to even) and height 50;
        /// ratios 15 and 30, the smaller 15 is kept, so Width 1500 and Height 750.
        /// </summary>
        private void SetDrawingDimensions() // Set Height and Width.
        {
            if (this.IsParseSuccess)
            {
                this.totalDimension = this.m_totalDimension;
                this.coordinates = this.m_totalDimension;

                this.drawingDimension = this.m_drawingDimension;
                this.viewableRectSize = this.m_drawingDimension;


                // Math.Abs keeps the size positive even if the max and min values arrive swapped.
                this.iDrawingHeight = Convert.ToInt32(Math.Abs(this.drawingDimension.dyMax - this.drawingDimension.dyMin));
                this.iDrawingWidth = Convert.ToInt32(Math.Abs(this.drawingDimension.dxMax - this.drawingDimension.dxMin));
            }//end of if

            this.AutoScaleFactor = this.GetScaleFactor();

            this.iWidth = Convert.ToInt32(this.iDrawingWidth * this.AutoScaleFactor);
            this.iHeight = Convert.ToInt32(this.iDrawingHeight * this.AutoScaleFactor);

            // Also published through the static Utilities.oDXFSize, which every instance shares
            // and the next constructor resets.
            Utilities.oDXFSize.iDXFWidth = this.iWidth;
            Utilities.oDXFSize.iDXFHeight = this.iHeight;
        }

        private void SetDrawingUnit() // Set Drawing Unit.
        {
            if (this.IsParseSuccess)
            {
                // Only set after a good parse, so DrawingUnit stays empty otherwise.
                this.sDrawingUnit = GetDrawingUnit();
            }
        }
        /// <summary>
        /// Returns the smaller of the two draw-area-to-drawing ratios, so the drawing fits both
        /// ways; an axis with a zero drawing size or zero draw area counts as 1. Example: 3000 by
        /// 1000 into 1500 by 1500 gives 0.5 and 1.5, so 0.5; a drawing 0 wide and 500 tall gives 1
        /// and 3, so 1.
        /// </summary>
        private double GetScaleFactor() // To get the Auto Scalling Factor.
        {
            double dScaleFactor = 1, dScaleWidth = 1, dScaleHeight = 1;

            try
            {
                if (this.iDrawingWidth != 0 && this.drawAreaWidth != 0)
                {
                    dScaleWidth = Convert.ToDouble(this.drawAreaWidth) / Convert.ToDouble(this.iDrawingWidth);
                }

                if (this.iDrawingHeight != 0 && this.drawAreaHeight != 0)
                {
                    dScaleHeight = Convert.ToDouble(this.drawAreaHeight) / Convert.ToDouble(this.iDrawingHeight);
                }

                dScaleFactor = (dScaleWidth > dScaleHeight ? dScaleHeight : dScaleWidth);
            }
            catch
            {
            }

            return dScaleFactor;
        }

        #region Call Back Functions

        #region Subscribe to the Drawing handlers

        private void SubscribeDrawingHandlers()
        {
            // MakeDrawing creates a new DrawingPreview each time and calls this right after, so
            // every new preview forwards its shapes through ShapeDrawnHandler.
            this.imgPrvw.DrawShapeHandler = new DrawShapeHandler(ShapeDrawnHandler);
        }

        #endregion


        #region Shape Drawing Handlers

        private void ShapeDrawnHandler(ImageDrawing.ShapeEventArgs arg)
        {
            // Shapes reported by the preview are passed on to ShapeDrawn subscribers; with no
            // subscribers each notice is dropped.
            if (this.ShapeDrawn != null)
                ShapeDrawn(arg);
        }

        #endregion

        #endregion

        /// <summary>
        /// Rebuilds the preview from scratch: new DrawingPreview, handler hookup, size factors from
        /// the extents, then DrawObject for every parsed element with scale fZoomFactor on both
        /// axes. Returns how many elements DrawObject reported as 0 (drawn, filtered out by layer,
        /// or of a type such as DIMENSION that returns 0 without drawing), or -1 if the thread is
        /// aborted. listElementNodes must not be empty; the callers reach here only after a parse
        /// that found elements.
        /// </summary>
        private int MakeDrawing(float fZoomFactor)
        {
            //Limit for drawing areas

            imgPrvw = new DrawingPreview();
            this.SubscribeDrawingHandlers();

            // Clears the parser's header list; ListHeaderNodesCollection keeps the copy taken in
            // Generator.
            listHeaderNodes.Clear();
            imgPrvw.fMaxX = (float)(extxmax * imgPrvw.dAcadToJpgFactorX * fZoomFactor) + imgPrvw.iOffSetX;
            imgPrvw.fMaxY = (float)(extymax * imgPrvw.dAcadToJpgFactorY * fZoomFactor) + imgPrvw.iOffSetY;
            imgPrvw.fMinX = (float)(extxmin * imgPrvw.dAcadToJpgFactorX * fZoomFactor) + imgPrvw.iOffSetX;
            imgPrvw.fMinY = (float)(extymin * imgPrvw.dAcadToJpgFactorY * fZoomFactor) + imgPrvw.iOffSetY;

            //Scaling the drawing for minimum and maximum factors
            jpgxmax = extxmax - extxmin;
            // Extent size in drawing units on each axis, used below to map the drawing onto the
            // preview.
            jpgymax = extymax - extymin;


            // Per-axis factors map the extents onto the preview's maximum size. Example: extents
            // 0..200 by 0..100 give jpgxmax 200 and jpgymax 100, so dAcadToJpgFactorX is
            // iPreviewXMaxSize / 200 and dAcadToJpgFactorY is iPreviewYMaxSize / 100.
            imgPrvw.dAcadToJpgFactorX = imgPrvw.iPreviewXMaxSize / jpgxmax;
            imgPrvw.dAcadToJpgFactorY = imgPrvw.iPreviewYMaxSize / jpgymax;

            //Take the smaller factor so that the drawing fits the preview
            if (jpgxmax > jpgymax)
            {
                // With the example above 200 > 100, so the common factor is iPreviewXMaxSize /
                // 200.
                imgPrvw.dAcadToJpgFactorCommon = imgPrvw.iPreviewXMaxSize / jpgxmax;
            }
            else
            {

                imgPrvw.dAcadToJpgFactorCommon = imgPrvw.iPreviewYMaxSize / jpgymax;
            }


            // The preview image always takes the preview's maximum size, whatever the drawing's
            // proportions.
            imgPrvw.iImageWidth = imgPrvw.iPreviewXMaxSize;
            imgPrvw.iImageHeight = imgPrvw.iPreviewYMaxSize;
            imgPrvw.bImagePreviewSection = true;


            string strObjName = "";
            int i = 0;
            int nvalid = 0;
            //Processing each Element
            try
            {
                // i is post-incremented, so the body runs once per element and the break after the
                // last one stops a read past the end. DrawObject and the Make methods read the
                // shared curElement field set here.
                curElement = listElementNodes[i++];
                while (i != listElementNodes.Count + 1)
                {
                    if (this.DrawObject(ref strObjName, 0, fZoomFactor, fZoomFactor, "", 0, 0) == 0)
                        nvalid++;
                    if (i == listElementNodes.Count)
                        break;
                    curElement = listElementNodes[i++];
                }
                // With bPreview true the count of elements reported as 0 is returned.
                if (bPreview)
                { return nvalid; }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            return -1;
        }//end of MakeDrawing()

        #region DrawObject

        /// <summary>
        /// Draws a given curElement's definition
        /// </summary>
        /// <param name="strObjName">Name of the generated object</param>
        /// <param name="lInBlock">Greater than zero if inside the block parsing (being called for block elements)</param>
        /// <param name="xScale">Scale Along X-axis</param>
        /// <param name="yScale">Ssclae Along Y-Axis</param>
        /// <param name="layername">Layername, replaced by the layer of the current element</param>
        /// <returns>0, success, -1 failure</returns>
        private int DrawObject(ref string strObjName,
                                int lInBlock, double xScale, double yScale, string layername, float lInsertX, float lInsertY)
        {
            int ret = 0;
            try
            {
                // The layername argument is always overwritten with the current element's own
                // layer before filtering and dispatch.
                layername = curElement.strLayerName;


                bool bDraw;
                // Layer matching is exact and case-sensitive. Example: sLayers {"WALLS"} draws an
                // element on layer WALLS but skips one on Walls.
                if (sLayers == null)
                    bDraw = true;
                else
                {
                    bDraw = false;
                    if (sLayers != null)
                    {
                        for (int i = 0; i < sLayers.Length; i++)
                        {
                            if (layername == sLayers[i])
                            {
                                bDraw = true;
                                break;
                            }
                            else
                                bDraw = false;
                        }
                    }
                }
                // Elements filtered out skip the dispatch and fall through to return 0, which
                // MakeDrawing counts like a drawn element.
                if (bDraw)
                {
                    // Dispatch by entity name; each Make method reads the shared curElement and
                    // returns 0 or -1.
                    if (string.Compare(curElement.strElemName, "LINE") == 0)
                    {
                        return MakeLine(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "CIRCLE") == 0)
                    {
                        return MakeCircle(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "ELLIPSE") == 0)
                    {
                        return MakeEllipse(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "ARC") == 0)
                    {
                        return MakeArc(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "POINT") == 0)
                    {
                        return MakePoint(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "TRACE") == 0)
                    {
                        return MakeTrace(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "SOLID") == 0)
                    {
                        return MakeSolid(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "TEXT") == 0)
                    {
                        return MakeVecText(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "MTEXT") == 0)
                    {
                        return MakeMultiLineVecText(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "POLYLINE") == 0)
                    {
                        return MakePline(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "3DLINE") == 0)
                    {
                        return Make3dLine(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "3DFACE") == 0)
                    {
                        return Make3dFace(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "ATTDEF") == 0)
                    {
                        // ATTDEF starts from an empty object name before MakeAttdef runs.
                        strObjName = "";
                        return MakeAttdef(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else if (string.Compare(curElement.strElemName, "DIMENSION") == 0)
                    {
                        // DIMENSION, VIEWPORT and SHAPE return 0 without drawing anything.
                        return ret;
                    }
                    else if (string.Compare(curElement.strElemName, "VIEWPORT") == 0)
                    {
                        return ret;
                    }
                    else if (string.Compare(curElement.strElemName, "SHAPE") == 0)
                    {
                        return ret;
                    }
                    else if (string.Compare(curElement.strElemName, "INSERT") == 0)
                    {
                        // INSERT draws a whole block through the preview, with the insert's own
                        // RGB passed along.
                        layername = curElement.strLayerName;
                        return MakeSymbolForPreview(ref strObjName, lInBlock, xScale, yScale, layername, curElement.iRgbColorNumber);
                    }
                    else if (string.Compare(curElement.strElemName, "LWPOLYLINE") == 0)
                    {
                        // LWPOLYLINE uses the same vertex-list handling as POLYLINE.
                        return MakePline(ref strObjName, lInBlock, xScale, yScale, layername);

                    }
                    else if (string.Compare(curElement.strElemName, "MLINE") == 0)
                    {
                        return MakeMline(ref strObjName, lInBlock, xScale, yScale, layername);
                    }
                    else return -1;
                }
            }
            catch (Exception)
            {
            }
            // Reached for filtered-out elements and after any exception in a Make method, which
            // the empty catch above turns into 0.
            return ret;
        }

        #endregion

        #region Preview

        #region MakeLine
        /// <summary>
        /// To draw Line
        /// </summary>
        /// <param name="strObjName"></param>
        /// <param name="lInBlock"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int MakeLine(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iRetValue = 0;

            string sLineType;
            int iRGB = 0;

            // Colour rule shared by the Make methods: inside a block (lInBlock > 0) an element
            // whose colour number is COLORLAYER or BlockDrawing.COLORBLOCK takes its layer's RGB
            // from GetColor; every other case uses the element's own iRgbColorNumber, and at top
            // level (lInBlock 0) the element's own RGB is always used.
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;

            // A BYLAYER line type is replaced by the line type stored on the element's layer.
            sLineType = curElement.strLineTypeName;
            layername = curElement.strLayerName;

            if (sLineType.Equals("BYLAYER"))
            {
                sLineType = GetLineType(layername);
            }
            // Both end points are multiplied by the per-axis scale and shifted by the preview
            // offset. Example: start (10, 5), xScale = yScale = 2, offsets (3, 4) give (23, 14).
            if (bPreview)
            { imgPrvw.DrawLine(layername, (float)(curElement.Data.Line.StartPoint.dxValue * xScale) + imgPrvw.iOffSetX, (float)(curElement.Data.Line.StartPoint.dyValue * yScale) + imgPrvw.iOffSetY, (float)(curElement.Data.Line.EndPoint.dxValue * xScale) + imgPrvw.iOffSetX, (float)(curElement.Data.Line.EndPoint.dyValue * yScale) + imgPrvw.iOffSetY, iRGB); }


            return iRetValue;

        }//end of make line.

        #endregion

        #region MakeCircle

        /// <summary>
        /// Draws a circle with the same colour rule as MakeLine; the center is scaled per axis and
        /// offset, while the radius uses xScale only, so unequal scales still give a round circle.
        /// </summary>
        public int MakeCircle(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int ret = 0;

            int iRGB = 0;


            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;

            string sLineType = curElement.strLineTypeName;
            layername = curElement.strLayerName;



            if (sLineType.Equals("BYLAYER"))
            {
                sLineType = GetLineType(layername);
            }

            if (bPreview)
            {
                imgPrvw.DrawCircle(layername, (float)(curElement.Data.Circle.Center.dxValue * xScale) + imgPrvw.iOffSetX, (float)(curElement.Data.Circle.Center.dyValue * yScale) + imgPrvw.iOffSetY, (float)(curElement.Data.Circle.dRadius * xScale), iRGB);
            }
            return ret;

        }//end of make circle

        #endregion

        #region MakeEllipse

        /// <summary>
        /// Converts the DXF ellipse's major-axis vector, axis ratio and start and end parameters
        /// into full axis lengths, a rotation in degrees and start and end angles for DrawEllipse.
        /// The center, axes and angles are passed without xScale or yScale, only with the preview
        /// offset added to the center.
        /// </summary>
        public int MakeEllipse(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int ret = 0;

            int iRGB = 0;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;

            string sLineType = curElement.strLineTypeName;
            layername = curElement.strLayerName;



            if (sLineType.Equals("BYLAYER"))
            {
                sLineType = GetLineType(layername);

            }

            if (bPreview)
            {

                float majoraxis = 0.0f;
                float minoraxis = 0.0f;

                float istartpara;
                float iendpara;

                float rotateangle = 0.0f;

                // The major axis is twice the length of the MajorAxisEndPoint vector. Example: (3,
                // 4) has length 5, so 10; with dRatioMinorToMajor 0.5 the minor axis is 5.
                majoraxis = (float)(2 * Math.Pow((Math.Pow(curElement.Data.Ellipse.MajorAxisEndPoint.dxValue, 2) + Math.Pow(curElement.Data.Ellipse.MajorAxisEndPoint.dyValue, 2)), 0.5));
                minoraxis = (float)(majoraxis * curElement.Data.Ellipse.dRatioMinorToMajor);

                // Atan of dy/dx gives -90..90, rounded to whole degrees; the branches below add
                // 180 when dx is negative. Examples: (3, 4) gives 53; (-3, 4) gives -53 + 180 =
                // 127; (0, 5) gives Atan of +infinity, 90, and no branch changes it.
                rotateangle = (float)(Math.Round((Math.Atan(curElement.Data.Ellipse.MajorAxisEndPoint.dyValue / curElement.Data.Ellipse.MajorAxisEndPoint.dxValue)) * 180 / Math.PI));
                if (curElement.Data.Ellipse.MajorAxisEndPoint.dyValue > 0
                    && curElement.Data.Ellipse.MajorAxisEndPoint.dxValue > 0)
                { }
                else if (curElement.Data.Ellipse.MajorAxisEndPoint.dyValue < 0
                        && curElement.Data.Ellipse.MajorAxisEndPoint.dxValue > 0)
                { }
                else if (curElement.Data.Ellipse.MajorAxisEndPoint.dyValue > 0
                        && curElement.Data.Ellipse.MajorAxisEndPoint.dxValue < 0)
                    rotateangle = rotateangle + 180;

                else if (curElement.Data.Ellipse.MajorAxisEndPoint.dyValue <= 0 && curElement.Data.Ellipse.MajorAxisEndPoint.dxValue < 0)
                {
                    rotateangle = rotateangle + 180;
                }

                // The full-ellipse defaults of 0 and 360 stay only if no branch below matches the
                // parameter.
                istartpara = 0;
                iendpara = 360;


                // The start parameter becomes an angle through its sine and cosine, with the sine
                // scaled by the axis ratio; 0.0001 is the tolerance for treating either as zero.
                // Example: parameter pi/4 with ratio 1 gives sine and cosine both about 0.707,
                // currentangle 45, and the first branch sets 225; parameter 0 gives sine 0 and the
                // zero-sine branch sets 180.
                float dParameter = (float)Math.Sin(curElement.Data.Ellipse.dStartParameter);
                float dParameter1 = (float)Math.Cos(curElement.Data.Ellipse.dStartParameter);

                float currentangle = (float)(Math.Round((Math.Atan(curElement.Data.Ellipse.dRatioMinorToMajor * dParameter / dParameter1)) * 180 / Math.PI));
                if (dParameter > 0 && dParameter1 > 0)
                    istartpara = (float)(180 + currentangle);



                else if (dParameter > 0 && dParameter1 < 0 && dParameter1 < -0.0001)
                    istartpara = (float)(360 + currentangle);
                else if (dParameter < 0 && (dParameter < -0.0001) && dParameter1 < 0 && (dParameter1 < -0.0001))
                    istartpara = currentangle;
                else if (dParameter < 0 && (dParameter < -0.0001) && dParameter1 > 0)
                    istartpara = (float)(180 + currentangle);
                else if (dParameter <= 0 && dParameter >= -0.0001)
                    istartpara = (float)(180);
                else if (dParameter1 <= 0 && dParameter1 >= -0.0001)
                    istartpara = (float)(90);
                else if (dParameter >= 0 && dParameter <= 0.0001)
                    istartpara = (float)(0);
                else if (dParameter1 >= 0 && dParameter1 <= 0.0001)
                    istartpara = (float)(270);


                // The end parameter goes through the same mapping as the start parameter.
                dParameter = (float)Math.Sin(curElement.Data.Ellipse.dEndParameter);
                dParameter1 = (float)Math.Cos(curElement.Data.Ellipse.dEndParameter);
                currentangle = (float)(Math.Round((Math.Atan(curElement.Data.Ellipse.dRatioMinorToMajor * dParameter / dParameter1)) * 180 / Math.PI));

                if (dParameter > 0 && dParameter1 > 0)
                    iendpara = (float)(180 + currentangle);
                else if (dParameter > 0 && dParameter1 < 0 && dParameter1 < -0.0001)
                    iendpara = (float)(360 + currentangle);
                else if (dParameter < 0 && (dParameter < -0.0001) && dParameter1 < 0 && (dParameter1 < -0.0001))
                    iendpara = currentangle;
                else if (dParameter < 0 && (dParameter < -0.0001) && dParameter1 > 0)
                    iendpara = (float)(180 + currentangle);
                else if (dParameter <= 0 && dParameter >= -0.0001)
                    iendpara = (float)(180);
                else if (dParameter1 <= 0 && dParameter1 >= -0.0001)
                    iendpara = (float)(90);
                else if (dParameter >= 0 && dParameter <= 0.0001)
                    iendpara = (float)(0);
                else if (dParameter1 >= 0 && dParameter1 <= 0.0001)
                    iendpara = (float)(270);

                imgPrvw.DrawEllipse(layername, (float)curElement.Data.Ellipse.Center.dxValue + imgPrvw.iOffSetX, (float)curElement.Data.Ellipse.Center.dyValue + imgPrvw.iOffSetY, (float)majoraxis, (float)minoraxis, (float)rotateangle, istartpara, iendpara, iRGB);

            }

            return ret;
        }//end of make ellipse 

        #endregion

        #region MakePoint
        /// <summary>
        /// To Draw Point
        /// </summary>
        /// <param name="strObjName"></param>
        /// <param name="lInBlock"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int MakePoint(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iRetValue = 0;
            int iRGB = 0;

            // Same colour rule as MakeLine, except that inside a block with a layer- or
            // block-bound colour iRGB is left at 0.
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
            {
            }

            else
                iRGB = curElement.iRgbColorNumber;

            float fX = (float)(curElement.Data.Point.Point.dxValue * xScale) + imgPrvw.iOffSetX;
            float fY = (float)(curElement.Data.Point.Point.dyValue * yScale) + imgPrvw.iOffSetY;
            layername = curElement.strLayerName;

            // A point is drawn as a circle of radius 0.000001 at its scaled, offset position.
            if (bPreview)
            { imgPrvw.DrawCircle(layername, fX, fY, (float)0.000001, iRGB); }


            return iRetValue;

        }//end of Make Point

        #endregion

        #region MakeSolid
        /// <summary>
        /// To Draw Solid
        /// </summary>
        /// <param name="strObjName"></param>
        /// <param name="lInBlock"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int MakeSolid(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iRetValue = 0;

            ArrayList allpointx = new ArrayList();
            ArrayList allpointy = new ArrayList();
            ArrayList tempallpointx = new ArrayList();
            ArrayList tempallpointy = new ArrayList();
            float fx = 0.0f;
            float fy = 0.0f;
            string sLineType = "";

            int iRGB = 0;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;

            // The outline takes the corners in the order first, second, fourth, third and back to
            // first, matching how a DXF SOLID stores its four corners, so the edges go round the
            // shape; the five points go to DrawSolid.
            fx = (float)(curElement.Data.Solid.FirstEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Solid.FirstEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Solid.SecondEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Solid.SecondEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Solid.FourthEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Solid.FourthEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Solid.ThirdEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Solid.ThirdEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            // Repeating the first corner closes the outline.
            fx = (float)(curElement.Data.Solid.FirstEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Solid.FirstEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            layername = curElement.strLayerName;
            sLineType = curElement.strLineTypeName;
            if (sLineType.Equals("BYLAYER"))
            {
                sLineType = GetLineType(layername);
            }

            if (bPreview)
            {
                imgPrvw.DrawSolid(layername, allpointx, allpointy, iRGB);
            }


            return iRetValue;

        }//end of Make Solid

        #endregion

        #region MakeTrace
        /// <summary>
        /// To Draw Trace
        /// </summary>
        /// <param name="strObjName"></param>
        /// <param name="lInBlock"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int MakeTrace(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iRetValue = 0;

            ArrayList allpointx = new ArrayList();
            ArrayList allpointy = new ArrayList();
            ArrayList tempallpointx = new ArrayList();
            ArrayList tempallpointy = new ArrayList();
            float fx = 0.0f;
            float fy = 0.0f;
            string sLineType = "";
            int iRGB = 0;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;

            // Same corner order and closing point as MakeSolid, read from Data.Trace and passed to
            // DrawTrace.
            fx = (float)(curElement.Data.Trace.FirstEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Trace.FirstEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Trace.SecondEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Trace.SecondEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Trace.FourthEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Trace.FourthEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Trace.ThirdEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Trace.ThirdEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Trace.FirstEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            fy = (float)(curElement.Data.Trace.FirstEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            layername = curElement.strLayerName;
            sLineType = curElement.strLineTypeName;
            if (sLineType.Equals("BYLAYER"))
            {
                sLineType = GetLineType(layername);
            }

            if (bPreview)
            { imgPrvw.DrawTrace(layername, allpointx, allpointy, iRGB); }


            return iRetValue;

        }//end of Make Trace

        #endregion

        #region Make3dFace
        /// <summary>
        /// To Draw 3DFace
        /// </summary>
        /// <param name="strObjName"></param>
        /// <param name="lInBlock"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int Make3dFace(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iRetValue = 0;

            ArrayList allpointx = new ArrayList();
            ArrayList allpointy = new ArrayList();
            ArrayList tempallpointx = new ArrayList();
            ArrayList tempallpointy = new ArrayList();
            float fx = 0.0f;
            float fy = 0.0f;


            string sLineType;
            int iRGB = 0;
            int iFlags = 0;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;


            // iFlags is passed through to Draw3DFace. Corners are taken in stored order first,
            // second, third, fourth, then first again, and unlike MakeSolid no preview offset is
            // added to them here.
            iFlags = curElement.Data.Dface3.iFlags;
            fx = (float)(curElement.Data.Dface3.FirstEdge.dxValue * xScale);
            fy = (float)(curElement.Data.Dface3.FirstEdge.dyValue * yScale);
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Dface3.SecondEdge.dxValue * xScale);
            fy = (float)(curElement.Data.Dface3.SecondEdge.dyValue * yScale);
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Dface3.ThirdEdge.dxValue * xScale);
            fy = (float)(curElement.Data.Dface3.ThirdEdge.dyValue * yScale);
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Dface3.FourthEdge.dxValue * xScale);
            fy = (float)(curElement.Data.Dface3.FourthEdge.dyValue * yScale);
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            fx = (float)(curElement.Data.Dface3.FirstEdge.dxValue * xScale);
            fy = (float)(curElement.Data.Dface3.FirstEdge.dyValue * yScale);
            allpointx.Add(fx);
            allpointy.Add(fy);
            tempallpointx.Add(fx);
            tempallpointy.Add(fy);

            layername = curElement.strLayerName;
            sLineType = curElement.strLineTypeName;
            if (sLineType.Equals("BYLAYER"))
            {
                sLineType = GetLineType(layername);
            }

            if (bPreview)
            {
                imgPrvw.Draw3DFace(layername, allpointx, allpointy, iFlags, iRGB);
            }

            return iRetValue;

        }//end of Make3dFace

        #endregion

        #region MakeVectorText
        /// <summary>
        /// To Draw VecText
        /// </summary>
        /// <param name="strObjName"></param>
        /// <param name="lInBlock"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int MakeVecText(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            const float YTWEAK = (float)(1);
            int iret = 0;

            double dHeight = 1;
            double dAngle = 0;
            double dWidth = 0;
            double dSlant = 0;
            string strText = "";
            string strFontName = "";
            string sLineType = "";
            int direction = 0;
            float fx, fy;
            int ircgb = 0;
            layername = curElement.strLayerName;

            strFontName = curElement.Data.Text.strTextStyle;

            //Fetch Style attributes

            this.GetStyleAttribute(ref dSlant, ref dWidth, ref direction, ref sLineType, strFontName);
            // GetStyleAttribute fills width factor, slant and font set from the STYLE entry named
            // by the text style; GetTextAttribute then sets slant from the text and makes width
            // style width * dRelXFactor * xScale and height dHeight * xScale. Example: style width
            // 1, dRelXFactor 0.8, xScale 2, dHeight 2.5 give width 1.6 and height 5.
            this.GetTextAttribute(ref ircgb, ref dAngle, ref dHeight, ref dWidth, ref dSlant, xScale);


            int iRGB = 0;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;


            strText = curElement.Data.Text.strText;
            layername = curElement.strLayerName;
            // Empty text returns -1 before drawing, which MakeDrawing does not count.
            if (strText == "")
                return -1;


            // The insert point is scaled per axis and then raised by YTWEAK text heights: with
            // height 5 from the example above and a scaled y of 10, y becomes 15 before the
            // preview offset is added.
            fx = (float)(curElement.Data.Text.InputPoint.dxValue * xScale);
            fy = (float)(curElement.Data.Text.InputPoint.dyValue * yScale);
            fy += (float)(YTWEAK * dHeight);
            if (bPreview)
            {
                // sLineType here holds the style's font set from GetStyleAttribute and is what
                // DrawString receives as its font argument.
                imgPrvw.DrawString(layername, fx + imgPrvw.iOffSetX, fy + imgPrvw.iOffSetY, (float)dWidth, (float)dHeight, (float)dHeight, iRGB, strText, (float)dAngle, sLineType);
            }

            return iret;

        }//end of MakeVecText


        #endregion

        #region MakeMultiLineVectorText

        /// <summary>
        /// Parses MTEXT formatting codes one character at a time and draws each plain run with
        /// DrawString as soon as a code or brace ends it. A backslash code P starts a new line, H
        /// scales height and width, C sets a colour index into c_table, F sets the font name with
        /// optional |b, |i and |c subcodes, and a closing brace restores the defaults. Runs on one
        /// line advance by the previous run's height per character; after P they restart at the
        /// insert x one height lower.
        /// </summary>
        public int MakeMultiLineVecText(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iret = 0;

            double dHeight = 0;
            double dInitialHeight = 0;
            double dAngle = 0;
            double dWidth = 0;
            double dSlant = 0;

            string completetxt = "";
            string strFontName = "";
            string sLineType = "";
            string str = "";
            string txtStr = "";
            int direction = 0;

            bool lineupwardflg = false;
            bool linespaceflg = false;

            // Factor read from an H code, applied to height and width when the next run is drawn.
            float fwidthfactor = 1.0f;
            string curfontname = "txt";
            // True until the first run is drawn; the first run is placed at the insert point
            // without any advance.
            bool curfontnewlineflg = true;

            float fheightpos = 0.0f;
            float fwidthpos = 0.0f;

            ArrayList curfontlist = new ArrayList();


            float fx = 0;
            float fy = 0;
            float fnewx = 0;
            int iRetValue = 0;
            int ircgb = 0;
            // Colour index into c_table; starts at 7 and is set back to 7 by each closing brace, F
            // code, or a C code of 0.
            int TectColFlag = 7; //TextColorFlag


            strFontName = curElement.Data.MText.strTextStyle;

            //Fetch Style attributes
            this.GetStyleAttribute(ref dSlant, ref dWidth, ref direction, ref sLineType, strFontName);
            this.GetMultilineTextAttribute(ref ircgb, ref dAngle, ref dHeight, ref dWidth, ref dSlant, xScale);

            // Copied into dHeight at each closing brace; the same-line advance step below also
            // overwrites it.
            dInitialHeight = dHeight;

            int iRGB = 0;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;


            fx = (float)(curElement.Data.MText.InputPoint.dxValue * xScale);
            fy = (float)(curElement.Data.MText.InputPoint.dyValue * yScale);

            fnewx = fx;

            // Nothing is drawn when the first value's text is empty.
            if (curElement.Data.MText.MTextValues.Count > 0 && ((Utilities.MTextValue)curElement.Data.MText.MTextValues[0]).strText == "")
                return iRetValue;

            // Each MTextValue is parsed on its own, but pending text state, position, font and
            // colour carry over from one value to the next.
            foreach (Utilities.MTextValue oMultilineText in curElement.Data.MText.MTextValues)
            {
                int i;
                i = 0;


                // Parse each character of text in the store
                completetxt = oMultilineText.strText;
                while (i != completetxt.Length)
                {
                    // i moves past each character read; the code handlers below read further
                    // characters by advancing i again.
                    str = completetxt.Substring(i++, 1);
                  
                    // A code or brace first flushes any plain text gathered so far, so each run is
                    // drawn with the font, colour and size in force before that code.
                    if (str == "\\" || str == "{" || str == "}")
                    {
                        if (txtStr.Length != 0)
                        {
                            if (linespaceflg)
                            {
                                dHeight = dHeight * fwidthfactor;
                                dWidth = dWidth * fwidthfactor;
                                linespaceflg = false;
                            }
                            // The font name is cut after its first dot, dot included: arial.shx
                            // gives arial. and txt stays txt.
                            int index = curfontname.IndexOf(".");
                            if (index == -1)
                                index = curfontname.Length;
                            else
                                index++;
                            strFontName = curfontname.Substring(0, index);

                            // After a P code the run starts back at the insert x and one
                            // previous-run height lower: height 5 with yScale 1 moves y from 20 to
                            // 15.
                            if (lineupwardflg)
                            {
                                fnewx = fx;
                                fy = fy - (float)(fheightpos / yScale);
                                lineupwardflg = false;
                            }
                            else if (curfontnewlineflg == false)
                            {
                                // A later run on the same line moves right by the previous run's
                                // height times its character count, divided by xScale; y drops by
                                // the previous height and rises by 1 + 1/4.3 of the current
                                // height. Example with height 5, scales 1 and previous run AB: x
                                // advances by 10 and y changes by -5 + 5 + 5/4.3, about +1.16.
                                fnewx = fnewx + (float)(fwidthpos / xScale);
                                dInitialHeight = (float)((1) * dHeight * yScale);
                                dInitialHeight = dInitialHeight + (float)((1) * dHeight * yScale) / 4.3;
                                fy = fy - (float)(fheightpos / yScale) + (float)(dInitialHeight / yScale);
                            }

                            // The run colour comes from c_table at TectColFlag, the index set by
                            // the MTEXT codes, and not from iRGB.
                            Color c = Color.FromArgb(c_table[TectColFlag].iRedno, c_table[TectColFlag].iGreenno, c_table[TectColFlag].iBlueno);
                            ircgb = c.ToArgb();

                            iret++;
                            if (bPreview)
                            {
                                imgPrvw.DrawString(layername, fnewx + imgPrvw.iOffSetX, fy + imgPrvw.iOffSetY, (float)dWidth, (float)dHeight, (float)dHeight, ircgb, txtStr, (float)dAngle, strFontName);

                                // Stored for the next run's placement: fheightpos is this run's
                                // height and fwidthpos its height times its length.
                                fheightpos = (float)((1) * dHeight);
                                fwidthpos = (float)((1) * dHeight * txtStr.Length);

                            }
                            txtStr = "";
                            curfontlist.Add(strObjName);
                            // From now on runs on the same line are advanced instead of being
                            // placed at the insert point.
                            curfontnewlineflg = false;

                        }



                    }

                    switch (str)
                    {

                        // An opening brace only causes the flush above and changes no state.
                        case "{":
                            break;
                        case "\\":
                            {
                                string nextstr;
                                int flag;
                                int index1;
                                // Reads the code letter right after the backslash.
                                nextstr = completetxt.Substring(i++, 1);
                                switch (nextstr)
                                {
                                    case "p":
                                    case "P":
                                        lineupwardflg = true;
                                        break;

                                    case "H":
                                    case "h":
                                        // Example: \H2x; gives str starting 2x;, the text before ;
                                        // is 2x, the x is removed and fwidthfactor becomes 2; the
                                        // loop below then moves i past the ;.
                                        str = completetxt.Substring(i);
                                        index1 = str.IndexOf(";");
                                        string temporaryvalue = str.Substring(0, index1);
                                        temporaryvalue = temporaryvalue.Replace("x", "");
                                        fwidthfactor = (float)(Double.Parse(temporaryvalue));
                                        linespaceflg = true;
                                        while (nextstr != ";")
                                        {
                                            nextstr = completetxt.Substring(i++, 1);

                                        }
                                        break;
                                    case "C":
                                    case "c":
                                        str = completetxt.Substring(i);
                                        index1 = str.IndexOf(";");
                                        // Example: \C1; sets the index to 1, while \C0; is treated
                                        // as 7.
                                        TectColFlag = (int.Parse(str.Substring(0, index1)));
                                        if (TectColFlag == 0)
                                            TectColFlag = 7;
                                        while (nextstr != ";")
                                        {
                                            nextstr = completetxt.Substring(i++, 1);
                                        }

                                        break;
                                    case "F":
                                    case "f":
                                        // An F code resets the colour index and collects the font
                                        // name up to its ;, handling |b, |i and |c inside it.
                                        // Example: \Farial|b1|c2; gives font name arial and colour
                                        // index 2, and the |c handler's ; also ends the font code.
                                        TectColFlag = 7;
                                        curfontname = "";
                                        while (nextstr != ";")
                                        {

                                            nextstr = completetxt.Substring(i++, 1);
                                            if (nextstr != ";")
                                            {
                                                if (nextstr == "|")
                                                {
                                                    nextstr = completetxt.Substring(i++, 1);

                                                    switch (nextstr)
                                                    {

                                                        case "b":
                                                        case "B":
                                                            // The digit after b or i is read into flag and
                                                            // consumed so it does not become part of the font
                                                            // name.
                                                            flag = (int)(Char.GetNumericValue(completetxt.Substring(i++, 1), 0));
                                                            break;
                                                        case "i":
                                                        case "I":
                                                            flag = (int)(Char.GetNumericValue(completetxt.Substring(i++, 1), 0));

                                                            break;
                                                        case "c":
                                                        case "C":
                                                            {
                                                                str = completetxt.Substring(i);

                                                                try
                                                                {
                                                                    index1 = str.IndexOf(";");
                                                                    TectColFlag = (int.Parse(str.Substring(0, index1)));
                                                                    if (TectColFlag == 0)
                                                                        TectColFlag = 7;
                                                                    while (nextstr != ";")
                                                                    {
                                                                        // This skips one character at a time to and past
                                                                        // the ';' that ends the code.
                                                                        nextstr = completetxt.Substring(i++, 1);
                                                                    }
                                                                }
                                                                catch (Exception) { }
                                                                break;


                                                            }
                                                    }
                                                }
                                                else //end of if
                                                    curfontname = curfontname + nextstr;
                                            }//end of if
                                            else
                                                break;
                                        }



                                        break;


                                }

                                // continue skips the final switch step, since the code and its
                                // argument have been fully consumed.
                                continue;
                            }


                        case "}":

                            // A closing brace restores colour index 7, factor 1, font txt and the
                            // kept height.
                            TectColFlag = 7;
                            fwidthfactor = 1;
                            curfontname = "txt";
                            dHeight = dInitialHeight;

                            break;
                        default:

                            // Plain characters collect into txtStr until the next code, brace or
                            // the end of the text.
                            txtStr = txtStr + str;
                            continue;
                    }




                }//end of While-completetxt

                //if remaining text to be drawn
                if (txtStr.Length != 0)
                {
                    // Text left after the last code is drawn the same way, except that the font
                    // name is passed without being cut at the dot.
                    if (linespaceflg)
                    {
                        dHeight = dHeight * fwidthfactor;
                        dWidth = dWidth * fwidthfactor;
                        linespaceflg = false;
                    }
                    strFontName = curfontname;


                    if (lineupwardflg)
                    {
                        fnewx = fx;
                        fy = fy - (float)(fheightpos / yScale);
                        lineupwardflg = false;
                    }
                    else if (curfontnewlineflg == false)
                    {
                        fnewx = fnewx + (float)(fwidthpos / xScale);
                        dInitialHeight = (float)((1) * dHeight * yScale);
                        dInitialHeight = dInitialHeight + (float)((1) * dHeight * yScale) / 4.3;
                        fy = fy - (float)(fheightpos / yScale) + (float)(dInitialHeight / yScale);


                    }

                    Color c = Color.FromArgb(c_table[TectColFlag].iRedno, c_table[TectColFlag].iGreenno, c_table[TectColFlag].iBlueno);
                    ircgb = c.ToArgb();
                    iret++;
                    if (bPreview)
                    {

                        imgPrvw.DrawString(layername, fnewx + imgPrvw.iOffSetX, fy + imgPrvw.iOffSetY, (float)dWidth, (float)dHeight, (float)dHeight, ircgb, txtStr, (float)dAngle, strFontName);
                        fheightpos = (float)((1) * dHeight);
                        fwidthpos = (float)((1) * dHeight * txtStr.Length);
                    }
                    txtStr = "";
                    curfontlist.Add(strObjName);

                }



            }//foreach

            // Returns 0 whether or not any run was drawn.
            return iRetValue;
        }//end of make MulptiLine Text

        #endregion

        #region MakePline

        /// <summary>
        /// Draws POLYLINE and LWPOLYLINE vertex lists, splitting them into straight runs drawn with
        /// DrawPolyLine and segments with a non-zero dAusbuchtung drawn as arcs through a
        /// three-point circle. Only the flag values tested below are drawn; any other iPolylineflg
        /// returns 0 without drawing. Closed outlines append the first vertex to the element's
        /// VertexList and repeat the first point at the end of the run.
        /// </summary>
        public int MakePline(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {

            int iRetValue = 0;

            ArrayList Line_point1 = new ArrayList();

            ArrayList Line_point2 = new ArrayList();

            ArrayList Line_point3 = new ArrayList();
            ArrayList Line_point4 = new ArrayList();

            float fx = 0.0f, fy = 0.0f, ini_fx = 0.0f, ini_fy = 0.0f, preActualX_Axis = 0.0f, preActualY_Axis = 0.0f;

            #region Declaration_Bulge_Code
            float XMidImmedPoint = 0.0f;
            float YMidImmedPoint = 0.0f;
            Utilities.Vertex curStartVertex;
            Utilities.Vertex curEndVertex;
            Utilities.Vector nOffset = new Utilities.Vector();
            Utilities.Vector cBulge = new Utilities.Vector();
            float fStartX, fStartY, fBulgeX, fBulgeY, fEndX, fEndY;
            float fDeterminant, fNumeratorX, fNumeratorY;
            float fCtrX, fCtrY, fRadius, fStartAngle, fEndAngle;
            #endregion Declaration_Bulge_Code

            int iVertexCntr = 0;
            double linewidth;
            string sLineType;
            int iRGB = 0;
            int iPlineRet = 0;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;

            iPlineRet = curElement.Data.Polyline.iPolylineflg;
            // A global width of -1 becomes 1; any other width is multiplied by xScale, so 0.5 at
            // xScale 4 gives 2.
            linewidth = curElement.Data.Polyline.dGlobalWidth;


            sLineType = curElement.strLineTypeName;
            if (linewidth != -1) //width not by layer
                linewidth = linewidth * xScale;
            else //width if by layer
                linewidth = 1;

            layername = curElement.strLayerName;
            if (sLineType.Equals("BYLAYER")) //width and line type by layer
            {
                sLineType = GetLineType(layername);
            }

            if (iPlineRet == (int)PlineFlag.FALSE || iPlineRet == 0 || iPlineRet == (int)PlineFlag.Continuous || iPlineRet == (int)PlineFlag.Arc)
            {
                // Arc-flagged polylines take the value 1, which the rest of the method reads as a
                // closed outline.
                if (iPlineRet == (int)PlineFlag.Arc)
                    iPlineRet = 1;
                try
                {
                    // An empty vertex list throws on this read and the method returns -1.
                    curVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr];
                    if (iPlineRet == 1)
                    {
                        // For a closed outline the first vertex is appended to VertexList, so the
                        // walk below reaches it again as the final vertex.
                        Utilities.Vertex v = new Utilities.Vertex();
                        v = curVertex;
                        curElement.Data.Polyline.VertexList.Add(v);
                    }
                }
                catch (Exception)
                {
                    return -1;
                }


                fx = (float)(curVertex.Location.dxValue * xScale) + imgPrvw.iOffSetX;
                fy = (float)(curVertex.Location.dyValue * yScale) + imgPrvw.iOffSetY;
                // The first point is kept so a closed outline can end on it.
                ini_fx = fx;
                ini_fy = fy;

                preActualX_Axis = fx;
                preActualY_Axis = fy;

                try
                {
                    // Walk state: curVertex is the vertex whose point is added next, and
                    // curStartVertex and curEndVertex bound the segment that curVertex's
                    // dAusbuchtung may bend; iVertexCntr runs one index ahead of curVertex.
                    curStartVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr];
                    curVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr];
                    curEndVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr + 1];
                    iVertexCntr++;
                    // Runs up to Count inclusive so the last vertex's point is also added; a
                    // lookahead read past the list ends the walk in the catch below, after which
                    // the gathered points are still drawn.
                    for (; iVertexCntr != curElement.Data.Polyline.VertexList.Count+1; iVertexCntr++)
                    {
                        // A non-zero dAusbuchtung turns this segment into an arc; the straight
                        // points gathered so far are drawn and cleared first, so each straight run
                        // becomes its own polyline.
                        if (curVertex.dAusbuchtung != 0)
                        {
                            // Set to 0, so once any arc appears the final run is drawn open and
                            // the closing point step below is skipped.
                            iPlineRet = 0;

                            if (bPreview)
                            {
                                if (Line_point1.Count > 1)
                                {
                                    imgPrvw.DrawPolyLine(layername, Line_point1, Line_point2, iPlineRet, iRGB);
                                }
                            }

                            Line_point1.Clear();
                            Line_point2.Clear();
                            Line_point3.Clear();
                            Line_point4.Clear();

                            #region Calculating Arc Using Points and Bulge

                            // middle of the segment
                            XMidImmedPoint = (float)((curStartVertex.Location.dxValue + curEndVertex.Location.dxValue) / 2);
                            YMidImmedPoint = (float)((curStartVertex.Location.dyValue + curEndVertex.Location.dyValue) / 2);

                            // half segment turned by a right angle and scaled by the bulge
                            nOffset.dxValue = curEndVertex.Location.dxValue - XMidImmedPoint;
                            nOffset.dyValue = curEndVertex.Location.dyValue - YMidImmedPoint;
                            // Rotating the half segment (dx, dy) to (dy, -dx) and scaling it by
                            // dAusbuchtung gives the offset from the midpoint to the arc's middle
                            // point. Example: start (0, 0), end (2, 0), dAusbuchtung 1: midpoint
                            // (1, 0), half segment (1, 0), offset (0, -1), arc point (1, -1).
                            cBulge.dxValue = nOffset.dyValue;
                            cBulge.dyValue = -nOffset.dxValue;
                            cBulge.dxValue = cBulge.dxValue * curVertex.dAusbuchtung;
                            cBulge.dyValue = cBulge.dyValue * curVertex.dAusbuchtung;

                            // point of the arc between start and end
                            XMidImmedPoint += (float)cBulge.dxValue;
                            YMidImmedPoint += (float)cBulge.dyValue;

                            fStartX = (float)(curStartVertex.Location.dxValue * xScale);
                            fStartY = (float)(curStartVertex.Location.dyValue * yScale);
                            fBulgeX = (float)(XMidImmedPoint * xScale);
                            fBulgeY = (float)(YMidImmedPoint * yScale);
                            fEndX = (float)(curEndVertex.Location.dxValue * xScale);
                            fEndY = (float)(curEndVertex.Location.dyValue * yScale);

                            // center of the circle through the three points
                            fDeterminant = (fBulgeX - fStartX) * (fEndY - fStartY) - (fBulgeY - fStartY) * (fEndX - fStartX);
                            // A zero determinant means the three points lie on one line, and no
                            // arc is drawn for the segment. Example continued at scale 1:
                            // determinant 2, numerators 4 and 0, center (1, 0), radius 1.
                            if (fDeterminant != 0)
                            {
                                fNumeratorX = (fBulgeX * fBulgeX + fBulgeY * fBulgeY - (fStartX * fStartX + fStartY * fStartY)) * (fEndY - fStartY)
                                            - (fEndX * fEndX + fEndY * fEndY - (fStartX * fStartX + fStartY * fStartY)) * (fBulgeY - fStartY);
                                fNumeratorY = (fBulgeX - fStartX) * (fEndX * fEndX + fEndY * fEndY - (fStartX * fStartX + fStartY * fStartY))
                                            - (fEndX - fStartX) * (fBulgeX * fBulgeX + fBulgeY * fBulgeY - (fStartX * fStartX + fStartY * fStartY));
                                fCtrX = fNumeratorX / (2 * fDeterminant);
                                fCtrY = fNumeratorY / (2 * fDeterminant);
                                fRadius = (float)Math.Pow((fCtrX - fBulgeX) * (fCtrX - fBulgeX) + (fCtrY - fBulgeY) * (fCtrY - fBulgeY), 0.5);

                                // Angles are measured against the +x ray from the center and
                                // negated. Example continued: start (0, 0) gives CalculateAngle
                                // 180, so -180; end (2, 0) gives 0, so 0.
                                fStartAngle = -CalculateAngle(fStartX, fStartY, fCtrX, fCtrY, fCtrX + fRadius, fCtrY);
                                fEndAngle = -CalculateAngle(fEndX, fEndY, fCtrX, fCtrY, fCtrX + fRadius, fCtrY);

                                if (bPreview)
                                {
                                    // A negative dAusbuchtung passes the end angle first, a
                                    // positive one the start angle first.
                                    if (curVertex.dAusbuchtung < 0)
                                        imgPrvw.DrawArc(layername, fCtrX + imgPrvw.iOffSetX, fCtrY + imgPrvw.iOffSetY, fRadius, fEndAngle, fStartAngle, iRGB);
                                    else
                                        imgPrvw.DrawArc(layername, fCtrX + imgPrvw.iOffSetX, fCtrY + imgPrvw.iOffSetY, fRadius, fStartAngle, fEndAngle, iRGB);
                                }
                            }

                            #endregion Calculating Arc Using Points and Bulge

                            // After the arc the walk jumps to the arc's end vertex, whose point
                            // then starts the next straight run.
                            curStartVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr];
                            curVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr];
                            curEndVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr + 1];
                            iVertexCntr++;

                        }//end of if (bulge!=0)
                        fx = (float)(curVertex.Location.dxValue * xScale) + imgPrvw.iOffSetX;
                        fy = (float)(curVertex.Location.dyValue * yScale) + imgPrvw.iOffSetY;
                        Line_point1.Add(fx);
                        Line_point2.Add(fy);

                        Line_point3.Add(fx);
                        Line_point4.Add(fy);

                        // Lookahead for the next step; curEndVertex only moves while a vertex
                        // follows the new curVertex.
                        if (iVertexCntr < curElement.Data.Polyline.VertexList.Count)
                        {
                            curStartVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr - 1];
                            curVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr];
                            if (iVertexCntr < curElement.Data.Polyline.VertexList.Count - 1)
                                curEndVertex = (Utilities.Vertex)curElement.Data.Polyline.VertexList[iVertexCntr + 1];
                        }
                    }//end of While

                }

                catch (Exception)
                {
                }

                // Only a closed outline that met no arc gets the first point again.
                if (iPlineRet == 1)//close flag
                {
                    Line_point1.Add(ini_fx); Line_point2.Add(ini_fy);//add this in another array too
                    Line_point3.Add(preActualX_Axis); Line_point4.Add(preActualY_Axis);
                }
                if (bPreview)
                {
                    if (Line_point1.Count > 1)
                        imgPrvw.DrawPolyLine(layername, Line_point1, Line_point2, iPlineRet, iRGB);
                }
            }
            return iRetValue;

        }//end of make pline
        #endregion

        #region Method To Get angle between 3 points

        /// <summary>
        /// Returns the signed angle in degrees from ray BA to ray BC, using the dot product (argu1)
        /// and cross product (argu2) of the two vectors. Example: A (1, 1), B (0, 0), C (1, 0) give
        /// argu1 1 and argu2 -1, so Atan gives 45 degrees made negative, -45; MakePline negates it
        /// again to 45.
        /// </summary>
        public float CalculateAngle(float ax, float ay, float bx, float by, float cx, float cy)
        {
            //Angle can vary between 0 to +/- 180 degree. Output is in degree

            //Given 3 points A (ax,ay), B(bx, by) and C(cx, cy).
            //Following formula will provide the angle between the line AB to Line BC.

            float dx1, dx2, dy1, dy2, argu1, argu2;
            float ang;

            dx1 = ax - bx;
            dy1 = ay - by;

            dx2 = cx - bx;
            dy2 = cy - by;

            argu1 = dx1 * dx2 + dy1 * dy2;
            argu2 = dx1 * dy2 - dy1 * dx2;


            // A dot product near zero means perpendicular rays and is taken as 90 degrees without
            // dividing by it; a negative dot product folds the Atan result to pi minus it.
            if (Math.Abs(argu1) < 0.0001)
                ang = (float)(Math.PI / 2);
            else
                ang = (float)(Math.Abs(Math.Atan(argu2 / argu1)));

            if (argu1 < 0)
                ang = (float)(Math.PI - ang);

            if (argu2 < 0)
                ang = -ang;

            ang = (float)((ang * 180) / Math.PI);

            return ang;

        }


        #endregion

        #region MakeMline
        /// <summary>
        /// To Draw Multiline
        /// </summary>
        /// <param name="strObjName"></param>
        /// <param name="lInBlock"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int MakeMline(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iRetValue = 0;
            // Each MLINE element is drawn as a polyline offset from the vertex path, with an
            // optional fill between the first and last element.
            int imlinecount = curElement.Data.MLine.iElementCount;
            // Returns 0 without drawing when there are no elements, no vertices, or the first
            // vertex holds fewer element records than iElementCount.
            if (imlinecount <= 0 || curElement.Data.MLine.MultiLineVertexList.Count == 0
                || imlinecount > ((Utilities.MultiLineVertex)curElement.Data.MLine.MultiLineVertexList[0]).MultiLineElementList.Count)
                return iRetValue;
            ArrayList[] al_ox = new ArrayList[imlinecount];
            ArrayList[] al_oy = new ArrayList[imlinecount];
            ArrayList[] al_nx = new ArrayList[imlinecount];
            ArrayList[] al_ny = new ArrayList[imlinecount];

            ArrayList ax = new ArrayList();
            ArrayList ay = new ArrayList();
            ArrayList bx = new ArrayList();
            ArrayList by = new ArrayList();
            ArrayList MlineStyleElementList = new ArrayList();


            float fx, fy, fdistax, fdistay, fStartX, fStartY;
            float nx, ny, nnx, nny;

            string sMLineStyleName;
            string sLineType;
            int i = 0;
            Utilities.Vector oVector;



            int ivid, ictn;
            int iRGB = 0;
            int iRgbColorFillNo = 0;
            ArrayList sample = new ArrayList();

            sMLineStyleName = curElement.Data.MLine.strStylename;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;


            // Only flag values with bit 1 or bit 2 set are drawn; any other flag returns 0 after
            // the colour lookup.
            int mlineflg = curElement.Data.MLine.iFlag;

            //Initialization of arraylist
            for (ictn = 0; ictn < imlinecount; ictn++)
            {
                al_ox[ictn] = new ArrayList();
                al_oy[ictn] = new ArrayList();
                al_nx[ictn] = new ArrayList();
                al_ny[ictn] = new ArrayList();


            }

            //Getting element lines for prviewing
            if ((mlineflg & 1) == 1 || (mlineflg & 2) == 2)
            {

                //Get x,y locations
                for (ivid = 0; ivid < curElement.Data.MLine.iVerticesCount; ivid++)
                {
                    curMlineVertex = (Utilities.MultiLineVertex)curElement.Data.MLine.MultiLineVertexList[ivid];
                    fx = (float)curMlineVertex.Vertex.dxValue;
                    fy = (float)curMlineVertex.Vertex.dyValue;
                    oVector = curMlineVertex.MiterDirectionVector;


                    for (i = 0; i < imlinecount; i++)
                    {
                        curMlineElement = (Utilities.MultiLineElement)curMlineVertex.MultiLineElementList[i];
                        // Each element point is the vertex plus the preview offset plus miter
                        // vector * dParameter[0] + dParameter[1] on each axis, all multiplied by
                        // the scale. Example: vertex (10, 0), miter (0, 1), dParameter [0.5, 0],
                        // offsets 0, scale 1 give (10, 0.5).
                        nx = (float)((fx + imgPrvw.iOffSetX + (oVector.dxValue * curMlineElement.dParameter[0] + curMlineElement.dParameter[1])) * xScale);
                        ny = (float)((fy + imgPrvw.iOffSetY + (oVector.dyValue * curMlineElement.dParameter[0] + curMlineElement.dParameter[1])) * yScale);

                        al_ox[i].Add(nx);
                        al_oy[i].Add(ny);

                        al_nx[i].Add(nx);
                        al_ny[i].Add(ny);

                    }


                }
                float getx,gety;
                // With bit 2 set each element's lists repeat their first point, closing every
                // element line.
                if ((mlineflg & 2) == 2)
                {
                    for (i = 0; i < imlinecount; i++)
                    {
                        getx= (float)al_ox[i][0];
                        gety=(float) al_oy[i][0];
                        al_ox[i].Add(getx);
                        al_oy[i].Add(gety);

                        getx= (float)al_nx[i][0];
                        gety=(float) al_ny[i][0];
                        al_nx[i].Add(getx);
                        al_ny[i].Add(gety);
                    }
                }

                int mlinergb = iRGB;
                int mlinebrgb = iRGB;

                int iwidth = 0;

                sLineType = curElement.strLineTypeName;
                if (sLineType.Equals("BYLAYER"))
                {
                    sLineType = GetLineType(curElement.strLayerName);
                }


                // The fill outline walks element 0 forward, the last element backward, and returns
                // to the start. Example: 2 elements over 3 vertices give e0[0], e0[1], e0[2],
                // e1[2], e1[1], e1[0], e0[0].
                fStartX = (float)al_ox[0][iwidth];
                fStartY = (float)al_oy[0][iwidth];
                fdistax = (float)al_nx[0][iwidth];
                fdistay = (float)al_ny[0][iwidth];

                fx = fStartX;
                fy = fStartY;
                nnx = fdistax;
                nny = fdistay;

                while (iwidth != al_ox[0].Count)
                {
                    ax.Add(fx);
                    ay.Add(fy);
                    bx.Add(nnx);
                    by.Add(nny);
                    iwidth++;

                    if (iwidth == al_ox[0].Count)
                        break;
                    fx = (float)al_ox[0][iwidth];
                    fy = (float)al_oy[0][iwidth];
                    nnx = (float)al_nx[0][iwidth];
                    nny = (float)al_ny[0][iwidth];

                }

                // iwidth equals the point count after the forward walk, so the first decrement
                // lands on the last point.
                do
                {
                    iwidth--;
                    // ictn still equals imlinecount from the initialisation loop, so ictn - 1 is
                    // the last element.
                    fx = (float)al_ox[ictn - 1][iwidth];
                    fy = (float)al_oy[ictn - 1][iwidth];
                    nnx = (float)al_nx[ictn - 1][iwidth];
                    nny = (float)al_ny[ictn - 1][iwidth];
                    ax.Add(fx);
                    ay.Add(fy);
                    bx.Add(nnx);
                    by.Add(nny);
                }
                while (iwidth != 0);




                ax.Add(fStartX);
                ay.Add(fStartY);
                bx.Add(fdistax);
                by.Add(fdistay);

                // MlineStyleFill returns true only for a style whose fill bit is set, and also
                // fills MlineStyleElementList with the element colours and line types used below.
                if (MlineStyleFill(sMLineStyleName, ref iRgbColorFillNo, ref MlineStyleElementList))
                {
                    if (bPreview == false)
                    {
                        sample.Add(strObjName);
                    }
                    else
                        imgPrvw.DrawSolid(layername, ax, ay, iRgbColorFillNo);
                }



                // curtable is the shared field that MlineStyleFill left on the style entry where
                // its scan stopped.
                if (curtable.Entry.Mlinestyle.iFlag == 1)
                {

                    for (i = 0; i < imlinecount; i++)
                    {

                        // MlineStyleElementList needs at least imlinecount entries here; an
                        // element style coloured COLORLAYER takes the MLINE's own colour chosen
                        // above.
                        if (((Utilities.MlineStyleElement)MlineStyleElementList[i]).iEleColor != COLORLAYER)
                            iRGB = ((Utilities.MlineStyleElement)MlineStyleElementList[i]).iEleRgbColor;

                        else
                            iRGB = mlinergb;

                        sLineType = ((Utilities.MlineStyleElement)MlineStyleElementList[i]).strLineType;

                        if (sLineType.Equals("BYLAYER"))
                        {
                            sLineType = GetLineType(curElement.strLayerName);
                        }

                        imgPrvw.DrawPolyLine(layername, al_ox[i], al_oy[i], 0, iRGB);
                    }
                }

                else
                {

                    for (i = 0; i < imlinecount; i++)
                    {

                        if (((Utilities.MlineStyleElement)MlineStyleElementList[i]).iEleColor != COLORLAYER)
                            iRGB = ((Utilities.MlineStyleElement)MlineStyleElementList[i]).iEleRgbColor;

                        else
                            iRGB = mlinergb;

                        sLineType = ((Utilities.MlineStyleElement)MlineStyleElementList[i]).strLineType;

                        if (sLineType.Equals("BYLAYER"))
                        {
                            sLineType = GetLineType(curElement.strLayerName);
                        }

                        imgPrvw.DrawPolyLine(layername, al_ox[i], al_oy[i], 0, iRGB);
                    }



                }
            }//END OF DRAW


            return iRetValue;


        }//end of MakeMline
        #endregion

        /// <summary>
        /// Looks up the named style in the first MLINESTYLE table: appends its element styles to
        /// MlineElementStyleList and, if bit 1 of its flag is set, returns true with the fill RGB
        /// in lfillrgbcolor. Without that bit the scan goes on, so a later entry with the same name
        /// can still match and append again; returns false when none has the bit.
        /// </summary>
        public bool MlineStyleFill(string mlinestylename, ref int lfillrgbcolor, ref ArrayList MlineElementStyleList)
        {
            bool lflageven = false;
            for (int k = 0; k != listTableNodes.Count;k++ )
            {
                tablescur = listTableNodes[k];
                if (tablescur.strTablename == "MLINESTYLE")
                {
                    int i = 0;
                    for (; i != tablescur.TableEntrySetList.Count; )
                    {

                        curtable = (Utilities.TableEntrySet)tablescur.TableEntrySetList[i++];
                        if (curtable.Entry.Mlinestyle.strStylename == mlinestylename)
                        {

                            MlineElementStyleList.AddRange(curtable.Entry.Mlinestyle.MlineStyleElementList);


                            // A style without the fill bit leaves lfillrgbcolor unchanged.
                            if ((curtable.Entry.Mlinestyle.iFlag & 1) != 1)
                            {
                                continue;
                            }

                            lfillrgbcolor = curtable.Entry.Mlinestyle.iFillRgbColor;
                            lflageven = true;
                            return lflageven;
                        }
                    }

                    break;
                }
            }
            return lflageven;

        }
        #region Make3dLine
        /// <summary>
        /// To Draw 3DLine
        /// </summary>
        /// <param name="strObjName"></param>
        /// <param name="lInBlock"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int Make3dLine(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            // Draws nothing and reports success, so 3DLINE elements count in MakeDrawing's total.
            return 0;

        }//end of Make3dLine
        #endregion
        #region Symbol DrawingFunctions

        #region MakeSymbol

        /// <summary>
        /// Draws an INSERT by finding the block whose first element carries the insert's block name
        /// and passing each following element of that block to DrawObject, with the scales
        /// multiplied by the insert's size factors and lInBlock raised by one so the colour rule
        /// treats them as block members. curElement is saved and restored, so the caller's element
        /// is current again afterwards. Returns -1 if no block has the name, 0 otherwise.
        /// </summary>
        public int MakeSymbol(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iRetValue = 0;

            float fx, fy;
            string str;

            ArrayList allstrObject = new ArrayList();

            double x, y, dXFactor, dYFactor;
            string l;

            //storing current element in temporary element because in case no block parsing is done
            //this doesn't effect the element structure
            Utilities.DXFElement Currentelement = curElement;


            // The insert's X and Y factors are used as absolute values, so mirrored inserts are
            // drawn unmirrored.
            fx = (float)curElement.Data.Insert.InputPoint.dxValue;
            fy = (float)curElement.Data.Insert.InputPoint.dyValue;
            dXFactor = curElement.Data.Insert.dXSizeFactor;
            dYFactor = curElement.Data.Insert.dYSizeFactor;
            str = curElement.Data.Insert.strBlockName;
            // Names rejected by IsValidDrawingBlock return 0 without drawing.
            if (IsValidDrawingBlock(str) == false)
                return iRetValue;
            int i = 0, j = 0;

            // Each block's first element carries the block name; reaching the end without a match
            // restores curElement and returns -1.
            curBlock = listBlockNodes[i];
            curElement = (Utilities.DXFElement)curBlock.ElementNodeList[j];

            while (i != listBlockNodes.Count && str != curElement.Data.Block.strBlockName)
            {
                i++;
                if (i == listBlockNodes.Count)
                {
                    curElement = Currentelement;
                    break;
                }
                curBlock = listBlockNodes[i];
                if (i != listBlockNodes.Count)
                    curElement = (Utilities.DXFElement)curBlock.ElementNodeList[j];
            }


            if (i == listBlockNodes.Count)
            {
                curElement = Currentelement;
                return -1;
            }



            l = layername;

            // Example: xScale 2 with dXSizeFactor -3 gives x = 6.
            x = xScale * Math.Abs(dXFactor);
            y = yScale * Math.Abs(dYFactor);



            // Element 0 is the block header, so drawing starts with element 1.
            j++;
            curElement = (Utilities.DXFElement)curBlock.ElementNodeList[j];



            if (lInBlock == 0)
            {
                allstrObject.Clear();
                strObjName = "";
            }
            // Raised for the duration of the block so the Make methods apply the block colour
            // rule, and lowered again afterwards.
            lInBlock++;


            // Each block element becomes curElement in turn while DrawObject runs.
            while (j != curBlock.ElementNodeList.Count)
            {
                int ret = DrawObject(ref strObjName, lInBlock, x, y, l, fx, fy);

                if (ret == 0)
                { if (strObjName != "")allstrObject.Add(strObjName); }


                j++;
                if (j >= curBlock.ElementNodeList.Count)
                    break;
                curElement = (Utilities.DXFElement)curBlock.ElementNodeList[j];


            }//while

            lInBlock--;

            try
            {
                // Restores the insert element the caller was working on.
                curElement = Currentelement;
                i = curElement.Data.Insert.iAttributesFollow;
            }
            catch (Exception) { }
            curElement = Currentelement;
            return iRetValue;

        }//end of draw symbol

        #endregion

        #region MakeSymbolForPreview

        /// <summary>
        /// Hands an INSERT to imgPrvw.MakeSymbol, which draws the block itself: the current
        /// element, the block list and the table list are placed on the preview before the call,
        /// and the insert's RGB goes in through the matrix. Inserts whose block name fails
        /// IsValidDrawingBlock are skipped; the result is always 0.
        /// </summary>
        public int MakeSymbolForPreview(ref string strObjName, int lInBlock, double xScale, double yScale, string layername, int rgbcol)
        {
            int iRetValue = 0;

            string str;
            int tflag = 0;

            str = curElement.Data.Insert.strBlockName;
            if (IsValidDrawingBlock(str))
            {
                int nfirstblock = 0;

                if (nfirstblock != -1)
                {

                    if (curElement.iColorNumber != 0)
                        rgbcol = curElement.iRgbColorNumber;


                    // The preview reads these shared lists directly rather than receiving copies
                    // through arguments.
                    imgPrvw.curElement = curElement;
                    imgPrvw.listBlockNodes = listBlockNodes;
                    imgPrvw.listTableNodes = listTableNodes;


                    BlockDrawing.MatrixStructure matrix = new BlockDrawing.MatrixStructure();


                    matrix.iRgbColorNumber = curElement.iRgbColorNumber;



                    imgPrvw.MakeSymbol(matrix, lInBlock, xScale, yScale, layername, ref tflag);

                    // Attribute entries gathered by the preview during the call are cleared so the
                    // next insert starts with none.
                    if (imgPrvw.bAttribpresent)
                    { imgPrvw.attribList.Clear(); imgPrvw.bAttribpresent = false; }

                    int n, m;
                    n = 0; m = 0;

                    Utilities.BlockNode curBlockNode = listBlockNodes[n];
                    Utilities.DXFElement curBlockElement = (Utilities.DXFElement)curBlockNode.ElementNodeList[m];
                    while (n != imgPrvw.listBlockNodes.Count && str != curBlockElement.Data.Block.strBlockName)
                    {
                        curBlockNode = imgPrvw.listBlockNodes[n];
                        if (n != listBlockNodes.Count)
                            curBlockElement = (Utilities.DXFElement)curBlockNode.ElementNodeList[m];
                        n++;
                    }
                    curBlockElement = (Utilities.DXFElement)curBlockNode.ElementNodeList[0];

                }
            }

            return iRetValue;
        }

        #endregion

        #endregion



        #region MakeArc
        /// <summary>
        /// To Draw Arc
        /// </summary>
        /// <param name="strObjName"></param>
        /// <param name="lInBlock"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int MakeArc(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iRetValue = 0;

            float cx, cy, angle1, angle2;

            ArrayList Line_point1 = new ArrayList();
            ArrayList Line_point2 = new ArrayList();

            ArrayList Line_point3 = new ArrayList();
            ArrayList Line_point4 = new ArrayList();

            ArrayList Line_point5 = new ArrayList();
            ArrayList Line_point6 = new ArrayList();

            ArrayList Line_point7 = new ArrayList();
            ArrayList Line_point8 = new ArrayList();

            ArrayList Line_point9 = new ArrayList();
            ArrayList Line_point10 = new ArrayList();

            ArrayList Line_point11 = new ArrayList();
            ArrayList Line_point12 = new ArrayList();

            ArrayList Line_point13 = new ArrayList();
            ArrayList Line_point14 = new ArrayList();

            ArrayList Arc_point = new ArrayList();
            string sLineType;
            float dx;
            int iRGB = 0;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;

            // Center and radius are scaled like a circle, the radius by xScale only; start and end
            // angles are passed in degrees as stored.
            cx = (float)(curElement.Data.Arc.Center.dxValue * xScale);
            cy = (float)(curElement.Data.Arc.Center.dyValue * yScale);

            dx = (float)(curElement.Data.Arc.dRadius * xScale);

            angle1 = (float)curElement.Data.Arc.dStartAngle;
            angle2 = (float)curElement.Data.Arc.dEndAngle;

            sLineType = curElement.strLineTypeName;

            // Math.Atan(1) * 4 is pi, used to turn degrees into radians.
            double arcconst = Math.Atan(1) * 4;


            if (sLineType.Equals("BYLAYER"))
            {
                sLineType = GetLineType(curElement.strLayerName);
            }
            if (bPreview)
            {
                // DrawArc receives the offset center, the scaled radius and the two stored angles.
                imgPrvw.DrawArc(curElement.strLayerName, cx + imgPrvw.iOffSetX, cy + imgPrvw.iOffSetY, dx, angle1, angle2, iRGB);
            }
            else
            {
                // computes the tangents //
                while (angle1 != angle2)
                {
                    if (angle1 >= 270 && angle2 < 360 && angle2 > angle1)
                    {

                        for (double a = angle1; a <= angle2; a = a + 0.02)
                        {
                            float xX = (int)(cx + dx * (Math.Cos(a * arcconst / 180)) + 0.5);
                            float yY = (int)(cy + dx * (Math.Sin(a * arcconst / 180)) + 0.5);
                            xX = (int)(xX * xScale);
                            yY = (int)(yY * yScale);
                            Line_point1.Add(xX);
                            Line_point2.Add(yY);
                        }
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = angle2;
                    }

                    else if (angle1 > 270 && angle2 < 360 && angle2 < angle1)
                    {
                        for (double a = angle1; a <= 360; a = a + 0.02)
                        {
                            float xX = (int)(cx + dx * (Math.Cos(a * arcconst / 180)) + 0.5);
                            float yY = (int)(cy + dx * (Math.Sin(a * arcconst / 180)) + 0.5);
                            xX = (int)(xX * xScale);
                            yY = (int)(yY * yScale);
                            Line_point5.Add(xX);
                            Line_point6.Add(yY);
                        }
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 0;
                    }
                    else if (angle1 == 270 && angle2 < angle1)

                    {

                        float fXendX = (float)(cx + dx * (Math.Cos(arcconst * 0 / 180))); float fXendY = (float)(cy + dx * (Math.Sin(arcconst * 0 / 180)));
                        float fXstartX = (float)(cx + dx * (Math.Cos(arcconst * angle1 / 180))); float fXstartY = (float)(cy + dx * (Math.Sin(arcconst * angle1 / 180)));

                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 0;
                    }

                    else if (angle1 >= 270 && angle2 > 0)
                    {

                        float endX = (float)(cx + dx * (Math.Cos(arcconst * 0 / 180))); float endY = (float)(cy + dx * (Math.Sin(arcconst * 0 / 180)));
                        float startX = (float)(cx + dx * (Math.Cos(arcconst * angle1 / 180))); float startY = (float)(cy + dx * (Math.Sin(arcconst * angle1 / 180)));

                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 0;
                    }
                    else
                    if (angle1 >= 180 && angle2 < 270 && angle2 > angle1)
                    {
                        for (double a = angle1; a <= angle2; a = a + 0.02)
                        {
                            float xX = (int)(cx + dx * (Math.Cos(a * arcconst / 180)) + 0.5);
                            float yY = (int)(cy + dx * (Math.Sin(a * arcconst / 180)) + 0.5);
                            xX = (int)(xX * xScale);
                            yY = (int)(yY * yScale);
                            Line_point7.Add(xX);
                            Line_point8.Add(yY);
                        }
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = angle2;
                    }
                    else if (angle1 > 180 && angle2 < 270 && angle2 < angle1)
                    {
                        for (double a = angle1; a <= 270; a = a + 0.02)
                        {
                            float xX = (int)(cx + dx * (Math.Cos(a * arcconst / 180)) + 0.5);
                            float yY = (int)(cy + dx * (Math.Sin(a * arcconst / 180)) + 0.5);
                            xX = (int)(xX * xScale);
                            yY = (int)(yY * yScale);
                            Line_point9.Add(xX);
                            Line_point10.Add(yY);
                        }
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 270;
                    }
                    else if (angle1 == 180 && angle2 < angle1)
                    {
                        float fXendX = (float)(cx + dx * (Math.Cos(arcconst * 270 / 180))); float fXendY = (float)(cy + dx * (Math.Sin(arcconst * 270 / 180)));
                        float fXstartX = (float)(cx + dx * (Math.Cos(arcconst * angle1 / 180))); float fXstartY = (float)(cy + dx * (Math.Sin(arcconst * angle1 / 180)));

                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 270;

                    }
                    else if (angle1 >= 180 && angle2 >= 270)
                    {
                        float fXendX = (float)(cx + dx * (Math.Cos(arcconst * 270 / 180))); float fXendY = (float)(cy + dx * (Math.Sin(arcconst * 270 / 180)));
                        float fXstartX = (float)(cx + dx * (Math.Cos(arcconst * angle1 / 180))); float fXstartY = (float)(cy + dx * (Math.Sin(arcconst * angle1 / 180)));

                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 270;
                    }
                    else if (angle1 >= 90 && angle2 < 180 && angle2 > angle1)
                    {
                        for (double a = angle1; a <= angle2; a = a + 0.02)
                        {
                            float xX = (int)(cx + dx * (Math.Cos(a * arcconst / 180)) + 0.5);
                            float yY = (int)(cy + dx * (Math.Sin(a * arcconst / 180)) + 0.5);
                            xX = (int)(xX * xScale);
                            yY = (int)(yY * yScale);
                            Line_point3.Add(xX);
                            Line_point4.Add(yY);
                        }
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = angle2;
                    }
                    else if (angle1 > 90 && angle2 < 180 && angle2 < angle1)
                    {
                        for (double a = angle1; a <= 180; a = a + 0.02)
                        {
                            float xX = (int)(cx + dx * (Math.Cos(a * arcconst / 180)) + 0.5);
                            float yY = (int)(cy + dx * (Math.Sin(a * arcconst / 180)) + 0.5);
                            xX = (int)(xX * xScale);
                            yY = (int)(yY * yScale);
                            Line_point11.Add(xX);
                            Line_point12.Add(yY);
                        }
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 180;
                    }
                    else if (angle1 == 90 && angle2 < angle1)
                    {
                        float fXendX = (float)(cx + dx * (Math.Cos(arcconst * 180 / 180))); float fXendY = (float)(cy + dx * (Math.Sin(arcconst * 180 / 180)));
                        float fXstartX = (float)(cx + dx * (Math.Cos(arcconst * angle1 / 180))); float fXstartY = (float)(cy + dx * (Math.Sin(arcconst * angle1 / 180)));

                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 180;

                    }
                    else if (angle1 >= 90 && angle2 >= 180)
                    {
                        float fXendX = (float)(cx + dx * (Math.Cos(arcconst * 180 / 180))); float fXendY = (float)(cy + dx * (Math.Sin(arcconst * 180 / 180)));
                        float fXstartX = (float)(cx + dx * (Math.Cos(arcconst * angle1 / 180))); float fXstartY = (float)(cy + dx * (Math.Sin(arcconst * angle1 / 180)));

                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 180;
                    }
                    else
                    if (angle1 >= 0 && angle2 < 90 && angle2 > angle1)
                    {
                        for (double a = angle1; a <= angle2; a = a + 0.02)
                        {
                            float xX = (int)(cx + dx * (Math.Cos(a * arcconst / 180)) + 0.5);
                            float yY = (int)(cy + dx * (Math.Sin(a * arcconst / 180)) + 0.5);
                            xX = (int)(xX * xScale);
                            yY = (int)(yY * yScale);
                            Line_point13.Add(xX);
                            Line_point14.Add(yY);
                        }
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = angle2;
                    }
                    else if (angle1 > 0 && angle2 < 90 && angle2 < angle1)
                    {
                        for (double a = angle1; a <= 90; a = a + 0.02)
                        {
                            float xX = (int)(cx + dx * (Math.Cos(a * arcconst / 180)) + 0.5);
                            float yY = (int)(cy + dx * (Math.Sin(a * arcconst / 180)) + 0.5);
                            xX = (int)(xX * xScale);
                            yY = (int)(yY * yScale);
                            Line_point7.Add(xX);
                            Line_point8.Add(yY);
                        }
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 90;
                    }
                    else if (angle1 == 0 && angle2 < angle1)
                    {
                        float fXendX = (float)(cx + dx * (Math.Cos(arcconst * 90 / 180))); float fXendY = (float)(cy + dx * (Math.Sin(arcconst * 90 / 180)));
                        float fXstartX = (float)(cx + dx * (Math.Cos(arcconst * angle1 / 180))); float fXstartY = (float)(cy + dx * (Math.Sin(arcconst * angle1 / 180)));
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 90;
                    }
                    else if (angle1 >= 0 && angle2 >= 90)
                    {
                        float fXendX = (float)(cx + dx * (Math.Cos(arcconst * 90 / 180))); float fXendY = (float)(cy + dx * (Math.Sin(arcconst * 90 / 180)));
                        float fXstartX = (float)(cx + dx * (Math.Cos(arcconst * angle1 / 180))); float fXstartY = (float)(cy + dx * (Math.Sin(arcconst * angle1 / 180)));
                        string ends = "";
                        Arc_point.Add(ends);
                        angle1 = 90;

                    }
                }
            }

            return iRetValue;
        }//end of make arc 


        #endregion

        #region Function to get style for the objects having style table
        /// <summary>
        /// To Get Style Table Attributes
        /// </summary>
        /// <param name="textslant"></param>
        /// <param name="textwidth"></param>
        /// <param name="direction"></param>
        /// <param name="fontset"></param>
        /// <param name="textstyle"></param>
        /// <returns></returns>
        public int GetStyleAttribute(ref double textslant, ref double textwidth, ref int direction, ref string fontset, string textstyle)
        {
            bool bFlag = false;

            // Finds the first STYLE table; when there is none the ref arguments keep their
            // incoming values.
            for (int ictn = 0; ictn < listTableNodes.Count;ictn++)
            {
                tablescur = listTableNodes[ictn];
                if (tablescur.strTablename == "STYLE")
                {
                    bFlag = true;
                    break;
                }
            }

            if (bFlag)
            {
                for (int j = 0; j < tablescur.TableEntrySetList.Count; j++)
                {
                    curtable = (Utilities.TableEntrySet)(tablescur.TableEntrySetList[j]);
                    // Style names match regardless of case, so Standard matches STANDARD; the
                    // first match fills width factor, slant, flags and font set.
                    if (curtable.Entry.Style.strTablename.ToUpper() == textstyle.ToUpper())
                    {
                        textwidth = curtable.Entry.Style.dWidthFactor;
                        textslant = curtable.Entry.Style.dSlantAngle;
                        direction = curtable.Entry.Style.iTabEntryFlgs;
                        fontset = curtable.Entry.Style.strFontset;
                        break;
                    }
                }//end of for
            }//end of if bflag
            // Always returns 0, whether or not a style matched.
            return 0;
        }//end of get style
        #endregion

        #region Function to Get Text Attribute
        /// <summary>
        /// To get Text Attributes
        /// </summary>
        /// <param name="color"></param>
        /// <param name="textangle"></param>
        /// <param name="textheight"></param>
        /// <param name="textwidth"></param>
        /// <param name="textslant"></param>
        /// <param name="fZoomFactor"></param>
        /// <returns></returns>
        public int GetTextAttribute(ref int color, ref double textangle, ref double textheight, ref double textwidth, ref double textslant, double fZoomFactor)
        {

            color = curElement.iRgbColorNumber;
            textangle = curElement.Data.Text.dTurnangle;
            // MakeVecText passes xScale as fZoomFactor, so the height scales with x only.
            textheight = curElement.Data.Text.dHeight * fZoomFactor;
            textwidth = textwidth * curElement.Data.Text.dRelXFactor * fZoomFactor;
            textslant = curElement.Data.Text.dSlantAngle;
            return 0;

        }//end of GetTextAttribute

        /// <summary>
        /// To Get Multiline Text Attribute
        /// </summary>
        /// <param name="color"></param>
        /// <param name="textangle"></param>
        /// <param name="textheight"></param>
        /// <param name="textwidth"></param>
        /// <param name="textslant"></param>
        /// <param name="fZoomFactor"></param>
        /// <returns></returns>
        public int GetMultilineTextAttribute(ref int color, ref double textangle, ref double textheight, ref double textwidth, ref double textslant, double fZoomFactor)
        {

            color = curElement.iRgbColorNumber;
            textangle = curElement.Data.MText.dTurnAngle;
            textheight = curElement.Data.MText.dHeight * fZoomFactor;
            // Width uses dRefRectWidth: style width 1, dRefRectWidth 40 and scale 0.5 give 20.
            textwidth = textwidth * curElement.Data.MText.dRefRectWidth * fZoomFactor;
            textslant = curElement.Data.MText.dSlantAngle;
            return 0;

        }//end of GetMultilineTextAttribute

        #endregion

        /// <summary>
        /// To Get Color
        /// </summary>
        /// <param name="colnumber"></param>
        /// <param name="layername"></param>
        /// <returns></returns>
        public int GetColor(int colnumber, string layername)
        {
            // For COLORLAYER, returns the RGB of the LAYER entry whose name equals the current
            // element's layer; the layername argument is not compared. For 0 it returns the RGB of
            // curBlock's first element, and any other number, or no matching layer, gives 0.
            if (colnumber == COLORLAYER)
            {
                bool bFlag = false;

                for (int ictn = 0; ictn < listTableNodes.Count; ictn++)
                {
                    tablescur = listTableNodes[ictn];
                    if (tablescur.strTablename == "LAYER")
                    {
                        bFlag = true;
                        break;
                    }
                }

                if (bFlag)
                {
                    for (int i = 0; i < tablescur.TableEntrySetList.Count; i++)
                    {
                        curtable = (Utilities.TableEntrySet)(tablescur.TableEntrySetList[i]);
                        if (curtable.Entry.Layer.strTablename == curElement.strLayerName)
                        {
                            colnumber = curtable.Entry.Layer.iColorNumber;
                            return curtable.Entry.Layer.iRgbColorNumber;
                        }//endif
                    }//end of for
                }//endif bFound
            }
            else if (colnumber == 0)
            {
                colnumber = ((Utilities.DXFElement)curBlock.ElementNodeList[0]).iColorNumber;
                return ((Utilities.DXFElement)curBlock.ElementNodeList[0]).iRgbColorNumber;
            }
            return 0;
        }

        #region Make Attdef

        public int MakeAttdef(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
        {
            int iRetValue = 0;

            double dHeight = 1;
            double dAngle = 0;
            double dWidth = 0;
            double dSlant = 0;
            string strText = "";
            string strFontName = "";
            string sLineType = "";
            int direction = 0;
            float fx, fy;
            // The style lookup supplies width factor and font set; the ATTDEF's own values replace
            // most of it below.
            strFontName = curElement.Data.Attdef.strTextStyle;

            //Fetch Style attributes
            this.GetStyleAttribute(ref dSlant, ref dWidth, ref direction, ref sLineType, strFontName);

            // Rotation, height, width factor and oblique angle come from the ATTDEF itself; height
            // and position are not multiplied by xScale or yScale.
            dAngle = curElement.Data.Attdef.dRotationAngle;
            dHeight = curElement.Data.Attdef.dHeight;
            dWidth = dWidth * curElement.Data.Attdef.dRelXFactor;
            dSlant = curElement.Data.Attdef.dObliqueAngle;


            int iRGB = 0;

            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != BlockDrawing.COLORBLOCK)
                iRGB = curElement.iRgbColorNumber;

            else if ((lInBlock > 0) && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == BlockDrawing.COLORBLOCK))
                iRGB = GetColor(COLORLAYER, layername);

            else
                iRGB = curElement.iRgbColorNumber;

            // The tag string is what gets drawn; an empty tag returns -1.
            strText = curElement.Data.Attdef.strTagString;
            layername = curElement.strLayerName;
            if (strText == "")
                return -1;
            fx = (float)curElement.Data.Attdef.Position.dxValue;
            fy = (float)curElement.Data.Attdef.Position.dyValue;

            const float YTWEAK = (float)(1);
            // Raised by one text height, as in MakeVecText.
            fy += (float)(YTWEAK * dHeight);
            if (bPreview)
            {
                imgPrvw.DrawString(layername, fx + imgPrvw.iOffSetX, fy + imgPrvw.iOffSetY, (float)dWidth, (float)dHeight, (float)dHeight, iRGB, strText, (float)dAngle, sLineType);
            }


            return iRetValue;

        }//end of MakeAttdef 
        #endregion

        #region Get Linetype

        /// <summary>
        /// Returns the line type of the LAYER entry whose name equals the current element's layer,
        /// or an empty string when there is no LAYER table or no match; the layername argument is
        /// not compared.
        /// </summary>
        public string GetLineType(string layername)
        {
            bool bFlag = false;

            for (int ictn = 0; ictn < listTableNodes.Count; ictn++)
            {
                tablescur = listTableNodes[ictn];
                if (tablescur.strTablename == "LAYER")
                {
                    bFlag = true;
                    break;
                }
            }

            if (bFlag)
            {
                for (int j = 0; j < tablescur.TableEntrySetList.Count; j++)
                {
                    curtable = (Utilities.TableEntrySet)(tablescur.TableEntrySetList[j]);
                    if (curtable.Entry.Layer.strTablename == curElement.strLayerName)
                    {
                        return curtable.Entry.Layer.strLineType;
                    }//end of if
                }//end of for
            }//end of if search Table.

            return "";
        }//getlineype

        #endregion

        #endregion

        #region Structure to Store each layers in the Drawing

        /// <summary>
        /// One layer's preview objects as returned by GetLayersInfo: its name, the Graphics, Bitmap
        /// and GraphicsPath the preview drew it into, its colour, and a status flag that
        /// CreateLayerList sets true.
        /// </summary>
        public struct LayerListInfo
        {
            #region Structure To Store Layers
            public string Layername;
            public Graphics Graphicsobject;

            public System.Drawing.Drawing2D.GraphicsPath GraphicsPathobject;
            public Bitmap BitmapObject;
            public Color LayerColor;
            public bool status;

            #endregion
        }


        #endregion

        /// <summary>
        /// To Get Drawing Unit
        /// </summary>
        /// <returns></returns>
        private string GetDrawingUnit()
        {
            // Turns the parser's m_iDrawingUnit into the matching Units member name, for example
            // the value of Units.METERS gives METERS; UNITLESS and any value without a case give
            // an empty string.
            string sDrawingUnit = string.Empty;

            switch (this.m_iDrawingUnit)
            {
                case (int)Utilities.Units.UNITLESS:
                    sDrawingUnit = string.Empty;
                    break;

                case (int)Utilities.Units.INCHES:
                    sDrawingUnit = Utilities.Units.INCHES.ToString();
                    break;

                case (int)Utilities.Units.FEET:
                    sDrawingUnit = Utilities.Units.FEET.ToString();
                    break;

                case (int)Utilities.Units.MILES:
                    sDrawingUnit = Utilities.Units.MILES.ToString();
                    break;

                case (int)Utilities.Units.MILLIMETERS:
                    sDrawingUnit = Utilities.Units.MILLIMETERS.ToString();
                    break;

                case (int)Utilities.Units.CENTIMETERS:
                    sDrawingUnit = Utilities.Units.CENTIMETERS.ToString();
                    break;

                case (int)Utilities.Units.METERS:
                    sDrawingUnit = Utilities.Units.METERS.ToString();
                    break;

                case (int)Utilities.Units.KILOMETERS:
                    sDrawingUnit = Utilities.Units.KILOMETERS.ToString();
                    break;

                case (int)Utilities.Units.MICROINCHES:
                    sDrawingUnit = Utilities.Units.MICROINCHES.ToString();
                    break;

                case (int)Utilities.Units.MILS:
                    sDrawingUnit = Utilities.Units.MILS.ToString();
                    break;

                case (int)Utilities.Units.YARDS:
                    sDrawingUnit = Utilities.Units.YARDS.ToString();
                    break;

                case (int)Utilities.Units.ANGSTROMS:
                    sDrawingUnit = Utilities.Units.ANGSTROMS.ToString();
                    break;

                case (int)Utilities.Units.NANOMETERS:
                    sDrawingUnit = Utilities.Units.NANOMETERS.ToString();
                    break;

                case (int)Utilities.Units.MICRONS:
                    sDrawingUnit = Utilities.Units.MICRONS.ToString();
                    break;

                case (int)Utilities.Units.DECIMETERS:
                    sDrawingUnit = Utilities.Units.DECIMETERS.ToString();
                    break;

                case (int)Utilities.Units.DECAMETERS:
                    sDrawingUnit = Utilities.Units.DECAMETERS.ToString();
                    break;

                case (int)Utilities.Units.HECTOMETERS:
                    sDrawingUnit = Utilities.Units.HECTOMETERS.ToString();
                    break;

                case (int)Utilities.Units.GIGAMETERS:
                    sDrawingUnit = Utilities.Units.GIGAMETERS.ToString();
                    break;

                case (int)Utilities.Units.ASTRONOMICAL_UNITS:
                    sDrawingUnit = Utilities.Units.ASTRONOMICAL_UNITS.ToString();
                    break;

                case (int)Utilities.Units.LIGHT_YEARS:
                    sDrawingUnit = Utilities.Units.LIGHT_YEARS.ToString();
                    break;

                case (int)Utilities.Units.PARSECS:
                    sDrawingUnit = Utilities.Units.PARSECS.ToString();
                    break;
            }

            return sDrawingUnit;
        }


        #region Getting Graphics Path for Entire Drawing for ReDrawing

        private IList<Utilities.GraphicsPathObject> GetGraphicsPath()
        {
            // Builds one path object per layer canvas in the current preview, so MakeDrawing must
            // have run first.
            IList<Utilities.GraphicsPathObject> oilGraphicsPath = new List<Utilities.GraphicsPathObject>();
            Utilities.GraphicsPathObject oGraphicsPathObject;


            foreach (ImageDrawing.LayerNameInfoList oLayerInfo in imgPrvw.GraphicsObjectList)
            {
                oGraphicsPathObject = new Utilities.GraphicsPathObject();
                // Each entry gets a new Pen in the layer colour and a clone of the layer's path,
                // so changing the returned path leaves the preview's own path as it was.
                oGraphicsPathObject.pen = new Pen(oLayerInfo.colLayerColor);
                oGraphicsPathObject.gp = (GraphicsPath)oLayerInfo.graphicsPathObject.Clone();
                oGraphicsPathObject.layerName = oLayerInfo.strLayername;
                oGraphicsPathObject.layerStatus = GetLayerStatus(oLayerInfo.strLayername);

                oilGraphicsPath.Add(oGraphicsPathObject);
            }

            return oilGraphicsPath;
        }

        private bool GetLayerStatus(string sLayerName)
        {
            bool status = false;
            // Scans every layer; an unknown name gives false.
            foreach (Utilities.Layers olayers in this.listLayers)
            {
                if (olayers.sLayerName.ToString().Equals(sLayerName))
                {
                    status = olayers.bStatus;

                }
            }

            return status;
        }


        #endregion

        #region Translating the Viewable Area For Transactions

        /// <summary>
        /// To Translate the Viewable Area For Zooming and Panning
        /// </summary>
        /// <param name="ViewableAreaCoord">ViewableAreaCoordinates from UI</param>
        /// <returns>Translated Viewable Area Coordinates</returns>
        private Utilities.Coordinate GetViewableAreaCoordinates(Utilities.Coordinate ViewableAreaCoord)
        {

            Utilities.Coordinate TranslatedViewableAreaCoord;
            TranslatedViewableAreaCoord = new Utilities.Coordinate();

            // Divides each coordinate by AutoScaleFactor to return to drawing-sized pixels, then
            // measures y down from iHeight. Example: factor 0.5, iHeight 500, dyMinValue 100 gives
            // 200, then 500 - 200 = 300. With a factor of 0 the result stays a default Coordinate.
            if (this.AutoScaleFactor != 0)
            {
                TranslatedViewableAreaCoord.dxMaxValue = ViewableAreaCoord.dxMaxValue / this.AutoScaleFactor;
                TranslatedViewableAreaCoord.dxMinValue = ViewableAreaCoord.dxMinValue / this.AutoScaleFactor;


                TranslatedViewableAreaCoord.dyMaxValue = ViewableAreaCoord.dyMaxValue / this.AutoScaleFactor;
                TranslatedViewableAreaCoord.dyMinValue = ViewableAreaCoord.dyMinValue / this.AutoScaleFactor;

                // Measuring from iHeight reverses y order: with the example above, dyMaxValue 400
                // becomes 800 and then -300, below the new minimum of 300.
                TranslatedViewableAreaCoord.dyMinValue = iHeight - TranslatedViewableAreaCoord.dyMinValue;

                TranslatedViewableAreaCoord.dyMaxValue = iHeight - TranslatedViewableAreaCoord.dyMaxValue;

            }

            return TranslatedViewableAreaCoord;
        }

        #endregion

        #region ICADReader Members

        /// <summary>
        /// Total extents from the parser, set in SetDrawingDimensions; TotalDimension returns the
        /// same value.
        /// </summary>
        Utilities.Dimension coordinates;

        public Utilities.Dimension Coordinates
        {
            get { return this.coordinates; }
        }

        /// <summary>
        /// Drawing extents from the parser, also returned by DrawingDimension.
        /// </summary>
        Utilities.Dimension viewableRectSize;

        public Utilities.Dimension ViwableRectSize
        {
            get { return this.viewableRectSize; }
        }

        /// <summary>
        /// Unit name from GetDrawingUnit; empty until a parse succeeds.
        /// </summary>
        string sDrawingUnit = string.Empty;

        public string DrawingUnit
        {
            get { return this.sDrawingUnit; }
        }

        /// <summary>
        /// Scaled drawing height and width in pixels from SetDrawingDimensions.
        /// </summary>
        int iHeight = 0;

        public int Height
        {
            get { return this.iHeight; }
        }

        int iWidth = 0;

        public int Width
        {
            get { return this.iWidth; }
        }


        /// <summary>
        /// Redraws the whole drawing into a new preview at zoom 1, using whatever layer filter
        /// sLayers holds, and returns per-layer path copies; after a failed parse the list is
        /// empty.
        /// </summary>
        public IList<Utilities.GraphicsPathObject> GetDrawingObject(float fZoomFactor)
        {
            IList<Utilities.GraphicsPathObject> ilGraphicsPath;

            if (this.bIsParseSuccess)
            {
                this.MakeDrawing(1);
                this.UpdateElementCount();
                this.imgPrvw.bImagePreviewSection = false;
                ilGraphicsPath = this.GetGraphicsPath();
            }
            else
            {
                ilGraphicsPath = new List<Utilities.GraphicsPathObject>();
            }

            return ilGraphicsPath;
        }

        /// <summary>
        /// Gets Drawing Object For the Selected Layer
        /// </summary>
        public IList<Utilities.GraphicsPathObject> GetDrawingObject(float fZoomFactor, string[] listSelectedLayers)
        {
            IList<Utilities.GraphicsPathObject> ilGraphicsPath;

            // A null layer list returns an empty result rather than drawing every layer.
            if (this.bIsParseSuccess == true && listSelectedLayers != null)
            {
                if (this.imgPrvw != null)
                    this.imgPrvw.bImagePreviewSection = true;
                // The filter stays in sLayers, so later calls to the one-argument overload draw
                // only these layers as well.
                this.sLayers = listSelectedLayers;
                this.MakeDrawing(1);
                this.UpdateElementCount();
                this.imgPrvw.bImagePreviewSection = false;
                ilGraphicsPath = this.GetGraphicsPath();
            }
            else
            {
                ilGraphicsPath = new List<Utilities.GraphicsPathObject>();
            }

            return ilGraphicsPath;
        }

        #endregion

        #region ICADReader Members

        /// <summary>
        /// Set true by Generator or GeneratorForImage only after a parse with elements; the
        /// constructors that check the generator result can force it false.
        /// </summary>
        bool bIsParseSuccess = false;

        public bool IsParseSuccess
        {
            get { return this.bIsParseSuccess; }
        }

        #endregion

        /// <summary>
        /// Same list object as listLayers once AddLayerInfo has run, and null before that.
        /// </summary>
        IList<Utilities.Layers> listLayerStructure;

        #region ICADReader Members

        IList<Utilities.Layers> ICADReader.LayerStructure
        {
            get { return this.listLayerStructure; }
        }

        #endregion

        #region ICADReader Members
        Utilities.Dimension totalDimension;
        Utilities.Dimension drawingDimension;


        public Utilities.Dimension TotalDimension
        {
            get { return this.totalDimension; }
        }

        public Utilities.Dimension DrawingDimension
        {
            get { return this.drawingDimension; }
        }

        /// <summary>
        /// Ratio from GetScaleFactor that maps drawing units to pixels; 0 until
        /// SetDrawingDimensions runs.
        /// </summary>
        double _AutoScaleFactor = 0.0;

        public double AutoScaleFactor
        {
            get
            {
                return _AutoScaleFactor;
            }
            set
            {
                _AutoScaleFactor = value;
            }
        }

        /// <summary>
        /// Set by Generator to the parser's own element list.
        /// </summary>
        IList<Utilities.DXFElement> _ListElementCollection;

        public IList<Utilities.DXFElement> ListElementCollection
        {
            get
            {
                return _ListElementCollection;
            }

            set
            {
                _ListElementCollection = value;
            }

        }

        /// <summary>
        /// Holds the header copy made in Generator, which outlives the clearing of the parser's
        /// list.
        /// </summary>
        IList<Utilities.HeaderNode> _ListHeaderNodesCollection;

        public IList<Utilities.HeaderNode> ListHeaderNodesCollection
        {
            get
            {
                return _ListHeaderNodesCollection;
            }

            set
            {
                _ListHeaderNodesCollection = value;
            }
        }

        IList<Utilities.TableNode> _ListTableNodesCollection;

        public IList<Utilities.TableNode> ListTableNodesCollection
        {
            get
            {
                return _ListTableNodesCollection;
            }

            set
            {
                _ListTableNodesCollection = value;
            }
        }

        IList<Utilities.BlockNode> _ListBlockNodesCollection;

        public IList<Utilities.BlockNode> ListBlockNodesCollection
        {
            get
            {
                return _ListBlockNodesCollection;
            }

            set
            {
                _ListBlockNodesCollection = value;
            }
        }

        #endregion

        #region ShapeDrawn Event
        /// <summary>
        /// Raised through ShapeDrawnHandler for each shape the preview reports while MakeDrawing
        /// draws.
        /// </summary>
        public event DrawShapeHandler ShapeDrawn;
        #endregion

        /// <summary>
        /// Rebuilds LayerList from the current preview and returns it; needs a drawing made by
        /// GetDrawingObject or by the image constructors.
        /// </summary>
        public ArrayList GetLayersInfo()
        {
            this.CreateLayerList();
            return LayerList;
        }

    }//endofclass.

}//endofnamespace

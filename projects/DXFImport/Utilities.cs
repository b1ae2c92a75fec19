/*
 * Declares the serializable data model for DXF content as types nested in Utilities: header
 * variables, table entries, drawing entities, blocks, layers and geometry helpers. Most entity and
 * table shapes are structs of plain fields. DXFElement.ElementUnion and TableEntryElement hold one
 * member per kind side by side, not overlapping, so each element or entry carries room for every
 * kind. The code that reads them has to pick the right member. The class types set their defaults
 * and create their lists in their constructors. One static field, oDXFSize, holds a single size
 * for the whole application.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DXFImport
{
    /// <summary>
    /// The attribute covers only the Utilities class itself. That is why each nested type carries
    /// its own SerializableAttribute.
    /// </summary>
    [SerializableAttribute()]
    public class Utilities
    {
        [SerializableAttribute()]
        public enum Units
        {
            /// <summary>
            /// UNITLESS is pinned to -1, so the rest count up from zero: INCHES is 0, FEET 1,
            /// METERS 5 and PARSECS 19. Casting an integer outside -1..19 to Units gives an unnamed
            /// value, not an exception.
            /// </summary>
            UNITLESS = -1,
            INCHES,
            FEET,
            MILES,
            MILLIMETERS,
            CENTIMETERS,
            METERS,
            KILOMETERS,
            MICROINCHES,
            MILS,
            YARDS,
            ANGSTROMS,
            NANOMETERS,
            MICRONS,
            DECIMETERS,
            DECAMETERS,
            HECTOMETERS,
            GIGAMETERS,
            ASTRONOMICAL_UNITS,
            LIGHT_YEARS,
            PARSECS
        }
        [SerializableAttribute()]
        public class Constants
        {
            /// <summary>
            /// These are DXF header variable names, including the leading $: $LIMMIN and $LIMMAX
            /// are the drawing limits, $EXTMIN and $EXTMAX the drawing extents, and $INSUNITS the
            /// insertion units code.
            /// </summary>
            public const string LIMMIN = "$LIMMIN";
            public const string LIMMAX = "$LIMMAX";
            public const string EXTMIN = "$EXTMIN";
            public const string EXTMAX = "$EXTMAX";
            public const string INSUNITS = "$INSUNITS";
            /// <summary>
            /// Const members are implicitly static, so an instance carries no data. Reach the names
            /// through the type, as in Utilities.Constants.EXTMIN.
            /// </summary>
            public Constants()
            {
            }
        }
        [SerializableAttribute()]
        public class HeaderNode
        {
            /// <summary>
            /// Holds the header variable name, such as one of the Constants values. Data holds its
            /// value.
            /// </summary>
            public string strVarName;
            public DataUnion Data;
            public HeaderNode()
            {
                strVarName = "";
                // Data is a struct field, so this assignment writes into the node's own Data in
                // place. Its numbers and Coordinates stay zero.
                Data.strName = "";
            }

            /// <summary>
            /// The members are separate fields laid out one after another, not overlapping. Setting
            /// one leaves the others unchanged, and nothing in the struct records which member
            /// holds the value.
            /// </summary>
            public struct DataUnion
            {
                public double dRealValue;
                public int iIntValue;
                public Coordinate Coordinates;
                public string strName;
                public int iDrawingUnit;
            }
        }

        [SerializableAttribute()]
        public struct Vector
        {
            /// <summary>
            /// Unlike Coordinate, Vector has only x, y and z. It is used below for the edge, miter
            /// and extrusion directions.
            /// </summary>
            public double dxValue;
            public double dyValue;
            public double dZvalue;
        }

        [SerializableAttribute()]
        public struct Coordinate
        {
            /// <summary>
            /// Besides a point's x, y and z, Coordinate carries min and max x and y, so a single
            /// value can also describe a range. A default Coordinate is all zeros.
            /// </summary>
            public double dxValue;
            public double dyValue;
            public double dZvalue;
            public double dxMinValue;
            public double dyMinValue;
            public double dxMaxValue;
            public double dyMaxValue;
        }

        [SerializableAttribute()]
        public struct DXFSize
        {
            public int iDXFHeight;
            public int iDXFWidth;
        }
        /// <summary>
        /// Static and mutable, with one copy for the whole application; DrawingPreview reads it in
        /// its constructor. Static fields are not part of an instance's serialized data, so the
        /// Serializable marks do not carry it. Until it is assigned, both sizes are 0.
        /// </summary>
        public static DXFSize oDXFSize;


        [SerializableAttribute()]
        public class MlineStyleElement
        {
            public double dEleOffset;
            public int iEleColor;
            public int iEleRgbColor;
            public string strLineType;
            public bool bColorByLayer;
        }
        [SerializableAttribute()]
        public class TableEntrySet
        {
            public TableEntryElement Entry;
        }
        [SerializableAttribute()]
        public class TableNode
        {
            public string strTablename;
            public int iTableflags;
            /// <summary>
            /// Untyped, so items come back as object and need a cast. The constructor creates it
            /// empty, so entries can be added without a null check.
            /// </summary>
            public ArrayList TableEntrySetList;
            public TableNode()
            {
                strTablename = "";
                iTableflags = 0;
                TableEntrySetList = new ArrayList();
            }
        }
        [SerializableAttribute()]
        public class MultiLineElement
        {
            public int iParameterCount;
            public int iAreaParameterCount;
            public double[] dParameter;
            public double[] dAreaParameter;
            /// <summary>
            /// Both arrays are allocated at 256 slots up front and never grow; writing at index 256
            /// or higher throws IndexOutOfRangeException. This class does not keep the two counts
            /// in step with the arrays.
            /// </summary>
            public MultiLineElement()
            {
                iParameterCount = 0;
                iAreaParameterCount = 0;
                dParameter = new double[256];
                dAreaParameter = new double[256];
            }
        }
        [SerializableAttribute()]
        public class MultiLineVertex
        {
            public Coordinate Vertex;
            public Vector EdgeDirectionVector;
            public Vector MiterDirectionVector;
            public ArrayList MultiLineElementList;
            /// <summary>
            /// The zeroing matches the default values of the struct fields. The list is the only
            /// allocation, so elements can be added at once.
            /// </summary>
            public MultiLineVertex()
            {
                Vertex.dxValue = 0;
                Vertex.dyValue = 0;
                Vertex.dZvalue = 0;
                EdgeDirectionVector.dxValue = 0;
                EdgeDirectionVector.dyValue = 0;
                EdgeDirectionVector.dZvalue = 0;
                MiterDirectionVector.dxValue = 0;
                MiterDirectionVector.dyValue = 0;
                MiterDirectionVector.dZvalue = 0;
                MultiLineElementList = new ArrayList();
            }
        }
        [SerializableAttribute()]
        public class MultiLine
        {
            public string strStylename;
            public double dScaleFactor;
            public int iJustification;
            public int iFlag;
            public int iVerticesCount;
            public int iElementCount;
            public ArrayList MultiLineVertexList;
            /// <summary>
            /// dScaleFactor starts at 1 and every count at 0. MultiLineVertexList is not created
            /// here and stays null until it is assigned.
            /// </summary>
            public MultiLine()
            {
                strStylename = "";
                dScaleFactor = 1;
                iJustification = 0;
                iFlag = 0;
                iVerticesCount = 0;
                iElementCount = 0;
            }
        }
        [SerializableAttribute()]
        public class MTextValue
        {
            public string strText;
            /// <summary>
            /// strText starts as an empty string rather than null.
            /// </summary>
            public MTextValue()
            {
                strText = "";
            }
        }
        
        [SerializableAttribute()]
        public class Attrib
        {
            public string strElemName;
            public string strLayerName;
            public string strHexref;
            public string strLineTypeName;
            public double dThickness;
            public double dHeight;
            public double dRelXFactor;
            public double dObliqueAngle;
            public double dRotationAngle;
            public double dErhebung;
            public int iAttribFlag;
            public int iFieldLength;
            public int iTextFlag;
            public int iHorizontalJustification;
            public int iVerticalJustification;
            public string strDefaultValue;
            public string strAttribTag;
            public string strTextStyle;
            public Coordinate Position;
            public Coordinate AlternatePosition;
            public Vector ExtrusionDirection;
            public int iColorNumber;
            public int iRgbColor;
            public int iModorpap;
            public bool bColorByLayer;
            /// <summary>
            /// Defaults: dRelXFactor 1, strTextStyle "STANDARD" and an extrusion of (0, 0, 1) along
            /// the Z axis. Every other number is 0, the other strings are null, and Position and
            /// AlternatePosition are all zeros.
            /// </summary>
            public Attrib()
            {
                dThickness = 0;
                dRotationAngle = 0;
                dRelXFactor = 1;
                dObliqueAngle = 0;
                strTextStyle = "STANDARD";
                iTextFlag = 0;//Text generate flag
                iHorizontalJustification = 0;
                iVerticalJustification = 0;//Vertical Justification type
                ExtrusionDirection.dxValue = 0;
                ExtrusionDirection.dyValue = 0;
                ExtrusionDirection.dZvalue = 1;
            }
        }
        /// <summary>
        /// One drawing entity: shared properties such as layer, color, line type and a Dimension
        /// rectangle, plus the shape data for its kind in Data.
        /// </summary>
        [SerializableAttribute()]
        public class DXFElement
        {
            public string strElemName;
            public string strLayerName;
            public string strHexref;
            public string strLineTypeName;
            public double dErhebung;
            public double dObjectHeight;
            public int iColorNumber;
            public int iModorpap;
            public int iRgbColorNumber;
            public Dimension elementCoordinates;
            public Coordinate Hochzugrichtung;
            public bool bColorByLayer;
            public ElementUnion Data;
            /// <summary>
            /// strHexref and strLineTypeName stay null. This works because Data is a field, so its
            /// nested members are assigned in place. Every element gets a new MultiLine and an
            /// empty Data.Insert.Attriblist, whatever its kind. Polyline.VertexList and
            /// MText.MTextValues are not created and stay null.
            /// </summary>
            public DXFElement()
            {
                strElemName = "";
                strLayerName = "";
                Data.MLine = new MultiLine();
                Data.Insert.Attriblist = new ArrayList();
            }
            [SerializableAttribute()]
            public struct ElementUnion
            {
                public LineElement Line;
                public MultiLine MLine;
                public PointElement Point;
                public CircleElement Circle;
                public EllipseElement Ellipse;
                public ArcElement Arc;
                public TraceElement Trace;
                public SolidElement Solid;
                public TextElement Text;
                public MultiLineText MText;
                public ShapeElement Shape;
                public InsertElement Insert;
                public Attdef Attdef;
                public PolylineElement Polyline;
                public Dline3Element Dline3;
                public Dface3Element Dface3;
                public BlockElement Block;
            }
        }
        //Color table informations
        [SerializableAttribute()]
        public struct ColorTable_str
        {
            public int iRedno;
            public int iGreenno;
            public int iBlueno;
            public int iColnumber;
            public int iNegcolnumber;

            /// <summary>
            /// Stores the five arguments as given, in order: red, green, blue, color number and
            /// negative color number. There is no range check on r, g or b.
            /// </summary>
            public ColorTable_str(int r, int g, int b, int col, int negc)
            {
                iRedno = r;
                iGreenno = g;
                iBlueno = b;
                iColnumber = col;
                iNegcolnumber = negc;
            }
        };
        [SerializableAttribute()]
        public class BlockNode
        {
            /// <summary>
            /// Untyped and created empty by the constructor, so block contents can be added at
            /// once; reading them back needs a cast.
            /// </summary>
            public ArrayList ElementNodeList;
            public BlockNode()
            {
                ElementNodeList = new ArrayList();
            }
        }

        //For ARC elements
        [SerializableAttribute()]
        public struct ArcElement
        {
            /// <summary>
            /// Center and dRadius fix the circle; dStartAngle and dEndAngle bound the arc on it.
            /// </summary>
            public double dRadius;
            public double dStartAngle;
            public double dEndAngle;
            public Coordinate Center;
        }
        //For Attdef
        [SerializableAttribute()]
        public struct Attdef
        {
            /// <summary>
            /// Unlike Attrib, Attdef is a struct with no constructor. A fresh value has dRelXFactor
            /// 0, strTextStyle null and ExtrusionDirection (0, 0, 0), so code filling one has to
            /// set any default it relies on.
            /// </summary>
            public double dThickness;
            public double dHeight;
            public double dRotationAngle;
            public double dRelXFactor;
            public double dObliqueAngle;
            public int iTextFlag;//Text generate flag
            public int iHorizontalJustification;
            public int iAttribFlag;
            public int iFieldLength;
            public int iVerticalJustification;//Vertical Justification type
            public string strDefaultvalue;
            public string strTextStyle;
            public string strPromptString;
            public string strTagString;
            public Coordinate Position;
            public Coordinate AlternatePosition;
            public Vector ExtrusionDirection;

        }
        //For BLOCK reference
        [SerializableAttribute()]
        public struct BlockElement
        {
            /// <summary>
            /// dMinX through dMaxY hold a rectangle as four loose fields rather than as a
            /// Dimension.
            /// </summary>
            public string strBlockName;
            public string strFilename;
            public string strFilepath;
            public int iBlockflags;
            public Coordinate BlockBasePoint;
            public double dMinX;
            public double dMaxX;
            public double dMinY;
            public double dMaxY;
        }
        //For Circle Elements
        [SerializableAttribute()]
        public struct CircleElement
        {
            /// <summary>
            /// Center carries x, y and z as well as the unused min and max fields of Coordinate.
            /// </summary>
            public double dRadius;
            public Coordinate Center;
        }
        //For application id table elements

        [SerializableAttribute()]
        public struct AppidDxfTableElement
        {
            /// <summary>
            /// Pairs an application name with its flag value.
            /// </summary>
            public string strApplicname;
            public int iFlagvalue;
        }
        //For 3Dimension
        [SerializableAttribute()]
        public struct Dface3Element
        {
            /// <summary>
            /// Four corner Coordinates, one per edge field; iFlags is kept as a raw integer.
            /// </summary>
            public int iFlags;
            public Coordinate FirstEdge;
            public Coordinate SecondEdge;
            public Coordinate ThirdEdge;
            public Coordinate FourthEdge;
        }
        //Dimension Style table informations

        [SerializableAttribute()]
        public struct DimStyleTableElement
        {
            /// <summary>
            /// No field has a default beyond zero or null, so a zero left from default construction
            /// cannot be told apart from a zero read from the file.
            /// </summary>
            public string strBemstylename;
            public string strBemnach;//Prefix for value
            public string strBemanach;//Postfix for value
            public string strBemblk;
            public string strBemblk1;
            public string strBemblk2;
            public double dBemfktr;//Overall scale factor
            public double dBemplg;//Extension line offset
            public double dBemabh;//Extension line beyond dim line
            public double dBemiml;//Extension line over indent line
            public double dBemveh;//Dimension line offset
            public double dBemrnd;//Rounding value
            public double dBemvml;//Scale factor for measurements
            public double dBemtp;//Positive tolerance
            public double dBemtm;//Negative tolerance
            public double dBemabst;//Arrow size
            public int iBemfarm;//Supress first dimension line
            public int iBemfarh;//Supress second dimension line
            public int iBemfart;//Inside line ends
            public int iBemtol;//Tolerance flag
            public int iBemgre;//Suprres extension lines
            public int iBemtih;//Control dimension text location
            public int iBemtah;
            public int iBemh1u;//Zero suppression in primary units
            public int iBemh2u;
            public int iBemtom;//Scale dimensions by bllock scale
            public int iBemnz;//Number of tolerance decimal places
            public int iFlagvalue;
            public int iBemazin;//Zero suppression for angles
            public double dBemtextheight;//Text height
            public double dBemcen;//Center mark size
            public double dBemtsz;//Tick size
            public double dBemaltf;//Alternate unit scale factor
            public double dBemlfac;//Linear measure scale factor
            public double dBemtvp;//Text vertical position
            public double dBemtfac;//Tolerance text size
            public double dBemgap;//Dimension line gap
            public double dBemaltrnd;//Rounding value for alternate units
            public int iBemalt;//Alt units display
            public int iBemaltd;//Number of alt units decimal places
            public int iBemtofl;//Force dimension line inside or outside
            public int iBemsah;//Separate arrow blocks
            public int iBemtix;//Place Text inside extension lines
            public int iBemsoxd;//Suppress outside dimension lines
            public int iBemclrd;//Dimension line color
            public int iBemclre;//Extension line color
            public int iBemclrt;//Dimension text color
            public int iBemadec;//Decimals for angles
            public int iBemunit;//primary units
            public int iBemdec;//Decimals for primary units
            public int iBemtdec;//Number of precision decimals for tolerance
            public int iBemaltu;//Alternate unit format
            public int iBemalttd;//Number of alternate units decimal places
            public int iBemaunit;//Angular unit for linear dimensions
            public int iBemfrac;//Fraction format for tolerance
            public int iBemlunit;//Dimension units format
            public int iBemdsep;//Decimal separator character
            public int iBemmove;//Control dim. text position
            public int iBemjust;//Horizontal dim. text position
            public int iBemsd1;//Suppress first extension lines
            public int iBemsd2;//Suppress second extension lines
            public int iBemtolj;//Tolerance vertical justification
            public int iBemtzin;//Zero suppression for tolerances
            public int iBemaltz;//Zero suppression in alternate units
            public int iBemalttz;//Zero suuppression in tolerance
            public int iBemfit;//Fit type
            public int iBemupt;//User positioned text flag
            public int iBematfit;//Valid for aligned dimension fit rule
        }
        //For Dimensions
        [SerializableAttribute()]
        public struct Dimension
        {
            /// <summary>
            /// A rectangle as min and max corners, with no z. A default value is all zeros, which
            /// gives an empty rectangle at the origin.
            /// </summary>
            public double dxMin;
            public double dyMin;
            public double dxMax;
            public double dyMax;
        }
        //For 3-Dimensions
        [SerializableAttribute()]
        public struct Dline3Element
        {
            /// <summary>
            /// Start and end points both carry z, unlike Dimension.
            /// </summary>
            public Coordinate StartPoint;
            public Coordinate EndPoint;
        }
        //For Ellipse
        [SerializableAttribute()]
        public struct EllipseElement
        {
            /// <summary>
            /// Center and MajorAxisEndPoint are full Coordinates; the ratio and the two parameters
            /// are plain doubles.
            /// </summary>
            public Coordinate Center;
            public Coordinate MajorAxisEndPoint;
            public double dRatioMinorToMajor;
            public double dStartParameter;
            public double dEndParameter;
        }
        [SerializableAttribute()]
        public struct GraphicsPathObject
        {
            /// <summary>
            /// gp and pen are GDI+ objects that hold unmanaged resources. Copying this struct
            /// copies only the references, so all copies share one path and one pen, and disposing
            /// them through one copy affects every copy.
            /// </summary>
            public GraphicsPath gp;
            public string layerName;
            public Pen pen;
            /// <summary>
            /// Defaults to false in a fresh value.
            /// </summary>
            public bool layerStatus ;
        }
        //For Insert elements
        [SerializableAttribute()]
        public struct InsertElement
        {
            /// <summary>
            /// In a fresh InsertElement, Attriblist is null and the three size factors are 0, not
            /// 1. DXFElement's constructor creates Attriblist for Data.Insert only.
            /// </summary>
            public int iCntColons;
            public int iCntRows;
            public int iAttributesFollow;
            public Coordinate InputPoint;
            public string strBlockName;
            public double dXSizeFactor;
            public double dYSizeFactor;
            public double dZSizeFactor;
            public double dTurnAngle;
            public double dColDistance;
            public double dRowDistance;
            public ArrayList Attriblist;
        }
        //For Layer table informations

        [SerializableAttribute()]
        public struct LayerTableElement
        {
            /// <summary>
            /// Raw layer table row with name, line type, color and flags. bLayerONOFFStatus
            /// defaults to false.
            /// </summary>
            public string strTablename;
            public string strLineType;
            public int iColorNumber;
            public int iTabentryFlgs;
            public int iRgbColorNumber;
            public bool bLayerONOFFStatus;
        }
        //Storing Layer Names in to a structure
        [SerializableAttribute()]
        public struct Layers
        {
            /// <summary>
            /// The layer form exposed through DXFDataStructure.ListLayers: ID, name, RGB color and
            /// status. Because it is a struct, reading an item from an IList gives a copy, so
            /// changing an item means writing it back.
            /// </summary>
            public int iLayerID;
            public string sLayerName;
            public int iRGBColorNo;
            public bool bStatus;
        }

        //For line elements
        [SerializableAttribute()]
        public struct LineElement
        {
            /// <summary>
            /// Two Coordinates; only their x, y and z carry point data.
            /// </summary>
            public Coordinate StartPoint;
            public Coordinate EndPoint;
        }
        //For linetype table informations

        [SerializableAttribute()]
        public struct LtypeTableElement
        {
            public string strTableName;
            public string strLineType;
            public int iAdjustCode;
            public int iNumbofstroke_elem;
            public int iTabentryFlgs;
            public double dTotalpatternlen;
            /// <summary>
            /// Null until assigned. iNumbofstroke_elem is a separate count that this struct does
            /// not check against the array length.
            /// </summary>
            public double[] dStrokelem;
            public string strLineTextString;
        }
        //Mline style table information

        [SerializableAttribute()]
        public struct MlineStyleTableElement
        {
            public string strStylename;
            public string strDescription;
            public int iFlag;
            public int iFillcolor;
            public int iElementCount;
            public int iFillRgbColor;
            public double dStartangle;
            public double dEndangle;
            /// <summary>
            /// Untyped ArrayList, null in a fresh struct.
            /// </summary>
            public ArrayList MlineStyleElementList;
            public bool bColorByLayer;
        }
        //For multiline text elements
        [SerializableAttribute()]
        public struct MultiLineText
        {
            public int iGenerateFlg;
            public int iAdjusttyp;
            public int iAdjusttypeVert;
            public Coordinate InputPoint;
            public Coordinate Ausrichtpunkt;
            public double dHeight;
            public double dTurnAngle;
            public double dRelXFactor;
            public double dSlantAngle;
            public double dRefRectWidth;
            public double dHorzWidth;
            public double dVertHieght;
            public string strTextStyle;
            /// <summary>
            /// Untyped ArrayList, null in a fresh struct and not created by DXFElement's
            /// constructor either.
            /// </summary>
            public ArrayList MTextValues;
        }
        //For Points
        [SerializableAttribute()]
        public struct PointElement
        {
            /// <summary>
            /// Point is a Coordinate; dXachsisangle is kept as a separate double.
            /// </summary>
            public Coordinate Point;
            public double dXachsisangle;
        }
        //For Polyline
        [SerializableAttribute()]
        public struct PolylineElement
        {
            public int iOberfltype;
            public int iScheitelpkte;
            public Coordinate PolyCoord;
            public int iPolylineflg;
            public int iM_scheitel;
            public int iN_scheitel;
            public int iM_dichte;
            public int iN_dichte;
            public double dStartWidth;
            public double dEndWidth;
            public double dGlobalWidth;
            /// <summary>
            /// Untyped and null until assigned. Structs such as Vertex stored in it are boxed, so
            /// changing one means reading it out, changing the copy and storing it back.
            /// </summary>
            public ArrayList VertexList;
        }
        //For Shape
        [SerializableAttribute()]
        public struct ShapeElement
        {
            /// <summary>
            /// strSymbolName is null in a fresh value; the sizes and angles start at 0.
            /// </summary>
            public Coordinate InputPoint;
            public double dSize;
            public double dTurnAngle;
            public double dRelSizeFactor;
            public double dSlantAngle;
            public string strSymbolName;
        }
        //For solid elements
        [SerializableAttribute()]
        public struct SolidElement
        {
            /// <summary>
            /// Same four-corner shape as TraceElement and Dface3Element, but without flags.
            /// </summary>
            public Coordinate FirstEdge;
            public Coordinate SecondEdge;
            public Coordinate ThirdEdge;
            public Coordinate FourthEdge;
        }
        //For style table informations

        [SerializableAttribute()]
        public struct StyleTableElement
        {
            /// <summary>
            /// Text height, width factor and slant are plain doubles with no defaults, so
            /// dWidthFactor is 0 in a fresh value.
            /// </summary>
            public double dTextHeight;
            public double dWidthFactor;
            public double dSlantAngle;
            public double dLastHeight;
            public int iTextGenerateFlags;
            public int iTabEntryFlgs;
            public string strTablename;
            public string strFontset;
            public string strBigfont;
        }
        //For table information

        [SerializableAttribute()]
        public struct TableEntryElement
        {
            /// <summary>
            /// Like ElementUnion, this holds one member per table kind side by side. Every
            /// TableEntrySet carries all nine, including the large DimStyleTableElement, whichever
            /// table it came from.
            /// </summary>
            public VPortTableElement Vport;
            public LtypeTableElement Ltype;
            public LayerTableElement Layer;
            public StyleTableElement Style;
            public ViewTableElement View;
            public UcsTableElement Ucs;
            public AppidDxfTableElement Appid;
            public DimStyleTableElement Dimstyle;
            public MlineStyleTableElement Mlinestyle;
        }
        //For text elements
        [SerializableAttribute()]
        public struct TextElement
        {
            /// <summary>
            /// strText and strTextStyle are null in a fresh value, unlike MTextValue, which starts
            /// with an empty string.
            /// </summary>
            public int iGenerateFlg;
            public int iAdjusttyp;
            public int iAdjustTypeVert;
            public Coordinate InputPoint;
            public Coordinate Ausrichtpunkt;
            public double dHeight;
            public double dTurnangle;
            public double dRelXFactor;
            public double dSlantAngle;
            public string strText;
            public string strTextStyle; 
        }
        //For Trace
        [SerializableAttribute()]
        public struct TraceElement
        {
            /// <summary>
            /// Four corner Coordinates, the same layout as SolidElement.
            /// </summary>
            public Coordinate FirstEdge;
            public Coordinate SecondEdge;
            public Coordinate ThirdEdge;
            public Coordinate FourthEdge;
        }

        //For UCS
        [SerializableAttribute()]
        public struct UcsTableElement
        {
            /// <summary>
            /// Ursprung, X_direction and Y_direction are full Coordinates.
            /// </summary>
            public string strTablename;
            public int iTabentryflgs;
            public Coordinate Ursprung;
            public Coordinate X_direction;
            public Coordinate Y_direction;
        }
        //For viewport tables
        [SerializableAttribute()]
        public struct VPortTableElement
        {
            /// <summary>
            /// Viewport settings kept as raw values. The on/off fields are ints rather than bools,
            /// and id is a plain int.
            /// </summary>
            public string strTablename;
            public Coordinate Ecke_li_u;
            public Coordinate Ecke_re_o;
            public Coordinate Viewcenter;
            public Coordinate Fangbasepnt;
            public Coordinate Fangdistance;
            public Coordinate Rasterdistance;
            public Coordinate Ansichtsricht;
            public Coordinate Ansichtsziel_pkt;
            public double dViewheight;
            public double dAspektverh;
            public double dLinsenlaenge;
            public double dSchnitt_vo;
            public double dSchnitt_hi;
            public double dFangturnangle;
            public double dViewturnangle;
            public int iViewmode;
            public int iKreiszoomprozent;
            public int iFastzoom;
            public int iUcs_symbol;
            public int iFang_on_off;
            public int iRaster_on_off;
            public int iFangisopair;
            public int iFangstil;
            public int iTabentryflgs;
            public int iStatusfield;
            public int id;
        }
        //For vertexes
        [SerializableAttribute()]
        public struct Vertex
        {
            /// <summary>
            /// Carries its own layer, color, line type and width fields, so each vertex stores
            /// these values apart from the polyline that holds it.
            /// </summary>
            public string strElemname;
            public string strLayername;
            public string strHexref;
            public string strLineTypeName;
            public double dErhebung;
            public double dObjectHeight;
            public int iColorNumber;
            public int iScheitelflg;
            public int iModorpap;
            public Coordinate Hochzugrichtung;
            public Coordinate Location;
            public double dStartWidth;
            public double dEndWidth;
            public double dAusbuchtung;
            public double dCurveTan;
            public bool bColorByLayer;
            public int iRgbColor;
        }
        //For View tables
        [SerializableAttribute()]
        public struct ViewTableElement
        {
            /// <summary>
            /// View geometry as Coordinates and doubles; strTablename is null in a fresh value.
            /// </summary>
            public Coordinate Sectioncenter;
            public Coordinate Ansicht_ziel;
            public Coordinate Zielpunkt;
            public double dLinsenlaenge;
            public double dSchnittfl_vorne;
            public double dSchnittfl_hinten;
            public double dTurnangle;
            public double dSectionheight;
            public double dSectionwidth;
            public int iViewmode;
            public int iTabentryflgs;
            public string strTablename;
        }

    }

}

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CADWPFAdapter
{
    /// <summary>
    /// CAD adapter interface holds the public methods
    /// </summary>
    public interface ICADReaderWPF
    {

        /// <summary>
        /// Initialize utility.
        /// </summary>
        /// <returns>Function call returns true if initilized succesfully otherwise, false</returns>
        bool Initilize();

        /// <summary>
        /// Start the DXF file parsing.
        /// </summary>
        /// <param name="DXFFilePath">The complete path of the DXF file to be parsed.</param>
        /// <param name="MaxWidth">Desired Width to fit in</param>
        /// <param name="MaxHeight">Desired Height to fit in</param>
        /// <returns>Functioncall returns true if successfuly loaded otherwise, false</returns>
        bool StartImport(string DXFFilePath, int MaxWidth, int MaxHeight);

        /// <summary>
        /// Starts the the DXF file paring.
        /// </summary>
        /// <param name="dxfFilePath">The complete path of the DXF file to be parsed.</param>
        /// <param name="size">DXF file's size.</param>
        /// <param name="cadLayersList">List containing CAD layers lying in DXF.</param>
        /// <returns></returns>
        string StartImport(string dxfFilePath, ref Size size, ref IList<string> cadLayersList);

        /// <summary>
        /// Starts the the DXF file paring.
        /// </summary>
        /// <param name="dxfFilePath">The complete path of the DXF file to be parsed.</param>
        /// <param name="size">DXF file's size.</param>
        /// <param name="cadLayersList">List containing CAD layers lying in DXF.</param>
        /// <returns></returns>
        string StartImport(string dxfFilePath, ref Size size, IList<string> cadLayersList);

        /// <summary>
        /// Returns dictionary containing CADLayers.
        /// </summary>
        /// <returns>Dictionary object of CADLayer</returns>
        Dictionary<string, CADLayerInfo> GetCADLayers();

        /// <summary>
        /// Returns the image after parsing the cad elements.
        /// </summary>
        /// <returns>Image object</returns>
        Image GetImage();

        /// <summary>
        /// Returns the image source of the bitmap Image.
        /// </summary>
        /// <param name="FileName">The path for image</param>
        /// <returns>ImageSource object, if the image exists.</returns>
        ImageSource GetImageSource(string FileName);

        /// <summary>
        /// Returns image that matches the layer names provided in the array.
        /// </summary>
        /// <param name="LayerNames">Available layer Names</param>
        /// <returns>Image after parsing the cad elements.</returns>
        Image GetImage(string[] LayerNames);

        /// <summary>
        /// Returns available layer names
        /// </summary>
        /// <returns>Returns string array containing the layer names.</returns>
        string[] GetLayerNames();

        /// <summary>
        ///  UnInitializes utility.
        /// </summary>
        /// <returns></returns>
        bool UnInitialize();


        /// <summary>
        /// Returns size of DXF File
        /// </summary>
        /// <returns>dxf file size as System.Windows.Size structure.</returns>
        Size DXFFileSize();
    }

}

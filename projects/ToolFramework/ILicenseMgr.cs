/*
 * Contract for licensing: Connect supplies vendor, application and version names, and the other
 * calls handle, install or end a license and check views against it.
 */
namespace ToolFramework
{
    public interface ILicenseMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure, string strVendorName, string strApplicationName, string strVersionName);
        
        bool HandleLicense();
        
        string GetFeatures();
        
        bool InstallLicense();
        
        bool TerminateLicense();
        
        bool IsViewSupportedbyLicense(string strViewName);

        bool GenerateHostID();
    }
}

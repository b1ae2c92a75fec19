using System;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// This class is used for storing the Framework Modules Info
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class FrameworkInfoAttribute : Attribute
    {
        #region Properties
        /// <summary>
        ///  This property sets a value indicating the type of the framework module.
        ///  It takes the value from the enumerator and returns the type.
        /// </summary>
        /// <value>enmFrameworkModules</value>
        public enmFrameworkModules FrameworkModule
        {
            // Holds which framework module the marked target belongs to.
            get;
            set;
        }
        #endregion Properties
    }
}

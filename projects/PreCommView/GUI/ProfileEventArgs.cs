using System;
using ToolFramework;
namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    /// This is used by the profile viewer when passing back an item the viewer has created
    /// </summary>
    public class ProfileEventArgs : EventArgs
    {
        /// <summary>
        /// Sets whether the profile viewer event handler was a success or not
        /// </summary>
        public bool Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        /// <summary>
        /// Null when built with the default constructor.
        /// </summary>
        public Entity Profile
        {
            get { return m_objProfile; }
        }

        public string ProfileName
        {
            get
            {
                // With no profile the name is empty, never null.
                if (m_objProfile != null)
                    return m_objProfile.Name;
                else
                    return string.Empty;
            }

        }


        /// <summary>
        /// Stays false until a handler sets Result to report success.
        /// </summary>
        private bool m_result = false;
        private Entity m_objProfile = null;

        //Default constructor, used when the event call is not from the profile viewer.
        public ProfileEventArgs() {}


        public ProfileEventArgs(Entity profile)
        {
            m_objProfile = profile;

        }

    }
}

using System;
using System.Windows.Controls;

namespace ToolFramework
{
    /// <summary>
    /// Event argument class carrying a search error message and its help text.
    /// </summary>
    public sealed class SearchErrorMsgEventArgs : EventArgs
    {
        /// <summary>
        /// The arguments are stored as given, without null checks.
        /// </summary>
        public SearchErrorMsgEventArgs(
            IView currentView,
            String Message,
            String HelpMessage)
        {
            CurrentView = currentView;
            this.Message = Message;
            this.HelpMessage = HelpMessage;
        }

        /// <summary>
        /// Currently displayed Tool View (could be of type IGridView or ITreeView)
        /// </summary>
        public IView CurrentView { get; private set; }

        /// <summary>
        /// Search error message
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Help text for the search error
        /// </summary>
        public string HelpMessage { get; private set; }
    }
}

/*
 * A lookless WPF control holding a name/value string pair as two-way-bindable dependency
 * properties, both defaulting to empty strings. It has no template lookup or logic of its own, so
 * its appearance comes entirely from the style or template applied to it. It does not override
 * DefaultStyleKey, so the theme style lookup still uses the key inherited from Control.
 */
using System.Windows.Controls;
using System.Windows;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics
{
    /// <summary>
    /// custom control for displaying name value pairs
    /// </summary>
    internal class StatGridControl1 : Control
    {
        #region Dependency Properties
        /// <summary>
        /// dependency property Name
        /// </summary>
        public static readonly DependencyProperty NameProperty =
        DependencyProperty.Register("Name", typeof(string), typeof(StatGridControl1),
                                           new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// dependency property Value
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(string), typeof(StatGridControl1),
                                           new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
                #endregion 

        #region Public Properties
        /// <summary>
        /// dependency property 
        /// </summary>
        public string Name
        {
            // This Name hides the inherited FrameworkElement.Name, so code using a
            // StatGridControl1 reference reads and writes NameProperty rather than the element's
            // identifier.
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        #endregion 

        #region Constructors
        /// <summary>
        /// Empty, because all state lives in the dependency properties.
        /// </summary>
        public StatGridControl1()
        {

        }

        #endregion 

    }

}

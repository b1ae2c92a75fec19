/*
 * A lookless WPF control that holds a property name, value and description as two-way-bindable
 * strings, and gets its look from a default style keyed to its own type. Once a template is
 * applied, OnApplyTemplate finds two named TextBlock parts and exposes them read-only. It throws
 * if either part is absent, so TxtPropertyValue and TxtPropertyDesc stay null until a template
 * supplying both has been applied.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics
{
    internal class PropertyValueControl : Control
    {
        #region Dependency Properties

        /// <summary>
        /// BindsTwoWayByDefault makes a binding to this property write edits back to its source
        /// without Mode=TwoWay, and the default value is an empty string.
        /// </summary>
        public static readonly DependencyProperty PropertyNameProperty =
        DependencyProperty.Register("PropertyName", typeof(string), typeof(PropertyValueControl),
        new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));


        public static readonly DependencyProperty PropertyValueProperty =
        DependencyProperty.Register("PropertyValue", typeof(string), typeof(PropertyValueControl),
        new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));


        public static readonly DependencyProperty PropertyDescProperty =
        DependencyProperty.Register("PropertyDesc", typeof(string), typeof(PropertyValueControl),
        new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        #endregion
        #region "Variables"

        /// <summary>
        /// Set only in OnApplyTemplate.
        /// </summary>
        TextBlock txtPropertyValue;
        TextBlock txtPropertyDesc;

        #endregion

        #region "Properties"

        public TextBlock TxtPropertyValue
        {
            get { return txtPropertyValue; }
        }


        public TextBlock TxtPropertyDesc
        {
            get { return txtPropertyDesc; }
        }

        public string PropertyName
        {
            get { return (string)GetValue(PropertyNameProperty); }
            set { SetValue(PropertyNameProperty, value); }
        }

        public string PropertyValue
        {
            get { return (string)GetValue(PropertyValueProperty); }
            set { SetValue(PropertyValueProperty, value); }
        }

        public string PropertyDesc
        {
            get { return (string)GetValue(PropertyDescProperty); }
            set { SetValue(PropertyDescProperty, value); }
        }


        #endregion
        #region "Constructer"
        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up a theme style keyed to this type instead of
        /// the one for Control, so the control's template comes from that style.
        /// </summary>
        static PropertyValueControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata
                (typeof(PropertyValueControl), new FrameworkPropertyMetadata(typeof(PropertyValueControl)));
        }

        #endregion
        #region "Methods"

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName with this control as templated parent searches the applied template's
            // namescope, and "as" gives null when the part is missing or isn't a TextBlock, which
            // the check below reports.
            txtPropertyValue = this.Template.FindName("PART_PropertyValue", this) as TextBlock;
            if (txtPropertyValue == null)
            {
                throw new Exception("PART_PropertyValue template is missing!");
            }

            // Same lookup as above, for the description part.
            txtPropertyDesc = this.Template.FindName("PART_PropertyDesc", this) as TextBlock;
            if (txtPropertyDesc == null)
            {
                throw new Exception("PART_PropertyDesc template is missing!");
            }
        }

        #endregion

    }
}

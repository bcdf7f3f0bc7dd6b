/*
 * A Freezable that holds one Data value as a dependency property. When placed in resources, a
 * Freezable takes part in WPF's inheritance context, so bindings on Data can resolve from places
 * outside the visual tree.
 */
using System.Windows;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// Convert Binding Proxy
    /// </summary>
    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

        /// <summary>
        /// Freezable requires this override to create new instances when cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        //DependencyProperty
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy));
    }
}

/*
 * Declares only a private constant naming the SelectedValue binding property.
 */
using System.Windows.Controls;

namespace PeldeZa.Extensions
{
    public static class ComboBoxExtensions
    {
        private const string BindingPropertyName = "SelectedValue";
    }
}

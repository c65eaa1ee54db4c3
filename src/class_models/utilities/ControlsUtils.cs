using System.Windows.Controls;

namespace ElsaRia.class_models.utilities
{
    public static class ControlsUtils
    {
        /// <summary>
        /// Scrolls the list back to its first item.
        /// </summary>
        public static void ResetScrollPosition(ListBox listBox)
        {
            if (listBox.Items.Count > 0)
                listBox.ScrollIntoView(listBox.Items[0]);
        }
    }
}

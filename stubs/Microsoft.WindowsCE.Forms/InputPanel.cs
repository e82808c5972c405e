// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the phone's soft keyboard. A desktop has a
// real keyboard, so this only keeps the Enabled flag that the program sets.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel()
        {
        }

        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// True while the soft keyboard would be shown.
        /// </summary>
        public bool Enabled { get; set; }
    }
}

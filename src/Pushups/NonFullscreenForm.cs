using System.Windows.Forms;

namespace Pushups
{
    /// <summary>
    /// Base of the dialogs that are drawn over part of the screen instead of filling it.
    /// </summary>
    public class NonFullscreenForm : Form
    {
    }
}

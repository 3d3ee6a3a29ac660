using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// The ToolBox edition's About content. This program never starts as ToolBox, so MainUC's
    /// ToolBox strip, which opens it, is never shown: the class is only there for that code.
    /// </summary>
    public class About_ToolBoxUC : UserControl
    {
    }
}

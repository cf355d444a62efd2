// Stand-in for BSE.Windows.Forms.Office2007Renderer: a tool strip renderer in light blue
// gradients.
using System.Drawing;
using System.Windows.Forms;

namespace BSE.Windows.Forms
{
    public class Office2007Renderer : ToolStripProfessionalRenderer
    {
        public Office2007Renderer() : base(new Office2007ColorTable())
        {
            RoundedEdges = true;
        }

        private class Office2007ColorTable : ProfessionalColorTable
        {
            public override Color ToolStripGradientBegin { get { return Color.FromArgb(227, 239, 255); } }
            public override Color ToolStripGradientMiddle { get { return Color.FromArgb(199, 224, 255); } }
            public override Color ToolStripGradientEnd { get { return Color.FromArgb(173, 209, 255); } }
            public override Color ToolStripBorder { get { return Color.FromArgb(101, 147, 207); } }
            public override Color MenuStripGradientBegin { get { return Color.FromArgb(227, 239, 255); } }
            public override Color MenuStripGradientEnd { get { return Color.FromArgb(199, 224, 255); } }
            public override Color ButtonSelectedGradientBegin { get { return Color.FromArgb(255, 245, 204); } }
            public override Color ButtonSelectedGradientEnd { get { return Color.FromArgb(255, 213, 140); } }
            public override Color ButtonSelectedGradientMiddle { get { return Color.FromArgb(255, 230, 160); } }
            public override Color ButtonPressedGradientBegin { get { return Color.FromArgb(255, 190, 110); } }
            public override Color ButtonPressedGradientEnd { get { return Color.FromArgb(255, 150, 60); } }
            public override Color ButtonPressedGradientMiddle { get { return Color.FromArgb(255, 170, 90); } }
        }
    }
}

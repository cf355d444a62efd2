// Stand-in for the BSE.Windows.Forms panel library: the styles and colour tables of its caption
// panels.
using System.Drawing;

namespace BSE.Windows.Forms
{
    public enum PanelStyle
    {
        Default,
        Office2007
    }

    public enum CaptionStyle
    {
        Normal,
        Flat
    }

    /// <summary>Professional: the panel takes the colours of its list (or the built-in ones); Custom: its own CustomColors.</summary>
    public enum ColorScheme
    {
        Professional,
        Custom
    }

    /// <summary>The colours a caption is drawn with.</summary>
    public class PanelColors
    {
        public Color BorderColor { get; set; } = Color.FromArgb(101, 147, 207);
        public Color CaptionCloseIcon { get; set; } = SystemColors.ControlText;
        public Color CaptionExpandIcon { get; set; } = SystemColors.ControlText;
        public Color CaptionGradientBegin { get; set; } = Color.FromArgb(227, 239, 255);
        public Color CaptionGradientMiddle { get; set; } = Color.FromArgb(199, 224, 255);
        public Color CaptionGradientEnd { get; set; } = Color.FromArgb(173, 209, 255);
        public Color CaptionSelectedGradientBegin { get; set; } = Color.FromArgb(255, 245, 204);
        public Color CaptionSelectedGradientEnd { get; set; } = Color.FromArgb(255, 213, 140);
        public Color CaptionText { get; set; } = Color.FromArgb(21, 66, 139);
        public Color InnerBorderColor { get; set; } = SystemColors.Window;
    }

    /// <summary>The own colours of a Panel.</summary>
    public class CustomPanelColors : PanelColors
    {
        public Color CollapsedCaptionText { get; set; } = SystemColors.ControlText;
        public Color ContentGradientBegin { get; set; } = SystemColors.Control;
        public Color ContentGradientEnd { get; set; } = SystemColors.Control;
    }

    /// <summary>The own colours of an XPanderPanel.</summary>
    public class CustomXPanderPanelColors : PanelColors
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public Color CaptionCheckedGradientBegin { get; set; }
        public Color CaptionCheckedGradientMiddle { get; set; }
        public Color CaptionCheckedGradientEnd { get; set; }
        public Color CaptionPressedGradientBegin { get; set; }
        public Color CaptionPressedGradientMiddle { get; set; }
        public Color CaptionPressedGradientEnd { get; set; }
        public Color CaptionSelectedGradientMiddle { get; set; }
        public Color CaptionSelectedText { get; set; } = SystemColors.ControlText;
        public Color FlatCaptionGradientBegin { get; set; }
        public Color FlatCaptionGradientEnd { get; set; }
    }
}

/*
 * Shows an image scaled by a zoom factor in a scrolling control. Setting the image or the zoom
 * sets the scroll extent to the scaled size and repaints, and painting draws the image at that
 * size, offset by the scroll position.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace dorneTix
{
    /// <summary>
    /// Picture box that draws its image scaled by Zoom with the given interpolation, and
    /// scrolls when the scaled image is larger than the client area.
    /// </summary>
    public class ZoomPicBox : ScrollableControl
    {
        private Image image;
        private float zoom = 1F;
        private InterpolationMode interpolationMode = InterpolationMode.Default;

        public ZoomPicBox()
        {
            AutoScroll = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Image Image
        {
            get { return image; }
            set { image = value; UpdateScroll(); }
        }

        public InterpolationMode InterpolationMode
        {
            get { return interpolationMode; }
            set { interpolationMode = value; Invalidate(); }
        }

        public float Zoom
        {
            get { return zoom; }
            // A zero or negative zoom falls back to 1, which keeps the scaled size positive.
            set { zoom = value > 0 ? value : 1F; UpdateScroll(); }
        }

        private void UpdateScroll()
        {
            AutoScrollMinSize = image == null ? Size.Empty
                : new Size((int)(image.Width * zoom), (int)(image.Height * zoom));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image == null) return;
            e.Graphics.InterpolationMode = interpolationMode;
            // AutoScrollPosition is zero or negative, so the offset moves the image up and left as
            // the view scrolls. A 400-pixel-wide image at zoom 1.5 is drawn 600 wide.
            e.Graphics.DrawImage(image, new Rectangle(AutoScrollPosition.X, AutoScrollPosition.Y,
                (int)(image.Width * zoom), (int)(image.Height * zoom)));
        }
    }
}

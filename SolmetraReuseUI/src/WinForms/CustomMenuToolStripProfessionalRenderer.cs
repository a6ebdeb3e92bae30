using System.Drawing;
using System.Windows.Forms;

namespace Solmetra.Reuse.UI.WinForms
{
    /// <summary>
    /// Draws menus in three colours: the menu's background (image margin included), the
    /// highlighted item's background and the items' text. Everything else is left to the
    /// professional renderer.
    /// </summary>
    public class CustomMenuToolStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        readonly Color backColor;
        readonly Color selectedBackColor;
        readonly Color textColor;

        public CustomMenuToolStripProfessionalRenderer(Color backColor, Color selectedBackColor, Color textColor)
        {
            this.backColor = backColor;
            this.selectedBackColor = selectedBackColor;
            this.textColor = textColor;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // Fills the whole strip with one flat colour in place of the professional renderer's
            // gradient.
            Fill(e.Graphics, this.backColor, e.AffectedBounds);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            Fill(e.Graphics, this.backColor, e.AffectedBounds);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Selected)
            {
                // The item's graphics start at its own top-left corner, so the fill rectangle
                // starts at the origin with the item's size.
                Fill(e.Graphics, this.selectedBackColor, new Rectangle(Point.Empty, e.Item.Size));
            }
            else
            {
                base.OnRenderMenuItemBackground(e);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Set before calling the base, which draws the text in e.TextColor; this applies to
            // every item, selected or not.
            e.TextColor = this.textColor;
            base.OnRenderItemText(e);
        }

        static void Fill(Graphics graphics, Color color, Rectangle bounds)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, bounds);
            }
        }
    }
}

/*
 * Outlines a rectangle with rounded corners. It joins four quarter arcs, going clockwise from the
 * top-left corner, into one closed GraphicsPath and strokes that path with the given pen.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalvanor.Demos_Utils.Framework.ToolBox
{
    /// <summary>
    /// Drawing functions that System.Drawing.Graphics lacks.
    /// </summary>
    public static class DrawingExt
    {
        /// <summary>
        /// Draws a rectangle with rounded corners; the radius is clamped to half of the rectangle.
        /// </summary>
        public static void DrawRoundedRectangle(Graphics Graphics, Rectangle Rect, int Radius, Pen Pen)
        {
            // The radius is clamped to the range 0 to half the shorter side, so opposite arcs meet
            // instead of overlapping. For example, a 40x20 rect with Radius 15 gives 10, and a
            // negative radius gives 0.
            int radius = Math.Max(0, Math.Min(Radius, Math.Min(Rect.Width, Rect.Height) / 2));
            if (radius == 0)
            {
                Graphics.DrawRectangle(Pen, Rect);
                return;
            }

            int diameter = 2 * radius;
            using (GraphicsPath path = new GraphicsPath())
            {
                // Each arc sweeps 90° clockwise, starting at 180° (the left side), and the path
                // joins consecutive arcs with straight edges.
                path.AddArc(Rect.Left, Rect.Top, diameter, diameter, 180, 90);
                path.AddArc(Rect.Right - diameter, Rect.Top, diameter, diameter, 270, 90);
                path.AddArc(Rect.Right - diameter, Rect.Bottom - diameter, diameter, diameter, 0, 90);
                path.AddArc(Rect.Left, Rect.Bottom - diameter, diameter, diameter, 90, 90);
                path.CloseFigure();
                Graphics.DrawPath(Pen, path);
            }
        }
    }
}

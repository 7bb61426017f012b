// Stands in for Guna.UI2.WinForms, which NuGet does not serve here: the controls and components
// that Form1.Designer.cs uses, drawn with plain Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms.Enums;

namespace Guna.UI2.WinForms.Enums
{
    public enum ControlBoxType
    {
        CloseBox,
        MinimizeBox
    }
}

namespace Guna.UI2.WinForms
{
    /// <summary>
    /// The colours a control takes in one state (disabled, focused, hovered).
    /// </summary>
    public class Guna2StateColors
    {
        public Color BorderColor { get; set; }
        public Color CustomBorderColor { get; set; }
        public Color FillColor { get; set; }
        public Color ForeColor { get; set; }
        public Color PlaceholderForeColor { get; set; }
    }

    /// <summary>
    /// A button that shows its Text in ForeColor on FillColor.
    /// </summary>
    public class Guna2Button : Button
    {
        private Color fillColor;

        public int BorderRadius { get; set; }
        public Guna2StateColors DisabledState { get; } = new Guna2StateColors();

        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawn here: Mono's Button leaves the text out of a button this low.
            e.Graphics.Clear(Enabled ? FillColor : DisabledState.FillColor);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : DisabledState.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }

    /// <summary>
    /// A borderless text box filled with FillColor; DefaultText is the text it starts with.
    /// </summary>
    public class Guna2TextBox : TextBox
    {
        public Guna2TextBox()
        {
            BorderStyle = BorderStyle.None;
        }

        public Color BorderColor { get; set; }
        public int BorderRadius { get; set; }
        public int BorderThickness { get; set; }
        public string PlaceholderText { get; set; }
        public Guna2StateColors DisabledState { get; } = new Guna2StateColors();
        public Guna2StateColors FocusedState { get; } = new Guna2StateColors();
        public Guna2StateColors HoverState { get; } = new Guna2StateColors();

        public string DefaultText
        {
            get { return Text; }
            set { Text = value; }
        }

        public Color FillColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }
    }

    /// <summary>
    /// A box drawn in FillColor with a mark in IconColor; a click closes its form, or minimizes
    /// it when it is a MinimizeBox.
    /// </summary>
    public class Guna2ControlBox : Control
    {
        private Color fillColor;
        private Color iconColor;

        public ControlBoxType ControlBoxType { get; set; }

        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; Invalidate(); }
        }

        public Color IconColor
        {
            get { return iconColor; }
            set { iconColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(FillColor);
            using (var pen = new Pen(IconColor, 2))
            {
                int m = Math.Min(Width, Height) / 4;
                if (ControlBoxType == ControlBoxType.MinimizeBox)
                {
                    e.Graphics.DrawLine(pen, m, Height - m, Width - m, Height - m);
                }
                else
                {
                    e.Graphics.DrawLine(pen, m, m, Width - m, Height - m);
                    e.Graphics.DrawLine(pen, Width - m, m, m, Height - m);
                }
            }
            base.OnPaint(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Form form = FindForm();
            if (form == null) return;
            if (ControlBoxType == ControlBoxType.MinimizeBox)
            {
                form.WindowState = FormWindowState.Minimized;
            }
            else
            {
                form.Close();
            }
        }
    }

    /// <summary>
    /// Lets the user move the TargetControl's form by dragging on the TargetControl.
    /// </summary>
    public class Guna2DragControl : Component
    {
        private Control targetControl;
        private Point dragStart;

        public Guna2DragControl(IContainer container)
        {
            container.Add(this);
        }

        public double DockIndicatorTransparencyValue { get; set; }
        public bool UseTransparentDrag { get; set; }

        public Control TargetControl
        {
            get { return targetControl; }
            set
            {
                targetControl = value;
                targetControl.MouseDown += Target_MouseDown;
                targetControl.MouseMove += Target_MouseMove;
            }
        }

        private void Target_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) dragStart = e.Location;
        }

        private void Target_MouseMove(object sender, MouseEventArgs e)
        {
            Form form = targetControl.FindForm();
            if (e.Button != MouseButtons.Left || form == null) return;
            form.Location = new Point(form.Left + e.X - dragStart.X, form.Top + e.Y - dragStart.Y);
        }
    }

    /// <summary>
    /// Rounds the TargetControl's corners, again each time it is resized.
    /// </summary>
    public class Guna2Elipse : Component
    {
        private const int Radius = 10;
        private Control targetControl;

        public Guna2Elipse(IContainer container)
        {
            container.Add(this);
        }

        public Control TargetControl
        {
            get { return targetControl; }
            set
            {
                targetControl = value;
                targetControl.SizeChanged += Target_SizeChanged;
                Target_SizeChanged(targetControl, EventArgs.Empty);
            }
        }

        private void Target_SizeChanged(object sender, EventArgs e)
        {
            // Built from rectangles, one a row at the corners: libgdiplus cannot hold a curved
            // region as large as the form.
            int width = targetControl.Width;
            int height = targetControl.Height;
            var region = new Region(new Rectangle(0, Radius, width, height - 2 * Radius));
            for (int y = 0; y < Radius; y++)
            {
                int inset = Radius - (int)Math.Sqrt(Radius * Radius - (Radius - y) * (Radius - y));
                region.Union(new Rectangle(inset, y, width - 2 * inset, 1));
                region.Union(new Rectangle(inset, height - 1 - y, width - 2 * inset, 1));
            }
            targetControl.Region = region;
        }
    }
}

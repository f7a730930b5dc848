using System.Drawing;
using System.Windows.Forms;

namespace MelraZo
{
    /// <summary>The check boxes of the update dialog.</summary>
    public class CheckBoxPELVELIA : CheckBox
    {
    }

    public static class GUIHelper
    {
        public static void ShowError(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>A controller answered a command with another command than expected.</summary>
    public class WrongCommandException : System.Exception
    {
        public WrongCommandException(string message) : base(message) { }
    }
}

namespace MelraZo.GUI
{
    /// <summary>A flat button that draws three bars: it opens the main menu.</summary>
    public class HamburgerButton : Button
    {
        public HamburgerButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush brush = new SolidBrush(Enabled ? Color.Orange : Color.Gray))
            {
                int h = System.Math.Max(2, Height / 8);
                for (int i = 0; i < 3; i++)
                    e.Graphics.FillRectangle(brush, 3, Height / 5 + i * (Height * 3 / 10), Width - 6, h);
            }
        }
    }
}

// Stand-in for the MetroFramework (MetroModernUI) controls, which are not served here:
// each is the Windows Forms control it stands for, with only the members LogSeeker sets.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroLabel : Label
    {
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
        public MetroLabelSize FontSize { get; set; }
        public MetroLabelWeight FontWeight { get; set; }
    }

    public class MetroButton : Button
    {
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
        public MetroButtonSize FontSize { get; set; }
        public MetroButtonWeight FontWeight { get; set; }
        public bool Highlight { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseSelectable { get; set; }

        // A MetroButton draws its own flat face and text; Mono's Button leaves the text out
        // when it does not fit the button's height less its padding.
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Enabled ? BackColor : Color.LightGray);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.DimGray, ButtonBorderStyle.Solid);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : Color.Gray,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }

    public class MetroCheckBox : CheckBox
    {
        public bool UseSelectable { get; set; }
    }

    public class MetroTextBox : TextBox
    {
        public MetroButton CustomButton { get; } = new MetroButton();
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
        public MetroTextBoxSize FontSize { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseSelectable { get; set; }
        public Color WaterMarkColor { get; set; }
        public Font WaterMarkFont { get; set; }
    }

    public class MetroComboBox : ComboBox
    {
        public MetroComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public MetroComboBoxSize FontSize { get; set; }
        public bool UseSelectable { get; set; }
    }

    public class MetroGrid : DataGridView
    {
    }
}

// Stand-in for the MetroFramework (MetroModernUI) library, which is not served here:
// the style enums, MetroStyleManager and MetroForm, with only the members LogSeeker sets.
using System.ComponentModel;
using System.Windows.Forms;

namespace MetroFramework
{
    public enum MetroColorStyle { Default, Blue }
    public enum MetroThemeStyle { Default, Light }
    public enum MetroTextBoxSize { Small, Medium }
    public enum MetroButtonSize { Small, Medium }
    public enum MetroButtonWeight { Light, Regular }
    public enum MetroLabelSize { Small, Medium }
    public enum MetroLabelWeight { Light, Regular }
    public enum MetroComboBoxSize { Small, Medium }
}

namespace MetroFramework.Components
{
    public class MetroStyleManager : Component
    {
        public ContainerControl Owner { get; set; }
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
    }
}

namespace MetroFramework.Forms
{
    using MetroFramework.Components;

    public class MetroForm : Form
    {
        public MetroStyleManager StyleManager { get; set; }
    }
}

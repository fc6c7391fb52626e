/*
 * Hosts a ruleset editor control in a window whose dialog result mirrors the ruleset's stored
 * result. Save forwards a "Save" request to the ruleset, Close first asks the control whether
 * closing is allowed, and closing turns a Windows Forms OK into true.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Image_Convert.Rul
{
    /// <summary>
    /// Interaction logic for Frame.xaml
    /// </summary>
    public partial class Frame : Window
    {
        public Frame()
        {
            InitializeComponent();
        }

        public Frame(Ruleset ruleset)
        {
            // The ruleset is assigned only after InitializeComponent, because the named rsui
            // control is created there.
            InitializeComponent();
            rsui.Ruleset = ruleset;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            rsui.Ruleset.OnSet("Save", null);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (rsui.OnCanCloseRS())
            {
                this.Close();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The result defaults to false, so a null ruleset or any result other than OK reports
            // cancellation.
            this.DialogResult = false;
            if (rsui.Ruleset != null && rsui.Ruleset.Result is System.Windows.Forms.DialogResult)
            {
                System.Windows.Forms.DialogResult result = (System.Windows.Forms.DialogResult)rsui.Ruleset.Result;
                this.DialogResult = result == System.Windows.Forms.DialogResult.OK;
            }
        }
    }
}

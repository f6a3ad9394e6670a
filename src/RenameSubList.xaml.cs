/*
 * Dialog for editing one name: SubListName reads and writes the text box directly, and OK sets
 * DialogResult true, which closes the modal window.
 */
using System.Windows;
using System.Windows.Controls;

namespace TodoList {
  /// <summary>
  /// Interaction logic for RenameSubList.xaml
  /// </summary>
  public partial class RenameSubList : Window {
    public string SubListName {
      get { return txtSubListName.Text; }
      set { txtSubListName.Text = value; }
    }

    public RenameSubList() {
      InitializeComponent();
    }

    private void btnOK_Click(object sender, RoutedEventArgs e) {
      this.DialogResult = true;
    }
  }
}

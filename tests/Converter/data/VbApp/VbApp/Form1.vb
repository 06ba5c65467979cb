' Wires the form's control events: the button sets the progress bar, switches tabs and copies the
' text box into the label, the combo box drives the radio button, and the exit menu item closes
' the form.
Imports System.Windows.Forms

Public Class Form1
    Inherits Form

    Private Sub Button1_Click(ByVal sender As Object, ByVal e As System.EventArgs) Handles Button1.Click
        Me.ProgressBar1.Value = 50
        ' Tab indexes are zero-based, so 1 selects the second tab.
        Me.TabControl1.SelectedIndex = 1
        Dim Selected As Integer
        Selected = Me.TabControl1.SelectedIndex
        Dim Node As New TreeNode("Root")
        Me.Label1.Text = Me.TextBox1.Text
    End Sub

    Private Sub ComboBox1_SelectedIndexChanged(ByVal sender As Object, ByVal e As System.EventArgs) Handles ComboBox1.SelectedIndexChanged
        ' SelectedIndex is -1 with nothing selected and 0 for the first item, so both cases leave
        ' the radio button unchecked.
        Me.RadioButton1.Checked = Me.ComboBox1.SelectedIndex > 0
    End Sub

    Private Sub CheckBox1_CheckedChanged(ByVal sender As Object, ByVal e As System.EventArgs) Handles CheckBox1.CheckedChanged
    End Sub

    Private Sub ExitToolStripMenuItem_Click(ByVal sender As Object, ByVal e As System.EventArgs) Handles ExitToolStripMenuItem.Click
        Me.Close()
    End Sub
End Class

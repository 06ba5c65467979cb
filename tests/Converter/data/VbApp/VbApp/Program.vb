' Entry point that runs Form1 as the application's main window.
Imports System.Windows.Forms

Module Program
    ''' <summary>
    ''' Windows Forms requires a single-threaded apartment thread.
    ''' </summary>
    <System.STAThread>
    Sub Main()
        Application.Run(New Form1())
    End Sub
End Module

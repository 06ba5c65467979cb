namespace Suite
{
    public class Form1 : System.Windows.Forms.Form
    {
    }
}

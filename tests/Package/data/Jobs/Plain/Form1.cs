namespace Plain
{
    public class Form1 : System.Windows.Forms.Form
    {
    }
}

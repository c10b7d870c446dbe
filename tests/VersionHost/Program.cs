using System;
using System.Windows.Forms;
using WelviVan;

/// <summary>
/// Shows DialogVersion as the entry program and prints each label's name and text, then closes it.
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        DialogVersion dialog = new DialogVersion();
        dialog.Shown += (s, e) =>
        {
            foreach (Control c in dialog.Controls)
                if (c is Label)
                    Console.WriteLine(c.Name + "=" + c.Text);
            dialog.Close();
        };
        dialog.ShowDialog();
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using WelviVan;

/// <summary>
/// Shows the photo rows of the tab-separated file named on the command line (date, file path,
/// latitude, longitude) in a grid with the group panel above it, and offers the text export and the
/// version box from its menu.
/// </summary>
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        List<Data> rows = File.ReadLines(args[0])
            .Where(line => line.Trim().Length > 0)
            .Select(line => line.Split('\t'))
            .Select(f => new Data
            {
                DT = DateTime.Parse(f[0], CultureInfo.InvariantCulture),
                PATH = f[1],
                LATITUDE = double.Parse(f[2], CultureInfo.InvariantCulture),
                LONGITUDE = double.Parse(f[3], CultureInfo.InvariantCulture)
            }).ToList();

        Form form = new Form { Text = "Photos", ClientSize = new Size(620, 420) };
        C1FlexGrid grid = new C1FlexGrid { Dock = DockStyle.Fill };
        grid.DataSource = rows.Select(d => new { Date = d.DT, File = Path.GetFileName(d.PATH), Folder = Path.GetDirectoryName(d.PATH), d.LATITUDE, d.LONGITUDE }).ToList();
        form.Controls.Add(grid);
        try
        {
            form.Controls.Add(new C1FlexGridGroupPanel { Dock = DockStyle.Top, FlexGrid = grid });
        }
        catch (LicenseException e)
        {
            // The panel is licensed; without a licence the host shows why and carries on without it.
            form.Controls.Add(new Label { Dock = DockStyle.Top, Height = 40, ForeColor = Color.DarkRed, Text = e.Message });
        }

        ToolStripMenuItem number = new ToolStripMenuItem("Number") { CheckOnClick = true };
        ToolStripMenuItem date = new ToolStripMenuItem("Date") { CheckOnClick = true };
        ToolStripMenuItem fullPath = new ToolStripMenuItem("Full path") { CheckOnClick = true };
        ToolStripMenuItem file = new ToolStripMenuItem("File");
        file.DropDownItems.AddRange(new ToolStripItem[] { number, date, fullPath, new ToolStripSeparator() });
        file.DropDownItems.Add("Text out...", null, (s, e) =>
        {
            using (SaveFileDialog save = new SaveFileDialog { Filter = "Text (*.txt)|*.txt" })
            {
                if (save.ShowDialog(form) != DialogResult.OK)
                    return;
                using (DialogTextOutTask export = new DialogTextOutTask { DataList = rows, PathOut = save.FileName })
                {
                    export.Flag = new[] { number.Checked, date.Checked, fullPath.Checked };
                    export.ShowDialog(form);
                }
            }
        });
        file.DropDownItems.Add("Version...", null, (s, e) =>
        {
            using (DialogVersion version = new DialogVersion())
                version.ShowDialog(form);
        });
        MenuStrip menu = new MenuStrip();
        menu.Items.Add(file);
        form.MainMenuStrip = menu;
        form.Controls.Add(menu);
        Application.Run(form);
    }
}

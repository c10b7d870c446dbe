using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WelviVan;
using Xunit;

/// <summary>
/// The two dialogs of 002_WelviVan, shown on screen as the app shows them.
/// </summary>
public class DialogTests
{
    static List<Data> Rows(int count)
    {
        // Rows differ by one day and by one degree each, with file names img0.jpg, img1.jpg and so
        // on.
        return Enumerable.Range(0, count).Select(i => new Data
        {
            DT = new DateTime(2020, 1, 2, 3, 4, 5).AddDays(i),
            PATH = Path.Combine("/photos", "img" + i + ".jpg"),
            LATITUDE = 35.5 + i,
            LONGITUDE = 139.25 + i
        }).ToList();
    }

    static DialogTextOutTask Dialog(List<Data> rows, string path)
    {
        return new DialogTextOutTask { DataList = rows, PathOut = path };
    }

    [Theory]
    [InlineData(false, false, false)]
    [InlineData(true, false, true)]
    [InlineData(false, true, false)]
    [InlineData(true, true, true)]
    public void TextOutWritesTheColumnsTheFlagsAskFor(bool number, bool date, bool fullPath)
    {
        string path = Path.GetTempFileName();
        List<Data> rows = Rows(3);
        DialogTextOutTask dialog = Dialog(rows, path);
        // The flags are, in order: row number, date, full path. File name, latitude and longitude
        // are always written.
        dialog.Flag = new[] { number, date, fullPath };
        dialog.Separator = ",";
        dialog.Code = Encoding.UTF8;

        Assert.Equal(DialogResult.OK, dialog.ShowDialog());

        string[] lines = File.ReadAllLines(path, Encoding.UTF8);
        Assert.Equal(rows.Count, lines.Length);
        // Expected columns: a number from 1, the date in the current culture's "G" format, file
        // name, latitude, longitude, then the full path.
        for (int i = 0; i < rows.Count; i++)
        {
            List<string> cols = new List<string>();
            if (number) cols.Add((i + 1).ToString());
            if (date) cols.Add(rows[i].DT.ToString("G"));
            cols.Add("img" + i + ".jpg");
            cols.Add(rows[i].LATITUDE.ToString());
            cols.Add(rows[i].LONGITUDE.ToString());
            if (fullPath) cols.Add(rows[i].PATH);
            Assert.Equal(string.Join(",", cols), lines[i]);
        }
    }

    [Fact]
    public void TextOutCancelKeepsTheRowsWrittenSoFar()
    {
        string path = Path.GetTempFileName();
        // There are enough rows that writing is still under way when the first progress report
        // comes.
        List<Data> rows = Rows(300000);
        DialogTextOutTask dialog = Dialog(rows, path);
        BackgroundWorker worker = (BackgroundWorker)typeof(DialogTextOutTask)
            .GetField("backgroundWorker1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        Button cancel = (Button)dialog.Controls["button1"];
        string shown = null;
        // ProgressChanged runs on the dialog's thread, so the button can be clicked from here.
        worker.ProgressChanged += (s, e) =>
        {
            if (e.ProgressPercentage != 1) return;
            shown = dialog.Controls["label1"].Text;
            cancel.PerformClick();
        };

        Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());

        Assert.Equal("img0.jpg", shown);
        // With no Separator, Code or Flag set, the dialog writes tab-separated UTF-16 with only
        // the name and the coordinates.
        string[] lines = File.ReadAllLines(path, Encoding.Unicode);
        // Cancel keeps at least the first row and stops before the last.
        Assert.InRange(lines.Length, 1, rows.Count - 1);
        Assert.Equal("img0.jpg\t35.5\t139.25", lines[0]);
    }

    [Fact]
    public void TextOutToAnUnwritablePathEndsCancel()
    {
        // The folder is a fresh GUID that does not exist, so the file cannot be created.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "out.txt");

        Assert.Equal(DialogResult.Cancel, Dialog(Rows(2), path).ShowDialog());
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void VersionShowsTheVersionsAndTheEntryProgramsCopyright()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "VersionHost.exe") + "\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        Dictionary<string, string> labels = new Dictionary<string, string>();
        using (Process host = Process.Start(start))
        {
            string line;
            // Output is read to the end before waiting, so a full pipe cannot stall the host. Each
            // line is name=value, split at the first '='.
            while ((line = host.StandardOutput.ReadLine()) != null)
                labels[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            Assert.True(host.WaitForExit(60000));
        }

        Assert.Equal("Version " + typeof(DialogVersion).Assembly.GetName().Version, labels["label2"]);
        Assert.Equal("Version " + AssemblyName.GetAssemblyName(Path.Combine(dir, "C1.Win.4.8.dll")).Version, labels["label4"]);
        Assert.Equal("", labels["label6"]);
        Assert.Equal("", labels["label8"]);
        Assert.Equal("Copyright (C) Version Host", labels["label9"]);
    }
}

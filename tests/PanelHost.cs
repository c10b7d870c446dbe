using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.C1FlexGrid;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A row of the grid the panel groups.</summary>
public class Photo
{
    [DisplayName("Country name")]
    public string Country { get; set; }
    public string City { get; set; }
    public int Year { get; set; }
}

/// <summary>
/// A form as a host application builds it: a group panel docked above a grid filled from a list,
/// shown on screen. Tests begin behind the licence check: the panel is built with the control's
/// validation cache set.
/// </summary>
sealed class PanelHost : IDisposable
{
    public readonly Form Form;
    public readonly C1FlexGrid Grid;
    public readonly C1FlexGridGroupPanel Panel;

    public PanelHost()
    {
        Form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(10, 10), ClientSize = new Size(600, 400) };
        Grid = new C1FlexGrid { Dock = DockStyle.Fill, DataSource = Photos() };
        Panel = NewPanel();
        Panel.Dock = DockStyle.Top;
        Panel.Height = 70;
        Panel.FlexGrid = Grid;
        Form.Controls.Add(Grid);
        Form.Controls.Add(Panel);
        Form.Show();
        Mouse.Pump();
    }

    public static List<Photo> Photos()
    {
        return new List<Photo>
        {
            new Photo { Country = "Japan", City = "Osaka", Year = 2019 },
            new Photo { Country = "France", City = "Paris", Year = 2018 },
            new Photo { Country = "Japan", City = "Kyoto", Year = 2018 },
            new Photo { Country = "France", City = "Lyon", Year = 2019 },
            new Photo { Country = "Japan", City = "Osaka", Year = 2018 }
        };
    }

    /// <summary>Builds a panel behind the licence check, as the tests begin.</summary>
    public static C1FlexGridGroupPanel NewPanel()
    {
        typeof(C1FlexGridGroupPanel).GetField("_th", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (bool?)true);
        return new C1FlexGridGroupPanel();
    }

    /// <summary>Groups the grid by the named properties, in order.</summary>
    public void GroupBy(params string[] names)
    {
        Grid.GroupDescriptions = names.Select(n => new GroupDescription(n, ListSortDirection.Ascending, true)).ToList();
        Mouse.Pump();
    }

    public List<string> GroupNames()
    {
        return Grid.GroupDescriptions == null ? new List<string>() : Grid.GroupDescriptions.Select(g => g.PropertyName).ToList();
    }

    /// <summary>The elements the panel shows.</summary>
    public List<Element> Items
    {
        get { return Panel.XView.Element.Children.ToList(); }
    }

    /// <summary>The screen point at an element's centre, or at its left or right quarter.</summary>
    public Point ScreenPoint(Element e, float fraction = 0.5f)
    {
        int x = 0, y = 0;
        for (Element p = e; p != null; p = p.Parent) { x += p.Location.X; y += p.Location.Y; }
        int border = SystemInformation.BorderSize.Width;
        Point scroll = Panel.XView.ScrollPosition;
        return Panel.XView.PointToScreen(new Point(border + scroll.X + x + (int)(e.Width * fraction), border + scroll.Y + y + e.Height / 2));
    }

    /// <summary>The screen point at the middle of the grid's header cell for a column.</summary>
    public Point HeaderPoint(int column)
    {
        int x = Grid.Cols.Take(column).Count(c => c.Visible) * 110 + 55;
        return Grid.PointToScreen(new Point(x, 5));
    }

    public void Dispose()
    {
        Form.Close();
        Form.Dispose();
        Mouse.Pump();
    }
}

/// <summary>
/// Moves and presses the real mouse of the X display the tests run on (XTest), then lets the
/// forms handle what it sent.
/// </summary>
static class Mouse
{
    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
    [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);
    [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, int isPress, ulong delay);

    static readonly IntPtr Display = XOpenDisplay(IntPtr.Zero);

    public static void MoveTo(Point screen)
    {
        XTestFakeMotionEvent(Display, -1, screen.X, screen.Y, 0);
        XFlush(Display);
        Pump();
    }

    public static void Down(MouseButtons button = MouseButtons.Left)
    {
        XTestFakeButtonEvent(Display, button == MouseButtons.Right ? 3u : 1u, 1, 0);
        XFlush(Display);
        Pump();
    }

    public static void Up(MouseButtons button = MouseButtons.Left)
    {
        XTestFakeButtonEvent(Display, button == MouseButtons.Right ? 3u : 1u, 0, 0);
        XFlush(Display);
        Pump();
    }

    /// <summary>Presses at one point, moves through the others and releases at the last.</summary>
    public static void Drag(params Point[] path)
    {
        MoveTo(path[0]);
        Down();
        foreach (Point p in path.Skip(1))
            MoveTo(p);
        Up();
    }

    public static void Click(Point screen, MouseButtons button = MouseButtons.Left)
    {
        MoveTo(screen);
        Down(button);
        Up(button);
    }

    public static void Pump()
    {
        for (int i = 0; i < 8; i++)
        {
            Application.DoEvents();
            Thread.Sleep(15);
        }
    }
}

using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

/// <summary>
/// The group panel's jobs, through the panel as a host joins it to a grid on screen.
/// </summary>
public class PanelTests
{
    [Fact]
    public void ShowsTheHintThenOneItemPerGroupInOrder()
    {
        using (PanelHost host = new PanelHost())
        {
            Assert.Equal("Drag a column here to group by that column.", Assert.IsType<EmptyGroupLabel>(Assert.Single(host.Items)).Text);

            host.GroupBy("Country", "Year");

            Assert.Equal(new[] { "Country name", "Year" }, host.Items.Cast<GroupPanelItem>().Select(i => i.Caption));
        }
    }
}

/*
 * Opens the main form and checks how Load bound the athlete and class grids, their column
 * captions, the time format and the three tabs, and that switching tabs keeps the captions.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FenvaLor.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadBindsGridsWithSchemaCaptionsAndKeepsThreeTabs()
        {
            using (var form = FormDriver.Open())
            {
                Assert.Equal("FenvaLor - v.1.0   build: 0.0", form.Text);
                var athletes = form.Field<DataGridView>("dataGridView1");
                var classes = form.Field<DataGridView>("dataGridView2");
                Assert.Equal("athlete", athletes.DataMember);
                Assert.Equal("class", classes.DataMember);
                Assert.Equal(new[] { "Start number", "Last name", "First name", "Start time", "Group", "Tag", "Tag 2" },
                    athletes.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                Assert.Equal(new[] { "First start number", "Last start number", "First start time", "Start interval", "Parallel starts", "Check type", "Red group" },
                    classes.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                // "T" is the long time pattern, so only the time of a start-time DateTime is
                // shown.
                Assert.Equal("T", athletes.Columns["starttime"].DefaultCellStyle.Format);
                var tabs = form.Field<TabControl>("tabControlET6");
                Assert.Equal(new[] { "Classes", "Startlist", "Log" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                // Selecting the Startlist tab makes the grid show and lay out its columns. The
                // caption is checked again afterwards to make sure that does not reset it.
                tabs.SelectedIndex = 1;
                Application.DoEvents();
                Assert.Equal("Start time", athletes.Columns["starttime"].HeaderText);
            }
        }
    }
}

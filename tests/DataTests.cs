/*
 * Each test gets a fresh main form and an empty temporary folder, loads race data either by
 * importing an eTiming start list or by opening saved XML, and checks the athlete, class and tag
 * tables the form fills from it. The form's own handlers and fields are reached by name through
 * FormDriver, so the tests follow the path that a menu click or a file dialog's OK would take.
 * Rows and Tags turn tables into one comparable string. The tests cover saving and reopening, the
 * class limit, a broken file, and which tags make it into the tag table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FenvaLor.Tests
{
    public class DataTests : IDisposable
    {
        /// <summary>
        /// Five starters in two classes: H21 has start numbers 1 to 3 at 30-second gaps and D21 has
        /// 10 and 11 two minutes apart. Hansen has no ecard, and Berg has a second one.
        /// </summary>
        const string ETiming = @"<?xml version=""1.0""?>
<startlist>
  <start startno=""3"" fornavn=""Kari"" etternavn=""Nordmann"" starttid=""10:00:00"" ecard=""503"" ecard2="""" klasse=""H21"" />
  <start startno=""10"" fornavn=""Anne"" etternavn=""Lie"" starttid=""10:00:10"" ecard=""510"" ecard2="""" klasse=""D21"" />
  <start startno=""1"" fornavn=""Ola"" etternavn=""Hansen"" starttid=""10:00:30"" ecard="""" ecard2="""" klasse=""H21"" />
  <start startno=""2"" fornavn=""Per"" etternavn=""Berg"" starttid=""10:01:00"" ecard=""502"" ecard2=""602"" klasse=""H21"" />
  <start startno=""11"" fornavn=""Siri"" etternavn=""Dahl"" starttid=""10:02:10"" ecard=""511"" ecard2="""" klasse=""D21"" />
</startlist>";

        /// <summary>
        /// xUnit builds a new instance for every test, so each test has its own form and folder,
        /// and Dispose removes both.
        /// </summary>
        readonly global::FenvaLor.FenvaLor form = FormDriver.Open();
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            // The form goes first, so nothing it holds is left open when the folder is deleted.
            form.Dispose();
            Directory.Delete(dir, true);
        }

        DataTable Athletes { get { return form.Field<DataSet>("race").Tables["athlete"]; } }
        DataTable Classes { get { return form.Field<DataSet>("race").Tables["class"]; } }

        /// <summary>
        /// Cells are joined with commas and rows with "|", and DateTime cells show only HH:mm:ss.
        /// DBNull turns into an empty string, so a row (5, DBNull) reads "5,".
        /// </summary>
        static string Rows(DataTable table)
        {
            return string.Join("|", table.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(v =>
                v is DateTime ? ((DateTime)v).ToString("HH:mm:ss") : v.ToString()))));
        }

        string Tags()
        {
            return Rows(form.Field<DataTable>("tags"));
        }

        void Import()
        {
            // The file goes through the eTiming dialog's FileOk handler with its FileName already
            // set, so no dialog is shown.
            string file = Path.Combine(dir, "etiming.xml");
            File.WriteAllText(file, ETiming);
            form.Field<OpenFileDialog>("openeTimingFile").FileName = file;
            form.Call("openeTimingFile_FileOk", null, new CancelEventArgs());
        }

        // Opens a file as File > Open XML... does, and gives the messages it showed.
        List<string> OpenXml(string file)
        {
            form.Field<OpenFileDialog>("openFileDialog1").FileName = file;
            return FormDriver.MessagesDuring(() => form.Call("openFileDialog1_FileOk", null, new CancelEventArgs()));
        }

        [Fact]
        public void ImportETimingGivesAthletesClassesAndTags()
        {
            Import();
            // Empty ecard attributes become 0, not DBNull, and Group is left empty for every
            // athlete.
            Assert.Equal("3,Nordmann,Kari,10:00:00,,503,0|10,Lie,Anne,10:00:10,,510,0|1,Hansen,Ola,10:00:30,,0,0|"
                + "2,Berg,Per,10:01:00,,502,602|11,Dahl,Siri,10:02:10,,511,0", Rows(Athletes));
            // Each class has its lowest and highest start number and its earliest start time. H21
            // spans 1 to 3 from 10:00:00 with a 30-second interval. D21 spans 10 to 11 from
            // 10:00:10 with an interval of 120, because its two starts are 10:00:10 and 10:02:10.
            Assert.Equal("1,3,10:00:00,30,1,1,|10,11,10:00:10,120,1,1,", Rows(Classes));
            // There is one row for each non-empty ecard. Hansen is missing, and Berg appears
            // twice, with 502 and 602.
            Assert.Equal("3,503|10,510|2,502|2,602|11,511", Tags());
            Assert.Equal(5, form.Field<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            Assert.Equal(2, form.Field<DataGridView>("dataGridView2").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
        }

        [Fact]
        public void SaveWritesIndentedUtf16XmlThatOpenReadsBack()
        {
            Import();
            string athletes = Rows(Athletes), classes = Rows(Classes), tags = Tags();
            string file = Path.Combine(dir, "race.xml");
            form.Field<SaveFileDialog>("saveFileDialog1").FileName = file;
            form.Call("saveFileDialog1_FileOk", null, new CancelEventArgs());
            byte[] bytes = File.ReadAllBytes(file);
            // FF FE followed by '<' and a zero byte means UTF-16 little-endian with a byte-order
            // mark.
            Assert.Equal(new byte[] { 0xFF, 0xFE, (byte)'<', 0 }, bytes.Take(4));
            // Carriage returns are removed so that the check for two-space indentation holds
            // whatever line ending the platform writes.
            Assert.Contains("\n  <athlete>\n    <startnumber>3</startnumber>", File.ReadAllText(file).Replace("\r", ""));

            // Both the data set and the separate tag table are emptied, so anything found
            // afterwards must have come from the saved file.
            form.Field<DataSet>("race").Clear();
            form.Field<DataTable>("tags").Clear();
            Assert.Empty(OpenXml(file));
            Assert.Equal(athletes, Rows(Athletes));
            Assert.Equal(classes, Rows(Classes));
            Assert.Equal(tags, Tags());
        }

        [Fact]
        public void OpenWarnsOverThirtyTwoClassesAndReportsABrokenFile()
        {
            string file = Path.Combine(dir, "classes.xml");
            // Classes are added one at a time. From 32 classes on, the set is saved and opened
            // again after each one, so both 32 classes (no message) and 33 classes (the warning)
            // are checked.
            for (int i = 1; i <= 33; i++)
            {
                Classes.Rows.Add((short)i, (short)i, DateTime.Today, "60", null, null, null);
                if (i < 32)
                    continue;
                form.Field<DataSet>("race").WriteXml(file);
                Assert.Equal(i > 32 ? new[] { "MAX 32 classes!!!!!" } : new string[0], OpenXml(file));
                // The warning does not stop the load, and opening the file does not add a second
                // copy of the rows already in the table.
                Assert.Equal(i, Classes.Rows.Count);
            }

            string broken = Path.Combine(dir, "broken.xml");
            File.WriteAllText(broken, "this is not a race");
            var messages = OpenXml(broken);
            // A file that is not XML gives exactly one message, beginning "openfile - ", and the
            // form stays open.
            Assert.Single(messages);
            Assert.StartsWith("openfile - ", messages[0]);
            Assert.False(form.IsDisposed);
        }

        [Fact]
        public void TagTableHoldsEachNonZeroTagOfAthletesWithStartNumbers()
        {
            // The athlete without a start number has tags 900 and 901 but gets no tag rows. Ida's
            // tags are 0 and DBNull and also give none.
            Athletes.Rows.Add(null, "Nummerløs", "Nils", null, null, 900, 901);
            Athletes.Rows.Add((short)5, "En", "Eva", null, null, 105, 0);
            Athletes.Rows.Add((short)6, "To", "Tor", null, null, 106, 206);
            Athletes.Rows.Add((short)7, "Ingen", "Ida", null, null, 0, null);
            form.Call("refill_tags");
            // Athlete 6 gives two rows, one for each tag, and a tag of 0 is left out.
            Assert.Equal("5,105|6,106|6,206", Tags());
        }
    }
}

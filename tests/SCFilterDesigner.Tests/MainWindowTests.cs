/*
 * Drives frmMain through the Ui helpers the way a user would: it fills in the analog design fields
 * and clicks Calculate, edits stages in property grids, and saves, reopens and exports designs.
 * The tests check what the user would see: the analog stage list, the SC blocks that frmSCDesign
 * realizes from it, message boxes for bad input or a bad file, and the file written from the plot.
 * Each test opens its own frmMain and disposes it at the end, and the forms pass stages to each
 * other through GlobalNotifier.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SCFilterDesigner.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartOpensBothWindowsAndTheWindowMenuBringsBackAClosedOne()
        {
            using (frmMain main = Ui.StartMain())
            {
                frmSCDesign scDesign = Ui.Get<frmSCDesign>(main, "scDesign");
                frmPlot plot = Ui.Get<frmPlot>(main, "plot");
                Assert.Equal("SC Filter Designer", main.Text);
                // Both lists are ordered by title, so the comparison does not depend on the order
                // in which MdiChildren lists the windows.
                Assert.Equal(new Form[] { scDesign, plot }.OrderBy(f => f.Text), main.MdiChildren.OrderBy(f => f.Text));
                Assert.True(scDesign.Visible && plot.Visible);

                // Closing the plot only hides it, and the same undisposed form is what the Window
                // menu item shows again.
                plot.Close();
                Assert.False(plot.Visible);
                Assert.False(plot.IsDisposed);

                Ui.Get<ToolStripMenuItem>(main, "plotToolStripMenuItem").PerformClick();
                Assert.True(plot.Visible);
            }
        }

        [Fact]
        public void DesignListsTheStagesAndRealizesThem()
        {
            using (frmMain main = Ui.StartMain())
            {
                frmSCDesign scDesign = Ui.Design(main, FilterType.LowPass, FilterCoeffType.Butterworth, 4, "1k", "20k");

                FilterStage[] stages = Ui.Get<ListBox>(main, "lbAnalogStages").Items.Cast<FilterStage>().ToArray();
                Assert.Equal(2, stages.Length);
                Assert.All(stages, s => Assert.Equal(FilterType.LowPass, s.Type));
                Assert.All(stages, s => Assert.Equal(1000, s.FoProp, 6));
                Assert.Equal(0.541, stages[0].Q, 3);
                Assert.Equal(1.307, stages[1].Q, 3);
                // frmSCDesign has already realized each analog stage as an SCBiquad at the Fs
                // typed into the main window, "20k".
                Collection<SCBlock> blocks = scDesign.GetStages();
                Assert.Equal(2, blocks.Count);
                Assert.All(blocks, b => Assert.IsType<SCBiquad>(b));
                Assert.All(blocks, b => Assert.Equal(20000, b.Fs));
            }
        }
        [Fact]
        public void EditingAStageResendsItAndRealizesItAgain()
        {
            using (frmMain main = Ui.StartMain())
            {
                frmSCDesign scDesign = Ui.Design(main, FilterType.LowPass, FilterCoeffType.Butterworth, 4, "1k", "20k");
                Collection<FilterStage> sent = null;
                // The handler keeps its argument only when that is a collection of analog stages;
                // the as-cast leaves sent null for any other argument.
                GlobalNotifier.SignIn((sender, args) => sent = args as Collection<FilterStage>, new[] { true, false });

                Ui.Get<ListBox>(main, "lbAnalogStages").SelectedIndex = 0;
                PropertyGrid grid = Ui.Get<PropertyGrid>(main, "pgAnalogStage");
                FilterStage stage = (FilterStage)grid.SelectedObject;
                // Fo is set to the text "2k", the form a user types into the grid, and then the
                // grid's handler is called by hand with the grid as sender.
                TypeDescriptor.GetProperties(stage)["Fo"].SetValue(stage, "2k");
                Ui.Call(main, "pgAnalogStage_PropertyValueChanged", grid, null);

                // The edited stage object itself is resent, and only the first SC block moves to 2
                // kHz while the second stays at 1 kHz.
                Assert.Same(stage, sent[0]);
                Assert.Equal(2000, scDesign.GetStages()[0].FoProp);
                Assert.Equal(1000, scDesign.GetStages()[1].FoProp);
            }
        }

        [Fact]
        public void AWrongEntryShowsAMessageAndKeepsTheDesign()
        {
            using (frmMain main = Ui.StartMain())
            {
                frmSCDesign scDesign = Ui.Design(main, FilterType.LowPass, FilterCoeffType.Butterworth, 4, "1k", "20k");
                ListBox list = Ui.Get<ListBox>(main, "lbAnalogStages");
                object[] stages = list.Items.Cast<object>().ToArray();
                Collection<SCBlock> blocks = scDesign.GetStages();

                // an empty field fails before anything is built
                Assert.NotNull(Ui.MessageOf(() => Ui.Design(main, FilterType.LowPass, FilterCoeffType.Butterworth, 2, "", "20k")));
                // Fs = 0: the SC blocks refuse, and the SC window keeps its blocks
                Assert.Contains("Creation Error", Ui.MessageOf(() => Ui.Design(main, FilterType.HighPass, FilterCoeffType.Butterworth, 2, "1k", "0")));

                // After both failures the earlier stage list, SC blocks and sampling frequency
                // must be unchanged, compared element by element.
                Assert.Equal(stages, list.Items.Cast<object>());
                Assert.Equal(blocks, scDesign.GetStages());
                Assert.Equal(20000, scDesign.PreferredSamplingFrequency);
            }
        }

        [Fact]
        public void ADesignSavedAndOpenedAgainComesBackAsItWas()
        {
            // The temp file is written by SaveDesign and read back by a second, fresh frmMain, so
            // nothing can carry over in memory.
            string file = Path.GetTempFileName();
            Collection<SCBlock> saved;
            using (frmMain main = Ui.StartMain())
            {
                frmSCDesign scDesign = Ui.Design(main, FilterType.LowPass, FilterCoeffType.ChebychevI, 5, "1k", "20k");
                // The second stage is toggled to SC2ndOrder before saving, so the file must keep
                // the kind of block as well as the stages.
                Ui.Get<ListBox>(scDesign, "lbStageList").SelectedIndex = 1;
                Ui.Call(scDesign, "toggleBiquad2ndOrderFilterToolStripMenuItem_Click", null, EventArgs.Empty);
                saved = scDesign.GetStages();
                // saved where the decimal separator is a comma, opened where it is a point
                CultureInfo culture = CultureInfo.CurrentCulture;
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Ui.Call(main, "SaveDesign", file);
                // The culture is restored right after saving, so the reopening runs in the test's
                // own culture.
                CultureInfo.CurrentCulture = culture;
            }
            using (frmMain main = Ui.StartMain())
            {
                Ui.Call(main, "OpenDesign", file);

                FilterStage[] stages = Ui.Get<ListBox>(main, "lbAnalogStages").Items.Cast<FilterStage>().ToArray();
                Assert.Equal(new[] { "LowPass1", "LowPass", "LowPass" }, stages.Select(s => s.Type.ToString()));
                Assert.Equal(new[] { 289.5, 655.2, 994.1 }, stages.Select(s => Math.Round(s.FoProp, 1)));
                Collection<SCBlock> blocks = Ui.Get<frmSCDesign>(main, "scDesign").GetStages();
                Assert.Equal(saved.Select(b => b.GetType()), blocks.Select(b => b.GetType()));
                Assert.IsType<SC2ndOrder>(blocks[1]);
                for (int i = 0; i < saved.Count; i++)
                {
                    Assert.Equal(saved[i].ToString(), blocks[i].ToString());
                    Assert.Equal(saved[i].Fs, blocks[i].Fs);
                    Assert.Equal(saved[i].Cap.Select(c => Math.Round(c, 12)), blocks[i].Cap.Select(c => Math.Round(c, 12)));
                    // CapTotal is compared as a ratio to 1 with 12 decimals, a relative check that
                    // fits values in the picofarad range.
                    Assert.Equal(1, blocks[i].CapTotal / saved[i].CapTotal, 12);
                }
                // The saved sampling frequency of 20 kHz is shown again as "20k".
                Assert.Equal("20k", Ui.Get<TextBox>(main, "tbFs").Text);

                // a file that is no design shows a message and changes nothing
                File.WriteAllText(file, "no xml");
                Assert.NotNull(Ui.MessageOf(() => Ui.Call(main, "OpenDesign", file)));
                Assert.Equal(stages, Ui.Get<ListBox>(main, "lbAnalogStages").Items.Cast<FilterStage>());
            }
            File.Delete(file);
        }

        [Fact]
        public void ExportWritesThePlotDataOfTheDesign()
        {
            string file = Path.GetTempFileName();
            using (frmMain main = Ui.StartMain())
            {
                Ui.Design(main, FilterType.LowPass, FilterCoeffType.Butterworth, 4, "1k", "20k");
                frmPlot plot = Ui.Get<frmPlot>(main, "plot");
                plot.RenderAndDraw(file);
                // the plot still shows both curves after the export
                Assert.Equal(2, Ui.Get<ZedGraph.ZedGraphControl>(plot, "graph").GraphPane.CurveList.Count);
            }
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);

            // The export is semicolon-separated, with one header line and 1000 data rows.
            Assert.Equal("f;gA;pA;dA;gD;pD;dD", lines[0]);
            Assert.Equal(1001, lines.Length);
            double[][] rows = lines.Skip(1).Select(l => l.Split(';').Select(double.Parse).ToArray()).ToArray();
            // The row nearest 1000 Hz stands for the cutoff, because the sampled frequencies need
            // not hit 1000 exactly.
            double[] atFc = rows.OrderBy(r => Math.Abs(r[0] - 1000)).First();
            // Columns 1 and 4 hold the two gains in dB, about 0 at the first row and about -3 at
            // Fc, and columns 3 and 6 hold the two delays.
            Assert.Equal(0, rows[0][1], 3);
            Assert.Equal(0, rows[0][4], 1);
            Assert.Equal(-3, atFc[1], 0);
            Assert.Equal(-3, atFc[4], 0);
            // well below Fc the SC group delay is the analog one
            Assert.Equal(rows[0][3], rows[0][6], 1e-5);
        }
    }
}

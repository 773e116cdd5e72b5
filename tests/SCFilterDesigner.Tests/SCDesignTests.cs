/*
 * Exercises frmSCDesign's handlers for the SC stage list: toggling a low-pass block between
 * SCBiquad and SC2ndOrder, the context menu that allows the toggle only for a low pass, and edits
 * in the block's property grid. A static constructor signs in one handler for the whole class,
 * which records the last SC block collection sent through GlobalNotifier, so each test can check
 * what the plot would receive.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Xunit;

namespace SCFilterDesigner.Tests
{
    public class SCDesignTests
    {
        // The grid row that the user edited, as the PropertyGrid reports it.
        class EditedItem : GridItem
        {
            readonly string label;
            public EditedItem(string label) { this.label = label; }
            /// <summary>
            /// The handler under test is given the row's Label, and the other overrides return null
            /// or false.
            /// </summary>
            public override string Label { get { return label; } }
            public override GridItemCollection GridItems { get { return null; } }
            public override GridItemType GridItemType { get { return GridItemType.Property; } }
            public override GridItem Parent { get { return null; } }
            public override PropertyDescriptor PropertyDescriptor { get { return null; } }
            public override object Value { get { return null; } }
            public override bool Select() { return false; }
        }

        /// <summary>
        /// The last collection of SC blocks received, or null when the last message carried
        /// anything else.
        /// </summary>
        static Collection<SCBlock> sent;

        /// <summary>
        /// This runs once for the class, so the handler is signed in a single time and all tests
        /// share sent.
        /// </summary>
        static SCDesignTests()
        {
            GlobalNotifier.SignIn((sender, args) => sent = args as Collection<SCBlock>, new[] { false, true });
        }

        [Fact]
        public void ToggleSwapsALowPassBlockAndTellsThePlot()
        {
            using (frmMain main = Ui.StartMain())
            {
                frmSCDesign scDesign = Ui.Design(main, FilterType.LowPass, FilterCoeffType.Butterworth, 4, "1k", "20k");
                Ui.Get<ListBox>(scDesign, "lbStageList").SelectedIndex = 1;

                Ui.Call(scDesign, "toggleBiquad2ndOrderFilterToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.IsType<SC2ndOrder>(scDesign.GetStages()[1]);
                // The toggled block is the same object that was sent; toggling again brings back
                // an SCBiquad and leaves the first block alone.
                Assert.Same(scDesign.GetStages()[1], sent[1]);

                Ui.Call(scDesign, "toggleBiquad2ndOrderFilterToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.IsType<SCBiquad>(scDesign.GetStages()[1]);
                Assert.Same(scDesign.GetStages()[1], sent[1]);
                Assert.IsType<SCBiquad>(scDesign.GetStages()[0]);
            }
        }

        [Fact]
        public void TheToggleMenuOpensForLowPassBlocksOnly()
        {
            using (frmMain main = Ui.StartMain())
            {
                foreach (FilterType type in new[] { FilterType.LowPass, FilterType.BandPass })
                {
                    frmSCDesign scDesign = Ui.Design(main, type, FilterCoeffType.Butterworth, 2, "1k", "20k");
                    Ui.Get<ListBox>(scDesign, "lbStageList").SelectedIndex = 0;
                    CancelEventArgs opening = new CancelEventArgs();
                    // Cancel set on the Opening event keeps the menu shut: it stays false for the
                    // low pass and is set for the band pass.
                    Ui.Call(scDesign, "cms_Opening", null, opening);
                    Assert.Equal(type != FilterType.LowPass, opening.Cancel);
                }
            }
        }

        [Fact]
        public void AnEditedBlockIsSentExceptForItsCapacitances()
        {
            using (frmMain main = Ui.StartMain())
            {
                frmSCDesign scDesign = Ui.Design(main, FilterType.LowPass, FilterCoeffType.Butterworth, 2, "1k", "20k");
                Ui.Get<ListBox>(scDesign, "lbStageList").SelectedIndex = 0;
                PropertyGrid grid = Ui.Get<PropertyGrid>(scDesign, "pgStage");

                // Editing the whole Cap array or a single element "[0]" sends nothing, while
                // editing the sampling frequency sends the blocks.
                foreach (string label in new[] { "Cap", "[0]", "Sampling Frequency" })
                {
                    // sent is cleared before each edit, so a send from the previous label cannot
                    // count for this one.
                    sent = null;
                    Ui.Call(scDesign, "pgStage_PropertyValueChanged", grid, new PropertyValueChangedEventArgs(new EditedItem(label), null));
                    Assert.Equal(label == "Sampling Frequency", sent != null);
                }
            }
        }
    }
}

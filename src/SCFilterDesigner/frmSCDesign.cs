/*
 * Turns a list of filter stages into switched-capacitor blocks, shows them in a list box, and lets
 * the user edit the selected block in a property grid. Assigning StageList rebuilds every block
 * from scratch, reading PreferredSamplingFrequency at that moment, so the frequency must be set
 * first. Edits in the grid, conversions from the context menu and SetStageList all change the list
 * box items in place. After each change the current list contents are broadcast through
 * GlobalNotifier.
 */
using DockDotNET;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Collections.ObjectModel;

namespace SCFilterDesigner
{
    public partial class frmSCDesign : DockWindow
    {
        Collection<FilterStage> stageList = new Collection<FilterStage>();

        /// <summary>
        /// Filled in step with the list box by RebuildSCFilter; GetStages reads the list box
        /// instead, so later edits never reach this collection.
        /// </summary>
        Collection<FilterStage> scList = new Collection<FilterStage>();

        public Collection<FilterStage> StageList
        {
            get { return stageList; }
            set
            {
                stageList = value;
                // Rebuilds at once, discarding any toggled or hand-set blocks in the list.
                RebuildSCFilter();
            }
        }

        public double PreferredSamplingFrequency
        {
            get; set;
        }


        public frmSCDesign()
        {
            InitializeComponent();

        }

        private void lbStageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            pgStage.SelectedObject = lbStageList.SelectedItem;
        }

        private void pgStage_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Edits to "Cap" or to indexed entries (labels containing "[") neither refresh the
            // list nor broadcast.
            if (e.ChangedItem.Label == "Cap")
                return;
            if (e.ChangedItem.Label.Contains("["))
                return;
            // Acts only when the grid still shows the list's selected item.
            if (lbStageList.SelectedItem != pgStage.SelectedObject)
                return;  // someone else was editing

            object newitem = pgStage.SelectedObject;
            int index = lbStageList.Items.IndexOf(newitem);
            lbStageList.BeginUpdate();
            // Re-assigning the same object at its index makes the list box redraw that entry's
            // text.
            lbStageList.Items[index] = newitem;
            lbStageList.EndUpdate();
            InvokeChangeEvent();
        }

        void RebuildSCFilter()
        {

            double prefFs = this.PreferredSamplingFrequency;

            lbStageList.BeginUpdate();
            lbStageList.Items.Clear();
            scList.Clear();

            foreach (FilterStage f in stageList)
            {
                SCBlock block;
                // First-order stages map directly; any other order builds a HighQ and a LowQ
                // biquad, both using EulerDelay, and keeps the one with smaller CapTotal.
                if (f.Order == 1)
                    block = new SC1stOrder(f, prefFs, "500f");
                else
                {
                    block = new SCBiquad(f, prefFs, QualityType.HighQ, "500f");
                    SCBiquad lowQBlock = new SCBiquad(f, prefFs, QualityType.LowQ, "500f");
                    block.Approximation = ApproxMethod.EulerDelay;
                    lowQBlock.Approximation = ApproxMethod.EulerDelay;

                    if (lowQBlock.CapTotal < block.CapTotal)
                        block = lowQBlock;
                }
                scList.Add(block);
                lbStageList.Items.Add(block);
            }
            // Selecting the first entry fires SelectedIndexChanged, which loads that block into
            // the grid.
            if (scList.Count > 0)
                lbStageList.SelectedIndex = 0;
            lbStageList.EndUpdate();
            InvokeChangeEvent();
        }

        private void tbFs_TextChanged(object sender, EventArgs e)
        {
            RebuildSCFilter();
        }

        public Collection<SCBlock> GetStages()
        {
            Collection<SCBlock> result = new Collection<SCBlock>();
            foreach (SCBlock block in lbStageList.Items)
                result.Add(block);
            return result;
        }

        /// <summary>
        /// Replaces only the displayed blocks, leaving stageList and scList unchanged.
        /// </summary>
        internal void SetStageList(Collection<SCBlock> list)
        {
            lbStageList.BeginUpdate();
            lbStageList.Items.Clear();
            foreach(SCBlock b in list)
            {
                lbStageList.Items.Add(b);
            }
            lbStageList.EndUpdate();
            InvokeChangeEvent();
        }

        private void InvokeChangeEvent()
        {
            GlobalNotifier.Invoke(this, GetStages(), GlobalNotifier.MsgTypes.SCFilterChanged);
        }

        private void toggleBiquad2ndOrderFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SCBlock block = this.lbStageList.SelectedItem as SCBlock;
            if (block == null || block.Type != FilterType.LowPass)
                return; // this is only supported for low pass filters.

            // An SC2ndOrder becomes the cheaper of the HighQ and LowQ biquads; any other low-pass
            // block becomes an SC2ndOrder.
            if (block is SC2ndOrder)
            {
                SCBiquad biquad = new SCBiquad(block, block.Fs, QualityType.HighQ, "500f");
                SCBiquad lowQBiquad = new SCBiquad(block, block.Fs, QualityType.LowQ, "500f");
                if (lowQBiquad.CapTotal < biquad.CapTotal)
                    biquad = lowQBiquad;

                lbStageList.Items[lbStageList.SelectedIndex]=biquad;
            }
            else
                lbStageList.Items[lbStageList.SelectedIndex]=new SC2ndOrder(block, block.Fs, "500f",1.0);
            InvokeChangeEvent();
        }

        private void cms_Opening(object sender, CancelEventArgs e)
        {
            SCBlock block = this.lbStageList.SelectedItem as SCBlock;
            if (block == null)
                return;

            // Cancels the menu for non-low-pass blocks; with no selection it still opens, and the
            // click handler then does nothing.
            e.Cancel = (block.Type != FilterType.LowPass);
        }


    }

}

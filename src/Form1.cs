/*
 * Browses an IEC 61850 server's model, builds data sets from chosen attributes, and subscribes to
 * reports on them, all through one shared IedConnection. The Discover button must run first, since
 * every other handler uses that connection. The four left lists form a chain: choosing a device
 * fills its logical nodes, a node fills its data objects, and an object fills its attributes, each
 * step clearing the lists below it. The right-hand controls gather attribute references into a new
 * data set, read its values back, and point a report control block at it. Incoming reports are
 * formatted and handed to the UI thread.
 */
using IEC61850.Client;
using IEC61850.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IEC61850DiscoverIED
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Opened by button1_Click and reused by every handler afterwards; a single connection per
        /// form.
        /// </summary>
        IedConnection con = new IedConnection();
        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            lbLD.Items.Clear();
            lbLN.Items.Clear();
            lbDO.Items.Clear();
            lbDA.Items.Clear();
            // Port 102 is the standard MMS port; lower lists are cleared first so no entries from
            // a previous server remain.
            con.Connect(txtIpAddress.Text, 102);
            List<string> LDs = con.GetServerDirectory(false);
            foreach (string ld in LDs)
            {
                lbLD.Items.Add(ld);
            }
        }

        private void lbLD_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbLN.Items.Clear();
            lbDO.Items.Clear();
            lbDA.Items.Clear();
            if (lbLD.SelectedItem == null)
                return;

            List<string> LNs = con.GetLogicalDeviceDirectory(lbLD.SelectedItem.ToString());
            foreach (string l in LNs)
            {
                lbLN.Items.Add(l);
            }
        }

        private void lbLN_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbDO.Items.Clear();
            lbDA.Items.Clear();
            if (lbLD.SelectedItem == null || lbLN.SelectedItem == null)
                return;
            // Node reference is built as "device/node", e.g. "LD0/LLN0", and only data objects are
            // requested.
            List<string> DOs = con.GetLogicalNodeDirectory(lbLD.SelectedItem.ToString() + "/" + lbLN.SelectedItem.ToString(), ACSIClass.ACSI_CLASS_DATA_OBJECT);
            foreach (string d in DOs)
            {
                lbDO.Items.Add(d);
            }
        }

        private void lbDO_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbDA.Items.Clear();
            if (lbLD.SelectedItem == null || lbLN.SelectedItem == null || lbDO.SelectedItem == null)
                return;
            // Data object reference takes the form "device/node.object", e.g. "LD0/XCBR1.Pos".
            var doReference = lbLD.SelectedItem.ToString() + "/" + lbLN.SelectedItem.ToString() + "." + lbDO.SelectedItem.ToString();
            List<string> DAs = con.GetDataDirectoryFC(doReference);
            foreach (string d in DAs)
            {
                var daReference = doReference + "." + ObjectReference.getElementName(d);
                // Each attribute is read individually with its own functional constraint, so one
                // list refresh makes three server calls per attribute.
                MmsVariableSpecification dt = con.GetVariableSpecification(daReference, ObjectReference.getFC(d));
                MmsValue value = con.ReadValue(daReference, ObjectReference.getFC(d));
                // Value text is added only for non-unsigned values; unsigned attributes show FC,
                // name, type and size only.
                if (value.GetType() != MmsType.MMS_UNSIGNED)
                {                 
                    lbDA.Items.Add("FC:" + ObjectReference.getFC(d).ToString() + " NAME:" + ObjectReference.getElementName(d) + " type:" + dt.GetType().ToString() + " Size:" + dt.Size().ToString() + " Value:" + value.ToString());
                }
                else
                {
                    lbDA.Items.Add("FC:" + ObjectReference.getFC(d).ToString() + " NAME:" + ObjectReference.getElementName(d) + " type:" + dt.GetType().ToString() + " Size:" + dt.Size().ToString());
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (lbLD.SelectedItem == null || lbLN.SelectedItem == null)
                return;
            // Gives the data set the same "device/node" address as the current selection;
            // button4_Click appends the name to it.
            txtAdressDataSet.Text =lbLD.SelectedItem.ToString() + "/" + lbLN.SelectedItem.ToString();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (lbDA.SelectedItem == null)
                return;
            var item = lbDA.SelectedItem.ToString();
            // Recovers fields from the list text built in lbDO_SelectedIndexChanged: for "FC:ST
            // NAME:stVal type:…", parts[1] is "stVal" and part[0] is "ST", so the entry becomes
            // "LD0/XCBR1.Pos.stVal[ST]".
            string[] parts = item.Split(new string[] { "NAME:", " type:" }, StringSplitOptions.RemoveEmptyEntries);
            string[] part = item.Split(new string[] { "FC:", " NAME:" }, StringSplitOptions.RemoveEmptyEntries);
            //Inserting text in a specific region
            lbElementDs.Items.Add(lbLD.SelectedItem.ToString() + "/" + lbLN.SelectedItem.ToString() + "." + lbDO.SelectedItem.ToString() + "." + parts[1] + "[" + part[0] +"]");
        }

        private void button4_Click(object sender, EventArgs e)
        {
            List<string> listDs = new List<string>();
            foreach (string str in lbElementDs.Items)
            {
                listDs.Add(str);
            }
            // Members are sent in list order; the data set reference is "address.name", e.g.
            // "LD0/LLN0.DS1", and only that text is kept in lbListDs.
            con.CreateDataSet(txtAdressDataSet.Text + "." + txtNameDataSet.Text, listDs);
            lbListDs.Items.Add(txtAdressDataSet.Text + "." + txtNameDataSet.Text);
        }

        private void lbListDs_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbValueds.Items.Clear();
            DataSet ds = con.GetDataSetValues(lbListDs.SelectedItem.ToString());
            // The data set values come back as one MmsValue that is enumerated element by element.
            MmsValue values=ds.GetValues();
            foreach (MmsValue value in values)
            {
                lbValueds.Items.Add(value.ToString());
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            if (lbListDs.SelectedItem == null)
                return;
            var item = lbListDs.SelectedItem.ToString();
            lblRfDataSet.Text = item;
            // Keeps the part before the first dot, so "LD0/LLN0.DS1" yields the fixed block names
            // "LD0/LLN0.RP.urcbA01" and "LD0/LLN0.RP.urcbB01".
            string[] parts = item.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            lbRfReport.Items.Add(parts[0] + ".RP.urcbA01");
            lbRfReport.Items.Add(parts[0] + ".RP.urcbB01");
        }

        private void button5_Click(object sender, EventArgs e)
        {
            if (lbRfReport.SelectedItem == null)
                return;
            // Current block values are read before changes are staged, and nothing reaches the
            // server until SetRCBValues at the end.
            ReportControlBlock rcb = con.GetReportControlBlock(lbRfReport.SelectedItem.ToString());
            rcb.GetRCBValues();
            rcb.InstallReportHandler(reportHandler, rcb);
            // The block's data set reference uses '$' instead of '.', e.g. "LD0/LLN0$DS1".
            rcb.SetDataSetReference(lblRfDataSet.Text.Replace('.', '$'));
            if (chbChenged.Checked && chbintegrity.Checked)
            {
                rcb.SetTrgOps(IEC61850.Common.TriggerOptions.DATA_CHANGED | IEC61850.Common.TriggerOptions.INTEGRITY);
                rcb.SetIntgPd(5000);
            }
            else if(chbChenged.Checked)
            {
                rcb.SetTrgOps(IEC61850.Common.TriggerOptions.DATA_CHANGED);
            }
            else
            {
                // Reached when only Integrity is ticked and also when neither box is ticked; the
                // integrity period is 5000 ms.
                rcb.SetTrgOps(IEC61850.Common.TriggerOptions.INTEGRITY);
                rcb.SetIntgPd(5000);
            }
            rcb.SetRptEna(true);
            rcb.SetRCBValues();
        }
      
        /// <summary>
        /// Called by the library for each received report, so it can run off the UI thread; output
        /// goes through setText.
        /// </summary>
        private void reportHandler(Report rpt,object parameter)
        {
            string strrpt = "";
            var value = rpt.GetDataSetValues();
            for (int i = 0; i < value.Size(); i++)
            {
                // Only members whose reason for inclusion is nonzero are listed; the timestamp, if
                // present, is repeated before each one.
                if (rpt.GetReasonForInclusion( i)!=0)
                {
                    if (rpt.HasTimestamp())
                    {
                        strrpt = strrpt + MmsValue.MsTimeToDateTimeOffset(rpt.GetTimestamp()).ToString()  +"\n";
                    }
                    
                    strrpt = strrpt+"Triger Type:" + rpt.GetReasonForInclusion(i) + "Value:"+value.GetElement(i).ToString();
                }
            }
            setText(strrpt);
        }
        //это делегат
        private delegate void txtcallback(string text); // описание делегата
        private void setText(string strrpt)
        {
            //проверяем что это и правда рабочий поток, тогда
            //возвращается истина
            if (rtxt.InvokeRequired)
            {
                //создаем новый экземпляр делегата 
                //Будем его юзать если что
                txtcallback d = new txtcallback(setText);
                // BeginInvoke does not wait for the UI thread, so the receive thread goes on reading
                // the answers that the UI thread may be waiting for.
                this.BeginInvoke(d, new object[] { strrpt });
            }
            else
            {
                // Each report replaces the whole text rather than appending to it.
                rtxt.Text = strrpt;
            }
        }
    }
}

using IEC61850.Client;
using IEC61850DiscoverIED;
using IedStandIn;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Drives Form1 as a person does against the stand-in IED on 127.0.0.1, port 102. The tests are in
// one class, so they never run in parallel.
public class Form1Tests : IDisposable
{
    /// <summary>
    /// Every started device is kept here so that Dispose stops each one, including those started
    /// during a test; index 0 is always the model.txt device.
    /// </summary>
    private readonly List<StandInIed> devices = new List<StandInIed>();
    private readonly Form1 form = new Form1();

    public Form1Tests()
    {
        StartDevice(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "model.txt"));
        form.Show();
    }

    public void Dispose()
    {
        devices.ForEach(d => d.Stop());
        // The condition is never true, so this pumps window messages for the full 300 ms as a
        // pause before the form goes.
        WaitFor(() => false, 300);
        form.Dispose();
    }

    private StandInIed StartDevice(string model)
    {
        StandInIed device = new StandInIed(model);
        // All devices use port 102, so a second device can start only after the first has stopped
        // and released the listener, as in DeviceRefusalsThrowAndAddNothing.
        device.Start(102);
        devices.Add(device);
        return device;
    }

    private T Get<T>(string name)
    {
        // GetField gives null for a wrong or renamed field name, so a mistyped name fails here
        // with a NullReferenceException.
        return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    private string[] Items(string list)
    {
        return Get<ListBox>(list).Items.Cast<string>().ToArray();
    }

    private void Click(string button)
    {
        Get<Button>(button).PerformClick();
    }

    private void Pick(string list, string item)
    {
        ListBox box = Get<ListBox>(list);
        // A missing item gives IndexOf -1, which clears the selection rather than failing, so only
        // the later asserts reveal it.
        box.SelectedIndex = box.Items.IndexOf(item);
    }

    private void Discover()
    {
        Get<TextBox>("txtIpAddress").Text = "127.0.0.1";
        Click("button1");
    }

    /// <summary>
    /// The condition is polled every 20 ms with the message loop run in between, and checked once
    /// more at the end, so a condition met just at the deadline still counts.
    /// </summary>
    private static bool WaitFor(Func<bool> condition, int ms)
    {
        DateTime until = DateTime.Now.AddMilliseconds(ms);
        while (!condition() && DateTime.Now < until)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return condition();
    }

    // Address StandInProt/LLN0, members GGIO1.Ind1.stVal[ST] and GGIO1.AnIn1.mag[MX].
    private void AddMembers()
    {
        Discover();
        Pick("lbLD", "StandInProt");
        Pick("lbLN", "LLN0");
        Click("button2");
        Pick("lbLN", "GGIO1");
        Pick("lbDO", "Ind1");
        // Index 0 is stVal[ST], the first attribute of Ind1.
        Get<ListBox>("lbDA").SelectedIndex = 0;
        Click("button3");
        Pick("lbDO", "AnIn1");
        // Index 0 is mag[MX], the first attribute of AnIn1.
        Get<ListBox>("lbDA").SelectedIndex = 0;
        Click("button3");
        Get<TextBox>("txtNameDataSet").Text = "DS1";
    }

    [Fact]
    public void DiscoverListsLogicalDevices()
    {
        Discover();
        Assert.Equal(new[] { "StandInProt", "StandInMeas" }, Items("lbLD"));
    }

    [Fact]
    public void SelectingDownTheListsShowsNodesObjectsAndAttributes()
    {
        Discover();
        Pick("lbLD", "StandInProt");
        Assert.Equal(new[] { "LLN0", "GGIO1" }, Items("lbLN"));
        Pick("lbLN", "GGIO1");
        Assert.Equal(new[] { "Ind1", "Ind2", "Cnt1", "AnIn1" }, Items("lbDO"));
        Pick("lbDO", "Ind1");
        Assert.Equal(new[] { "FC:ST NAME:stVal type:MMS_BOOLEAN Size:1 Value:false", "FC:DC NAME:d type:MMS_VISIBLE_STRING Size:255 Value:Breaker tripped" }, Items("lbDA"));
        Pick("lbDO", "Cnt1");
        Assert.Equal(new[] { "FC:ST NAME:actVal type:MMS_UNSIGNED Size:32" }, Items("lbDA"));
    }

    [Fact]
    public void SelectingAnotherLogicalDeviceClearsTheLowerLists()
    {
        Discover();
        Pick("lbLD", "StandInProt");
        Pick("lbLN", "GGIO1");
        Pick("lbDO", "Ind1");
        Pick("lbLD", "StandInMeas");
        Assert.Equal(new[] { "LLN0", "MMXU1", "MMTR1" }, Items("lbLN"));
        Assert.Empty(Items("lbDO"));
        Assert.Empty(Items("lbDA"));
    }

    [Fact]
    public void CreateDataSetListsItAndItsValues()
    {
        // With nothing selected, ">" adds nothing.
        Click("button2");
        Click("button3");
        AddMembers();
        Assert.Equal("StandInProt/LLN0", Get<TextBox>("txtAdressDataSet").Text);
        Assert.Equal(new[] { "StandInProt/GGIO1.Ind1.stVal[ST]", "StandInProt/GGIO1.AnIn1.mag[MX]" }, Items("lbElementDs"));
        Click("button4");
        Assert.Equal(new[] { "StandInProt/LLN0.DS1" }, Items("lbListDs"));
        Get<ListBox>("lbListDs").SelectedIndex = 0;
        Assert.Equal(new[] { "false", "12.5" }, Items("lbValueds"));
    }

    [Fact]
    public void EnabledReportsShowDataChangesAndIntegrity()
    {
        AddMembers();
        Click("button4");
        // button6 and then button5 are clicked while no data set is selected in lbListDs; the test
        // goes on only if neither throws.
        Click("button6");
        Click("button5");
        Get<ListBox>("lbListDs").SelectedIndex = 0;
        Click("button6");
        Assert.Equal(new[] { "StandInProt/LLN0.RP.urcbA01", "StandInProt/LLN0.RP.urcbB01" }, Items("lbRfReport"));
        RichTextBox text = Get<RichTextBox>("rtxt");

        Pick("lbRfReport", "StandInProt/LLN0.RP.urcbA01");
        Get<CheckBox>("chbChenged").Checked = true;
        Click("button5");
        devices[0].SetValue("StandInProt/GGIO1.Ind1.stVal", "ST", "true");
        Assert.True(WaitFor(() => text.Text.Contains("Triger Type:DATA_CHANGEValue:true"), 3000), text.Text);
        // AnIn1 is NOT_INCLUDED in this data-change report, so its value 12.5 must not appear in
        // the text.
        Assert.DoesNotContain("12.5", text.Text);
        // A report that comes while the form waits for an answer.
        devices[0].SetValue("StandInProt/GGIO1.Ind1.stVal", "ST", "false");
        Pick("lbDO", "Ind1");
        Assert.Equal(2, Items("lbDA").Length);
        Assert.True(WaitFor(() => text.Text.Contains("Triger Type:DATA_CHANGEValue:false"), 3000), text.Text);

        Pick("lbRfReport", "StandInProt/LLN0.RP.urcbB01");
        Get<CheckBox>("chbChenged").Checked = false;
        Get<CheckBox>("chbintegrity").Checked = true;
        Click("button5");
        // An integrity report comes only after the integrity period elapses, so this wait is
        // longer than the one for data changes.
        Assert.True(WaitFor(() => text.Text.Contains("Triger Type:INTEGRITYValue:12.5"), 8000), text.Text);
    }

    [Fact]
    public void DeviceRefusalsThrowAndAddNothing()
    {
        AddMembers();
        devices[0].Stop();
        // With the listener stopped, the connect fails with a SocketException that Connect turns
        // into an IedConnectionException, and PerformClick lets it out.
        Assert.Throws<IedConnectionException>(() => Discover());

        // Another device, which lacks the members picked on the first one.
        string model = Path.GetTempFileName();
        // A one-line model, so the new device has the single logical device Other.
        File.WriteAllText(model, "Other/LLN0.Mod.stVal ST INT32 1\n");
        StartDevice(model);
        Discover();
        Assert.Equal(new[] { "Other" }, Items("lbLD"));
        Get<TextBox>("txtAdressDataSet").Text = "Other/LLN0";
        Assert.Throws<IedConnectionException>(() => Click("button4"));
        Assert.Empty(Items("lbListDs"));
    }
}

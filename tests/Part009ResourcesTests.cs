using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Xunit;

// Part 009's resources: the string table, the tree icons and each screen's .resx.
public class Part009ResourcesTests
{
    static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
    {
        foreach (TreeNode n in nodes) { yield return n; foreach (var c in All(n.Nodes)) yield return c; }
    }

    static IEnumerable<Control> AllControls(Control c)
    {
        foreach (Control k in c.Controls) { yield return k; foreach (var d in AllControls(k)) yield return d; }
    }

    static void AssertTexts(Form form)
    {
        form.Show();
        Application.DoEvents();
        var texts = AllControls(form).Where(c => c.Visible && (c is Label || c is Button || c is CheckBox || c is RadioButton)).Select(c => c.Text).ToList();
        Assert.Contains("Cancel", texts);
        Assert.Contains(texts, t => t.Length > 3 && t != "OK" && t != "Cancel" && t != "Help");
        Assert.DoesNotContain(texts, t => t.Contains("??"));
        form.Close();
    }

    [Fact]
    public void ExplorerTreeShowsFauxDiscoveryWithIcons()
    {
        var services = new ApplicationServices();
        // What the host program's App.config supplies.
        services.SettingsManager.ConfigSettings.SetValue("DNSLookup.MaxFailureThreshold", "3");
        services.SettingsManager.ConfigSettings.SetValue("DNSLookup.MaxCacheAgeSeconds", "30");
        var explorer = new IocExplorer(services);
        new IoLibDiscovery().DiscoverModelForDebug(explorer.ConfigurationModel);
        var nodes = All(explorer.RootIxTreeNode.Nodes).ToList();
        var names = nodes.Select(n => n.Text).ToList();
        Assert.Contains(names, n => n.StartsWith("Generic GPIB Interface (Generic2)"));
        Assert.Contains(names, n => n.StartsWith("Generic GPIB Instrument ("));
        var tree = explorer.RootIxTreeNode.TreeView;
        Assert.True(tree.ImageList.Images.Count > 1);
        Assert.All(nodes, n => Assert.InRange(n.ImageIndex, 0, tree.ImageList.Images.Count - 1));
    }

    [Fact]
    public void DialogsOpenWithTheirTexts()
    {
        var services = new ApplicationServices();
        var model = new IoLibDiscovery().DiscoverModelForDebug(new IocModel());
        var gpib = model.GetInterfaces().Cast<IocElement>().First(e => e.FriendlyName == "Generic GPIB Interface");
        var instrument = model.GetDevices().Cast<IocElement>().First(e => e.FriendlyName == "Generic GPIB Instrument");
        AssertTexts(new AddInterfaceDialog());
        AssertTexts(new AddInstrumentDialog(gpib, model, services));
        AssertTexts(instrument.CreateDefaultPropertiesDialog(model, services));
        AssertTexts(new Agilent.TMFramework.Connectivity.Explorer.Dialogs.LANAddressGuessDialog(services));
    }

    [Fact]
    public void Gpib488SettingsKeepTheirValuesThroughTheDialog()
    {
        // The dialog finds each stored value among its list items by text and writes back what is selected.
        var gpib = new IocInterfaceGpib { Agilent488TMO = 11, Agilent488PPollTime = 0, Agilent488Timing = 2000 };
        var dialog = new Agilent.TMFramework.Connectivity.Model.DerivedElements.Tallalor488PropertiesDialog(gpib, null);
        dialog.UpdatePropertiesDialog();
        dialog.UpdateTallalor488Properties();
        Assert.Equal(new[] { 11, 0, 2000 }, new[] { gpib.Agilent488TMO, gpib.Agilent488PPollTime, gpib.Agilent488Timing });
    }

    [Fact]
    public void EveryScreenBuildsFromItsResources()
    {
        var asm = typeof(IocExplorer).Assembly;
        var failures = new List<string>();
        foreach (var t in asm.GetTypes().Where(t => !t.IsAbstract && typeof(Control).IsAssignableFrom(t)))
        {
            var ctor = t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor == null) continue;
            try { using (var c = (Control)ctor.Invoke(null)) { } }
            catch (Exception e) { failures.Add(t.Name + ": " + (e.InnerException ?? e).GetType().Name + " " + (e.InnerException ?? e).Message); }
        }
        Assert.Empty(failures);
    }

    [Fact]
    public void StringTableHoldsEveryKeyResMgrNames()
    {
        var asm = typeof(IocExplorer).Assembly;
        var rm = new System.Resources.ResourceManager("Agilent.TMFramework.Connectivity.Res", asm);
        var keys = asm.GetType("Agilent.TMFramework.Connectivity.ResMgr").GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
            .Where(f => f.IsLiteral && f.FieldType == typeof(string)).Select(f => (string)f.GetValue(null)).ToList();
        Assert.True(keys.Count > 400);
        Assert.Empty(keys.Where(k => rm.GetString(k) == null));
        Assert.Equal("-", rm.GetString("MenuText_Separator"));
        Assert.NotNull(rm.GetObject("Icon_Interface_Gpib_Verified_Shared") as System.Drawing.Icon);
    }
}

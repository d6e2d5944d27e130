using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Xunit;

public class Part005Tests
{
    [Fact]
    public void SettingsAreWrittenAndReadBackPerScope()
    {
        const string name = "Part005Tests.Setting";
        string value = Guid.NewGuid().ToString();
        SettingsManager writer = new SettingsManager();
        writer.UserSettings.LoadSettings();
        writer.UserSettings.RemoveSetting(name);
        writer.UserSettings.AddSetting(name, "user " + value, SettingsScope.UserAppData);
        writer.UserSettings.AddSetting(name, "common " + value, SettingsScope.CommonAppData);
        writer.UserSettings.SaveSettings();

        SettingsManager reader = new SettingsManager();
        reader.UserSettings.LoadSettings();
        Assert.Equal("user " + value, reader.UserSettings.GetValue(name, SettingsScope.UserAppData));
        Assert.Equal("common " + value, reader.UserSettings.GetValue(name, SettingsScope.CommonAppData));
        Assert.Equal("user " + value, reader.UserSettings.GetValue(name));
        reader.UserSettings.RemoveSetting(name);
        reader.UserSettings.SaveSettings();
    }

    [Fact]
    public void LogIsWrittenAndMovedToPreviousPastItsMaximumSize()
    {
        string dir = Path.Combine(Path.GetTempPath(), "Part005Tests." + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string log = Path.Combine(dir, "Ace.log");
        int size = IoLog.MaxLogFileSize;
        try
        {
            IoLog.MaxLogFileSize = 100;
            IoLog.Initialize(log);
            IoLog.Error("first message", "Part005Tests");
            IoLog.Uninitialize();
            Assert.Contains("first message", File.ReadAllText(log));

            IoLog.Initialize(log);
            IoLog.Message("second message", "Part005Tests");
            IoLog.Uninitialize();
            Assert.Contains("first message", File.ReadAllText(Path.Combine(dir, "Ace.previous.log")));
            string current = File.ReadAllText(log);
            Assert.Contains("second message", current);
            Assert.DoesNotContain("first message", current);
        }
        finally
        {
            IoLog.MaxLogFileSize = size;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void UndoUndoesTheGroupBetweenItsMarkers()
    {
        List<object> undone = new List<object>();
        UndoStack stack = new UndoStack();
        stack.RecordUndoAction(new UndoAction(UndoActionType.Undo, "before", undone.Add));
        stack.RecordUndoBegin();
        stack.RecordUndoAction(new UndoAction(UndoActionType.Undo, "a", undone.Add));
        stack.RecordUndoAction(new UndoAction(UndoActionType.Undo, "b", undone.Add));
        stack.RecordUndoEnd();

        stack.Undo();

        Assert.Equal(new object[] { "b", "a" }, undone);
        Assert.Equal(1, stack.Count);
    }

    [Fact]
    public void UndoWithAnOpenGroupOnTopLeavesRecordingOn()
    {
        UndoStack stack = new UndoStack();
        stack.RecordUndoBegin();
        stack.Undo();
        stack.RecordUndoAction(new UndoAction(UndoActionType.Undo, "after", null));
        Assert.Equal(1, stack.Count);
    }

    [Fact]
    public void ProgressDialogTakesARangeThatStartsAboveATenthOfItsSpan()
    {
        using (ProgressDialog dialog = new ProgressDialog("title", "description", 500, 10000))
        {
            dialog.ReceiveProgressEvent(this, new ProgressEventArgs(ProgressEventType.Progress, "half", 75, 50, 100));
            Assert.Equal(75, ((ProgressBar)dialog.Controls["m_progressBar"]).Value);
        }
    }

    [Fact]
    public void RegistryReadsAndWritesTheKeyThatMfgNameAndKeyNameName()
    {
        using (IoRegistry registry = new IoRegistry())
        {
            Assert.Equal(@"SOFTWARE\Agilent\IO Libraries\CurrentVersion", registry.IORegRootName);
            registry.SetValue("Part005Tests", 7);
        }
        using (IoRegistry registry = new IoRegistry())
        {
            Assert.Equal(7, registry.GetValue("Part005Tests", 0));
            registry.DeleteValue("Part005Tests");
        }
        Assert.Equal(Path.Combine(Installer.Root, "bin") + "/", IoRegistry.IolsInstallDir);
    }
}

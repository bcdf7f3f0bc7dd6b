using System;
using SNMPDiagWPF;
using Xunit;

public class LogAndSettingsTests
{
    // Saving the journal (XmlSerializer over ExceptionsLog, whose icon is a WPF BitmapSource) needs
    // PresentationCore, which Mono lacks: only the journal in memory is tested here.
    [Fact]
    public void ExceptionJournalKeepsEachErrorWithItsType()
    {
        Log.ExceptionsList.Clear();

        Assert.True(Log.AddExceptionLog(new InvalidOperationException("no link"), ExceptionEnum.Warning));
        Assert.True(Log.AddExceptionLog(new TimeoutException("late")));

        var entries = Log.ReadExceptionLog();
        Assert.Equal(2, entries.Count);
        Assert.Contains(entries, x => x.Message == "no link" && x.ExceptionType == (int)ExceptionEnum.Warning);
        Assert.Contains(entries, x => x.Message == "late" && x.ExceptionType == (int)ExceptionEnum.Information);
        Log.ExceptionsList.Clear();
    }

    [Fact]
    public void SettingsAreSavedAndLoadedBack()
    {
        var delay = Settings.Delay;
        try
        {
            Settings.Delay = 2500;
            SettingSaveLoad.Save();
            Settings.Delay = 1;

            SettingSaveLoad.Load();

            Assert.Equal(2500, Settings.Delay);
        }
        finally
        {
            Settings.Delay = delay;
            SettingSaveLoad.Save();
        }
    }
}

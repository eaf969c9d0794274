using System.Diagnostics;
using Xunit;

public class LauncherTests
{
    /// <summary>
    /// Climbs four folders up from the test output folder to the repository root, where the built
    /// launcher and the stub batch file both live.
    /// </summary>
    static readonly string Root = Path.Combine(AppContext.BaseDirectory, "../../../..");

    // Runs the built launcher under Mono, as a user would, from the given folder.
    static Process Start(string folder)
    {
        var info = new ProcessStartInfo("mono", Path.Combine(Root, "src/bin/Debug/net48/DOSBOXBATLauncher.exe")) { WorkingDirectory = folder };
        // Lets Mono resolve paths whatever their case or slash direction.
        info.Environment["MONO_IOMAP"] = "all";
        return Process.Start(info)!;
    }

    static string FolderWithBat()
    {
        // Each test gets a fresh temporary folder, so no state is shared between runs.
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.Copy(Path.Combine(Root, "stubs/undubbed.bat"), Path.Combine(folder, "undubbed.bat"));
        return folder;
    }

    [Fact]
    public void LaunchWaitsForTheBatchFile()
    {
        string folder = FolderWithBat();
        Assert.True(Start(folder).WaitForExit(30000));
        Assert.True(File.Exists(Path.Combine(folder, "played.txt")));
    }

    [Fact]
    public void FailedLaunchAppendsToTheLog()
    {
        string folder = FolderWithBat();
        // Leaving only the owner's read bit makes the batch file fail to run.
        File.SetUnixFileMode(Path.Combine(folder, "undubbed.bat"), UnixFileMode.UserRead);
        string log = Path.Combine(Path.GetTempPath(), "ALINGERM.AVI_ERR.LOG");
        string earlier = "earlier " + Guid.NewGuid();
        // The log sits in the shared temp folder, so a unique earlier line proves the launcher
        // appends rather than overwrites.
        File.AppendAllText(log, earlier + "\n");
        Assert.True(Start(folder).WaitForExit(30000));
        string[] lines = File.ReadAllLines(log);
        Assert.Contains(earlier, lines);
        Assert.Matches(@"^Error: \d\d/\d\d/\d{4}, \d{1,2}:\d\d:\d\d \S+ ", lines[^1]);
    }

    [Fact]
    public void MissingBatchFileShowsAMessageBox()
    {
        Process launcher = Start(Directory.CreateTempSubdirectory().FullName);
        // After five seconds the launcher must still be alive, blocked on its message box;
        // pressing Return then dismisses it.
        Thread.Sleep(5000);
        Assert.False(launcher.HasExited);
        Process.Start("xdotool", "key Return").WaitForExit();
        Assert.True(launcher.WaitForExit(10000));
    }
}

using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Plays the game as a player does: the example started in its own process with a save folder,
/// fed typed commands; gives back what it printed.
/// </summary>
public static class Play
{
    public const string Start = "wait 4.1";

    public static string NewSave()
    {
        return Directory.CreateTempSubdirectory("game-save").FullName;
    }

    public static string[] Run(string save, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["PERSISTENT_DATA_PATH"] = save;
        using (var process = Process.Start(start))
        {
            var errors = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal("", errors.Result);
            return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }
    }
}

using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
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

    /// <summary>A new game: a fresh save, the splash waited out, then the commands.</summary>
    public static string[] Game(params string[] commands)
    {
        return Run(NewSave(), new[] { Start }.Concat(commands).ToArray());
    }

    /// <summary>Passes through the left ring, away from its centre, each followed by a wait.</summary>
    public static string[] Passes(int count, string wait = "wait 0.3")
    {
        return Enumerable.Repeat(new[] { "basket left 0.5", wait }, count).SelectMany(c => c).ToArray();
    }

    /// <summary>A round: a press, the given commands, a collision, and the menu's fade back in.</summary>
    public static string[] Round(params string[] commands)
    {
        return new[] { "press", "wait 0.5" }.Concat(commands).Concat(new[] { "hit", "wait 1" }).ToArray();
    }

    /// <summary>Only what the screen showed, one line a command.</summary>
    public static string[] Screens(string[] output)
    {
        return output.Where(line => line.StartsWith("score ") || line.StartsWith("splash")).ToArray();
    }

    /// <summary>The number printed after a label on a screen line.</summary>
    public static float Number(string screen, string label, int index = 0)
    {
        var words = screen.Substring(screen.IndexOf(label + " ") + label.Length + 1).Split(' ');
        return float.Parse(words[index], CultureInfo.InvariantCulture);
    }

    public static string[] Run(string save, params string[] commands)
    {
        return RunIn(null, save, commands);
    }

    /// <summary>As Run, on a device set to the given locale.</summary>
    public static string[] RunIn(string locale, string save, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["PERSISTENT_DATA_PATH"] = save;
        if (locale != null)
        {
            start.Environment["LC_ALL"] = locale;
        }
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

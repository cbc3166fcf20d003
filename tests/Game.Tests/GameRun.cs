using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start as a player would: a new process with its own saved-data folder, the host's commands on its
/// standard input, its output read back.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly string DataPath = Directory.CreateTempSubdirectory("game-test-").FullName;

    public string Run(string commands, params string[] args)
    {
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        info.ArgumentList.Add(typeof(Program).Assembly.Location);
        foreach (var a in args) info.ArgumentList.Add(a);
        info.Environment["GAME_DATA_PATH"] = DataPath;
        using var process = Process.Start(info);
        var output = process.StandardOutput.ReadToEndAsync();
        var errors = process.StandardError.ReadToEndAsync();
        process.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
        process.StandardInput.Close();
        Assert.True(process.WaitForExit(120000), "the game did not end");
        return output.Result + errors.Result;
    }

    /// <summary>The saved PlayerPrefs of this run.</summary>
    public Dictionary<string, JsonElement> Prefs =>
        JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.json")));

    public int Pref(string key) => Prefs.TryGetValue(key, out var v) ? v.GetInt32() : 0;

    /// <summary>Saved data as an earlier session would have left it.</summary>
    public void Save(Dictionary<string, object> values) =>
        File.WriteAllText(Path.Combine(DataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(values));

    public void Dispose() => Directory.Delete(DataPath, true);
}

// Test helper: runs the console host (example/) as a child process on a script of commands, with
// its own PlayerPrefs file, and reads back what it printed and what it saved.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;

public sealed class Host : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "orchard-test-" + Guid.NewGuid().ToString("N"));

    public Host()
    {
        Directory.CreateDirectory(Dir);
    }

    /// <summary>Loading, then the guide's five steps and drawing its award (a fresh game).</summary>
    public const string Guide = "wait 4\nclick GuideView/m_guideView0/GuideBtn\nclick GuideView/m_guideView1/GuideBtn\n"
        + "click GuideView/m_guideView2/GuideBtn\nclick GuideView/m_guideView3/GuideBtn\nclick GuideView/m_guideView4/GuideBtn\n"
        + "click AwardView/m_drawBtn\nwait 1";

    /// <summary>Login with the agreement ticked (the no-market build), then the guide.</summary>
    public const string Login = "click LoginView/m_agreeBtn\nclick LoginView/m_loginBtn\nwait 1\n" + Guide;

    public string PrefsPath => Path.Combine(Dir, "playerprefs.json");

    /// <summary>Standard error of the last run: the game's Debug.Log lines.</summary>
    public string Errors { get; private set; }

    /// <summary>Runs the host on the script's lines (quit is added) and returns standard output.</summary>
    public string Run(string script, bool noMarket = false)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8,
            StandardInputEncoding = new UTF8Encoding(false),
        };
        info.ArgumentList.Add(typeof(Program).Assembly.Location);
        if (noMarket)
        {
            info.ArgumentList.Add("--no-market");
        }
        info.Environment["UNITY_PLAYERPREFS"] = PrefsPath;
        using (Process p = Process.Start(info))
        {
            var error = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            error.Wait();
            Errors = error.Result;
            return output;
        }
    }

    /// <summary>The saved game (the "ForestData" entry) as JSON.</summary>
    public JsonObject Save
    {
        get { return (JsonObject)JsonNode.Parse((string)ReadPrefs()["ForestData"]); }
        set { Edit("ForestData", value.ToJsonString()); }
    }

    public JsonObject ReadPrefs()
    {
        return (JsonObject)JsonNode.Parse(File.ReadAllText(PrefsPath));
    }

    public void Edit(string key, string value)
    {
        JsonObject prefs = ReadPrefs();
        prefs[key] = value;
        File.WriteAllText(PrefsPath, prefs.ToJsonString());
    }

    public void Dispose()
    {
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}

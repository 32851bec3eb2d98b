using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Game.Tests
{
    /// <summary>Runs the start as a player would: its own scene, fed typed commands.</summary>
    public sealed class GameRun : IDisposable
    {
        /// <summary>A new player's first start: the intro scroll and story 0 skipped, the first monster in.</summary>
        public const string PastIntro = "wait 3\nclick m_SkipBtn\nwait 3\nclick m_DialogSkipBtn\nwait 8\n";

        /// <summary>The welcome mail opened and its 100 gems collected.</summary>
        public const string CollectMail = "click NewMail\nwait 1\nclick collectButton\nwait 1\n";

        /// <summary>The commands n times over.</summary>
        public static string Repeat(string commands, int n)
        {
            return string.Concat(System.Linq.Enumerable.Repeat(commands, n));
        }

        /// <summary>The number the output shows for the label, its unit counted (3.66K is 3660): the last, or the one at that place.</summary>
        public static double Number(string output, string label, int which = -1)
        {
            MatchCollection found = Regex.Matches(output, Regex.Escape(label) + @": ([\d.]+)([KMBT]?)");
            Match m = found[which < 0 ? found.Count - 1 : which];
            return double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) * Math.Pow(1000, " KMBT".IndexOf(m.Groups[2].Value, StringComparison.Ordinal));
        }

        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        public GameRun()
        {
            Directory.CreateDirectory(DataPath);
        }

        /// <summary>A player carried on from another run's data folder.</summary>
        public GameRun(GameRun from) : this()
        {
            foreach (string file in Directory.GetFiles(from.DataPath)) { File.Copy(file, Path.Combine(DataPath, Path.GetFileName(file))); }
        }

        /// <summary>The server stand-in's state of this player, as the last start left it.</summary>
        public JsonNode State()
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(DataPath, "GameServer.json")));
        }

        /// <summary>Changes the player's server state between starts, as a purchase or another client would.</summary>
        public void EditState(Action<JsonNode> edit)
        {
            JsonNode state = State();
            edit(state);
            File.WriteAllText(Path.Combine(DataPath, "GameServer.json"), state.ToJsonString());
        }

        /// <summary>Starts the game, sends the commands and quit, and returns what it printed; a command that
        /// fails (an object not found, an exception) fails the test unless it is expected.</summary>
        public string Play(string commands, string clock = null, bool failureExpected = false)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Game.dll") + "\"");
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.UseShellExecute = false;
            info.WorkingDirectory = DataPath;
            info.Environment["GAME_DATA"] = DataPath;
            if (clock != null) { info.Environment["GAME_CLOCK"] = clock; }
            using (Process p = Process.Start(info))
            {
                p.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
                p.StandardInput.Close();
                System.Threading.Tasks.Task<string> err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(600000)) { p.Kill(); }
                if (!failureExpected) { Xunit.Assert.DoesNotMatch("(?m)^error: ", output); }
                return output + err.Result;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}

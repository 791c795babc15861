using System;
using System.Collections.Generic;
using System.IO;
using Host;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test gets a fresh engine, a fresh server and its own data folder.
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "jb-tests", Guid.NewGuid().ToString("N"));

        // A saved TutorialData (it beats the shipped new player's) with the four flows completed: tests that are not
        // about the tutorials start as a player who has been through them; the tutorial tests pass false.
        protected GameTest(bool tutorialsCompleted = true)
        {
            Directory.CreateDirectory(DataPath);
            if (tutorialsCompleted)
                Save("TutorialData", json => { foreach (var flow in json.Properties()) flow.Value["IsCompleted"] = true; });
            Environment.SetEnvironmentVariable("JB_DATA_PATH", DataPath);
            EngineLoop.Reset();
            GameSparks.Core.GS.Reset();
            GameHost.Out = TextWriter.Null;
        }

        // A saved copy of a shipped JB/<name> file, changed by edit, as a previous session would leave it.
        protected void Save(string name, Action<JObject> edit)
        {
            var json = JObject.Parse(File.ReadAllText(Path.Combine(EngineLoop.ResourcesRoot, "JB", name + ".json")));
            edit(json);
            File.WriteAllText(Path.Combine(DataPath, name), json.ToString());
        }

        // Starts the game as the host does (Loading, Main and its startup sequence, MainMenu).
        protected static void Boot(string firstScene = "Loading") => GameHost.Start(firstScene);

        // A model or service as the game has bound it across contexts.
        protected static T Bound<T>() =>
            ((strange.extensions.context.impl.CrossContext)strange.extensions.context.impl.Context.firstContext)
                .injectionBinder.GetInstance<T>();

        protected static T View<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        // Runs a host command and returns what it printed.
        protected static string Host(string command)
        {
            var output = new StringWriter();
            GameHost.Out = output;
            try { GameHost.Execute(command); } finally { GameHost.Out = TextWriter.Null; }
            return output.ToString();
        }

        // What the game and the stand-ins print (Debug.Log and the SDK lines) while the action runs.
        protected static string Printed(Action action)
        {
            var before = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { action(); } finally { Console.SetOut(before); }
            return output.ToString();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }

    public class LoadingSceneTests : GameTest
    {
        [Fact]
        public void LoadingSceneShowsItsTextAndLoadsMain()
        {
            var asked = new List<string>();
            GameHost.Install();
            EngineLoop.LoadScene("Loading");
            EngineLoop.SceneBuilder = name => { asked.Add(name); return false; };
            var view = UnityEngine.Object.FindObjectOfType<WelraVia.JB.Loading.LoadingView>();

            Assert.Equal("Loading", view.LoadingText.text);
            EngineLoop.Frame();
            Assert.Equal(new[] { "Main" }, asked);
        }
    }
}

/*
 * A signal and command pair: executing the command starts an asynchronous load of the scene named
 * "Main" and ignores the returned operation.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB.Loading
{
    public class LoadNextSceneSignal : Signal { }

    public class LoadNextSceneCommand : Command
    {
        public override void Execute()
        {
            Application.LoadLevelAsync("Main");
        }
    }
}

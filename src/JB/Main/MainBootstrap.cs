/*
 * Unity start-up object that copies the inspector-chosen project into MainContext's static name
 * before building the context, since its binding setup reads that name, then persists across scene
 * loads.
 */
using strange.extensions.context.impl;
using UnityEngine;
using Project = WelraVia.JB.Main.Project;

namespace WelraVia.JB.Main
{
    public class MainBootstrap : ContextView
    {
        public Project SelectProject;

        public MainBootstrap()
        {
        }

        private void Awake()
        {
            MainContext.ProjectName = SelectProject.ToString();

            context = new MainContext(this);
            DontDestroyOnLoad(this);
        }
    }
}

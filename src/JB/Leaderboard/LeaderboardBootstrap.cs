/*
 * Scene root for the leaderboard: Awake builds LeaderboardContext with this object as its context
 * view.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using WelraVia.JB.Shop;

namespace WelraVia.JB.Leaderboard
{
    public class LeaderboardBootstrap : ContextView
	{
        public void Awake()
        {
            context = new LeaderboardContext(this);
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using strange.extensions.signal.impl;
using WelraVia.JB.Game;

namespace Welravia.Modules.RT.Service
{
	public interface IBaasRTMultiplayerService
	{
		void FetchOpponent();
		bool IsMultiplayerMatch { get; }
		bool IsReady { get; }
		bool IsAuthenticated { get; }
		Signal<Transform[]> SetOpponentSpawnPointsSignal { get; }
		Signal<List<WelraVia.JB.Character>> InitializeOpponentCharactersSignal { get; }
		/// <summary>
		/// Carries a string and a GameLane, whose values start at 1.
		/// </summary>
		Signal<string, GameLane> CharacterSpawnedSignal { get; }
		Signal<string> CastSpellSignal { get; }
		Signal OpponentDeckIsLoadedSignal { get; }
		/// <summary>
		/// This is the only signal here with a setter, so its instance can be replaced from
		/// outside.
		/// </summary>
		Signal<bool> GameEndSignal { get; set; }
	}
}

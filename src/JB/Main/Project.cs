using GameSparks.Api.Responses;

using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace WelraVia.JB.Main
{
	/// <summary>
	/// Members take 0 and 1 in order; reordering them changes any stored numeric value.
	/// </summary>
	public enum Project
	{
		JB,
		HnD,
	}
}

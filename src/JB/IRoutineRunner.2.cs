using System.Collections;
using UnityEngine;

namespace WelraVia.JB
{
	public interface IRoutineRunner
	{
		/// <summary>
		/// Returns the Unity Coroutine handle, which a caller needs in order to stop the routine
		/// later.
		/// </summary>
		Coroutine StartRoutine(IEnumerator routine);
	}
}

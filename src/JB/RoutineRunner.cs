/*
 * Lets services that are not MonoBehaviours start Unity coroutines. After injection it attaches a
 * private empty MonoBehaviour to the injected context view GameObject and forwards StartRoutine to
 * it. Routines therefore stop if that GameObject is destroyed.
 */
using strange.extensions.injector.api;
using System.Collections;
using UnityEngine;
using strange.extensions.context.api;

namespace WelraVia.JB
{
    [Implements(typeof(IRoutineRunner), InjectionBindingScope.CROSS_CONTEXT)]
    public class RoutineRunner : IRoutineRunner
    {
        public RoutineRunner()
        {

        }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        RoutineRunnerBehaviour Runner { get; set; }

        [PostConstruct]
        public void PostConstruct()
        {
            Runner = ContextView.AddComponent<RoutineRunnerBehaviour>();
        }

        public Coroutine StartRoutine(IEnumerator routine)
        {
            return Runner.StartCoroutine(routine);
        }

        class RoutineRunnerBehaviour : MonoBehaviour
        { }
    }
}

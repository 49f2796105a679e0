// Stand-in for Unity's Input System: the callback context and a PlayerInput component that routes
// an action to its handlers, as the scene's PlayerInput events do.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            internal object value;
            public bool performed { get; internal set; }

            public T ReadValue<T>() where T : struct => value is T t ? t : default;
        }
    }

    public class PlayerInput : Behaviour
    {
        readonly List<(string action, Action<InputAction.CallbackContext> handler)> bindings = new List<(string, Action<InputAction.CallbackContext>)>();

        /// <summary>Host: binds a handler to the action, as an event in the scene file does.</summary>
        public PlayerInput Bind(string action, Action<InputAction.CallbackContext> handler)
        {
            bindings.Add((action, handler));
            return this;
        }

        internal void Route(string action, InputAction.CallbackContext context)
        {
            foreach (var binding in bindings)
                if (binding.action == action)
                    binding.handler(context);
        }
    }
}

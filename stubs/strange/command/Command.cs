// Stand-in for StrangeIoC's commands (strange.extensions.command.impl): Command (Execute, Retain, Release, Fail), the command binder (sequences, Once) and the signal command binder that runs commands when a bound signal is dispatched, with the signal's values injected by type.
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.signal.api;
using UnityEngine;

namespace strange.extensions.command.impl
{
    public class Command
    {
        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        // True while the command holds its sequence (between Retain and Release).
        public bool retain { get; set; }
        public bool failed { get; private set; }
        internal CommandBinder commandBinder;

        /// <summary>
        /// The body is empty here, so a command that does not override Execute runs without error.
        /// StrangeIoC's base Execute throws instead.
        /// </summary>
        public virtual void Execute() { }

        public void Retain() { retain = true; }

        public void Release()
        {
            retain = false;
            if (commandBinder != null) commandBinder.ReleaseCommand(this);
        }

        public void Fail()
        {
            failed = true;
            if (commandBinder != null) commandBinder.FailCommand(this);
        }
    }

    public class CommandBinding : ICommandBinding
    {
        public CommandBinding(object key) { this.key = key; }

        public object key { get; private set; }
        public readonly List<Type> commands = new List<Type>();
        public bool isSequence, isOnce, isPooled;

        public ICommandBinding To<T>() { return To(typeof(T)); }

        public ICommandBinding To(Type commandType)
        {
            commands.Add(commandType);
            return this;
        }

        public ICommandBinding InSequence() { isSequence = true; return this; }
        public ICommandBinding Once() { isOnce = true; return this; }
        // Accepted; every run makes new command instances.
        public ICommandBinding Pooled() { isPooled = true; return this; }
    }

    public class CommandBinder : ICommandBinder
    {
        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        readonly Dictionary<object, CommandBinding> bindings = new Dictionary<object, CommandBinding>();

        sealed class Run
        {
            public CommandBinding binding;
            public IList<KeyValuePair<Type, object>> values;
            public Type[] commands;
            public bool stopped;
        }

        // Retained commands with their run and the index of the command that follows them.
        readonly Dictionary<Command, (Run run, int next)> retained = new Dictionary<Command, (Run run, int next)>();

        public ICommandBinding Bind<T>() { return Bind(typeof(T)); }

        // Binding a key again adds to its existing binding.
        public virtual ICommandBinding Bind(object key)
        {
            CommandBinding binding;
            if (!bindings.TryGetValue(key, out binding)) bindings[key] = binding = new CommandBinding(key);
            return binding;
        }

        public virtual void Unbind(object key) { bindings.Remove(key); }

        public virtual void RemoveAll()
        {
            foreach (var key in bindings.Keys.ToList()) Unbind(key);
            foreach (var r in retained.Values) r.run.stopped = true;
            retained.Clear();
        }

        public virtual void ReactTo(object key, object[] data)
        {
            CommandBinding binding;
            if (!bindings.TryGetValue(key, out binding)) return;
            var run = new Run { binding = binding, values = Values(key, data ?? new object[0]), commands = binding.commands.ToArray() };
            if (binding.isOnce) Unbind(key);
            if (binding.isSequence) Next(run, 0);
            else for (int i = 0; i < run.commands.Length; i++) Execute(run, i);
        }

        // Runs a sequence from the given index until a command is retained, fails or throws.
        void Next(Run run, int index)
        {
            for (int i = index; i < run.commands.Length && !run.stopped; i++)
            {
                var command = Execute(run, i);
                if (command == null) { run.stopped = true; return; }
                if (command.retain) return;
            }
        }

        // Returns the command, or null when it failed or threw.
        Command Execute(Run run, int index)
        {
            Command command = null;
            try
            {
                command = (Command)Activator.CreateInstance(run.commands[index], true);
                command.commandBinder = this;
                injectionBinder.Inject(command, run.values);
                command.Execute();
            }
            catch (Exception e)
            {
                Debug.LogError("Command " + run.commands[index].Name + " failed: " + e);
                return null;
            }
            if (command.failed) return null;
            if (command.retain) retained[command] = (run, index + 1);
            return command;
        }

        internal void ReleaseCommand(Command command)
        {
            (Run run, int next) r;
            if (!retained.TryGetValue(command, out r)) return;
            retained.Remove(command);
            if (r.run.binding.isSequence && !r.run.stopped) Next(r.run, r.next);
        }

        internal void FailCommand(Command command)
        {
            (Run run, int next) r;
            if (!retained.TryGetValue(command, out r)) return;
            retained.Remove(command);
            r.run.stopped = true;
        }

        // The values a run injects into its commands by type.
        protected virtual IList<KeyValuePair<Type, object>> Values(object key, object[] data) { return null; }
    }

    // Binding a signal type binds the signal as a singleton in the context (unless it is bound already, here
    // or cross-context) and listens to that instance.
    public class SignalCommandBinder : CommandBinder
    {
        readonly Dictionary<Type, (IBaseSignal signal, Action<IBaseSignal, object[]> listener)> listening =
            new Dictionary<Type, (IBaseSignal signal, Action<IBaseSignal, object[]> listener)>();

        public override ICommandBinding Bind(object key)
        {
            var binding = base.Bind(key);
            var type = key as Type;
            if (type != null && typeof(IBaseSignal).IsAssignableFrom(type) && !listening.ContainsKey(type))
            {
                if (injectionBinder.GetBinding(type) == null) injectionBinder.Bind(type).ToSingleton();
                var signal = (IBaseSignal)injectionBinder.GetInstance(type);
                Action<IBaseSignal, object[]> listener = (s, data) => ReactTo(type, data);
                signal.AddBaseListener(listener);
                listening[type] = (signal, listener);
            }
            return binding;
        }

        public override void Unbind(object key)
        {
            base.Unbind(key);
            var type = key as Type;
            (IBaseSignal signal, Action<IBaseSignal, object[]> listener) l;
            if (type != null && listening.TryGetValue(type, out l))
            {
                l.signal.RemoveBaseListener(l.listener);
                listening.Remove(type);
            }
        }

        protected override IList<KeyValuePair<Type, object>> Values(object key, object[] data)
        {
            var type = key as Type;
            (IBaseSignal signal, Action<IBaseSignal, object[]> listener) l;
            if (type == null || !listening.TryGetValue(type, out l)) return null;
            var types = l.signal.GetTypes();
            var values = new List<KeyValuePair<Type, object>>();
            for (int i = 0; i < types.Count && i < data.Length; i++) values.Add(new KeyValuePair<Type, object>(types[i], data[i]));
            return values;
        }
    }
}

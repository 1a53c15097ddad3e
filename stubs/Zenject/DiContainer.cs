// Zenject replacement: the container (bindings, resolving, injection, instantiation) and its fluent binder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class DiContainer
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly List<Binding> _bindings = new List<Binding>();
        private readonly ConditionalWeakTable<object, object> _injected = new ConditionalWeakTable<object, object>();

        public DiContainer(DiContainer parent = null)
        {
            Parent = parent;
        }

        internal DiContainer Parent { get; }

        // Objects this container makes from prefab bindings outlive scene loads (set for the project container).
        internal bool KeepsObjects { get; set; }

        public Binding Bind<T>()
        {
            return Bind(typeof(T));
        }

        internal Binding Bind(Type contract)
        {
            var binding = new Binding(this, contract);
            _bindings.Add(binding);
            return binding;
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T), null, false, null);
        }

        private object Resolve(Type type, object id, bool optional, object target)
        {
            var value = Lookup(type, id);
            if (value != Missing)
                return value;
            if (optional)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            throw new ZenjectException("Unable to resolve " + type.Name + (id == null ? "" : " with id '" + id + "'")
                + " while injecting " + Describe(target));
        }

        private static readonly object Missing = new object();

        private object Lookup(Type type, object id)
        {
            if (type == typeof(DiContainer))
                return this;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                for (var c = this; c != null; c = c.Parent)
                    foreach (var binding in c.Find(type.GetGenericArguments()[0], id))
                        list.Add(binding.Get());
                return list;
            }
            for (var c = this; c != null; c = c.Parent)
            {
                // With several matching bindings the first is used here, whereas Zenject throws
                // when more than one binding matches a single resolve.
                var binding = c.Find(type, id).FirstOrDefault();
                if (binding != null)
                    return binding.Get();
            }
            return Missing;
        }

        private List<Binding> Find(Type type, object id)
        {
            return _bindings.Where(b => b.Contract == type && Equals(b.Id, id)).ToList();
        }

        private static string Describe(object target)
        {
            if (target is Type type)
                return "a new " + type.Name;
            if (target is Object unityObject)
                return target.GetType().Name + " on '" + unityObject.name + "'";
            return target == null ? "(resolve call)" : target.GetType().Name;
        }

        public void Inject(object obj)
        {
            Inject(obj, new Args(null));
        }

        private void Inject(object obj, Args args)
        {
            _injected.AddOrUpdate(obj, null);
            var chain = new List<Type>();
            for (var t = obj.GetType(); t != null; t = t.BaseType)
                chain.Insert(0, t);
            // Only fields and methods are injected here; Zenject also injects properties marked
            // [Inject].
            foreach (var t in chain)
                foreach (var field in t.GetFields(Declared))
                {
                    var inject = field.GetCustomAttribute<InjectAttribute>();
                    if (inject != null)
                        field.SetValue(obj, Get(field.FieldType, inject, args, obj));
                }
            foreach (var t in chain)
                foreach (var method in t.GetMethods(Declared))
                    if (method.IsDefined(typeof(InjectAttribute)))
                        method.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, Parameters(method, args, obj), null);
        }

        internal bool WasInjected(object obj)
        {
            for (var c = this; c != null; c = c.Parent)
                if (c._injected.TryGetValue(obj, out _))
                    return true;
            return false;
        }

        // Extra args go first (members without an id), then the bindings.
        private object Get(Type type, InjectAttribute inject, Args args, object target)
        {
            if (inject.Id == null && args.Take(type, out var value))
                return value;
            return Resolve(type, inject.Id, inject.Optional, target);
        }

        private object[] Parameters(MethodBase method, Args args, object target)
        {
            return method.GetParameters().Select(p => Get(p.ParameterType, new InjectAttribute(), args, target)).ToArray();
        }

        public T Instantiate<T>(IEnumerable<object> extraArgs)
        {
            var args = new Args(extraArgs);
            var obj = Construct(typeof(T), args);
            // Extra args that nothing takes are dropped silently here, whereas Zenject throws when
            // passed arguments go unused.
            Inject(obj, args);
            return (T)obj;
        }

        // The public constructor with the most parameters.
        internal object Construct(Type type, Args args)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, Parameters(constructor, args, type), null);
        }

        public T InstantiatePrefabForComponent<T>(Object prefab, IEnumerable<object> extraArgs = null)
        {
            return (T)InstantiatePrefab(prefab, typeof(T), extraArgs, false);
        }

        // Clones the prefab inactive, injects every behaviour in the clone, then restores the prefab's
        // active state, so Awake/OnEnable run after injection.
        internal object InstantiatePrefab(Object prefab, Type componentType, IEnumerable<object> extraArgs, bool keep)
        {
            var original = prefab as GameObject ?? ((Component)prefab).gameObject;
            var active = original.activeSelf;
            GameObject clone;
            if (active)
                original.SetActive(false);
            try
            {
                clone = (GameObject)Object.Instantiate(original);
            }
            finally
            {
                if (active)
                    original.SetActive(true);
            }
            if (keep)
                Object.DontDestroyOnLoad(clone);
            var extra = extraArgs?.ToList();
            var behaviours = clone.GetComponentsInChildren<MonoBehaviour>(true);
            foreach (var behaviour in behaviours)
                Inject(behaviour, new Args(extra));
            clone.SetActive(active);
            return behaviours.First(componentType.IsInstanceOfType);
        }

        internal void Install(IEnumerable<MonoInstaller> installers)
        {
            foreach (var installer in installers)
            {
                Inject(installer);
                installer.InstallBindings();
            }
        }

        // After the bindings are in: NonLazy ones are made, then every IInitializable bound here is initialized.
        internal void Start()
        {
            foreach (var binding in _bindings.Where(b => b.IsNonLazy).ToList())
                binding.Get();
            foreach (var binding in _bindings.Where(b => b.Contract == typeof(IInitializable)).ToList())
                ((IInitializable)binding.Get()).Initialize();
        }
    }

    // Extra args: matched by type (assignable, boxed enums to their enum), each used once.
    internal class Args
    {
        private readonly List<object> _items;
        private readonly bool[] _used;

        public Args(IEnumerable<object> items)
        {
            _items = items == null ? new List<object>() : items.Where(i => i != null).ToList();
            _used = new bool[_items.Count];
        }

        public bool Take(Type type, out object value)
        {
            for (var i = 0; i < _items.Count; i++)
                if (!_used[i] && type.IsInstanceOfType(_items[i]))
                {
                    _used[i] = true;
                    value = _items[i];
                    return true;
                }
            value = null;
            return false;
        }
    }

    public class Binding
    {
        private readonly DiContainer _container;
        private Type _concrete;
        private Func<object> _make;
        private bool _single, _made, _making;
        private object _instance;

        internal Binding(DiContainer container, Type contract)
        {
            _container = container;
            Contract = contract;
            _concrete = contract;
            _make = New;
        }

        internal Type Contract { get; }
        internal object Id { get; private set; }
        internal bool IsNonLazy { get; private set; }

        public Binding To<TConcrete>()
        {
            _concrete = typeof(TConcrete);
            return this;
        }

        public Binding WithId(object id)
        {
            Id = id;
            return this;
        }

        public Binding FromNew()
        {
            _make = New;
            return this;
        }

        public Binding FromInstance(object instance)
        {
            _make = () => Keep(instance);
            return this;
        }

        public Binding FromComponentInNewPrefab(Object prefab)
        {
            _make = () => Keep(_container.InstantiatePrefab(prefab, _concrete, null, _container.KeepsObjects));
            return this;
        }

        public Binding FromComponentInNewPrefabResource(string path)
        {
            _make = () => Keep(_container.InstantiatePrefab(Load(path, typeof(GameObject)), _concrete, null, _container.KeepsObjects));
            return this;
        }

        public Binding FromNewScriptableObjectResource(string path)
        {
            _make = () =>
            {
                // The asset held in Resources' cache is used and shared here, unlike Zenject,
                // which makes a new copy of the resource for this binding.
                var asset = Keep(Load(path, _concrete));
                _container.Inject(asset);
                return asset;
            };
            return this;
        }

        /// <summary>
        /// The single instance is kept per binding, so two AsSingle bindings to one concrete type
        /// make two objects here, whereas Zenject shares one instance between them.
        /// </summary>
        public Binding AsSingle()
        {
            _single = true;
            return this;
        }

        public Binding NonLazy()
        {
            IsNonLazy = true;
            return this;
        }

        internal object Get()
        {
            if (_made)
                return _instance;
            if (_making)
                throw new ZenjectException("Circular dependency while making " + _concrete.Name);
            _making = true;
            try
            {
                return _make();
            }
            finally
            {
                _making = false;
            }
        }

        // A single is cached before it is injected, so field cycles between singles resolve.
        private object Keep(object obj)
        {
            if (_single)
            {
                _instance = obj;
                _made = true;
            }
            return obj;
        }

        private object New()
        {
            var args = new Args(null);
            var obj = Keep(_container.Construct(_concrete, args));
            _container.Inject(obj);
            return obj;
        }

        private static Object Load(string path, Type type)
        {
            var asset = Resources.Load(path, type);
            if (asset == null)
                throw new ZenjectException("No resource '" + path + "' of type " + type.Name);
            return asset;
        }
    }
}

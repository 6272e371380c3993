// Shared by the tests: each starts from a reset host and the game's statics as they were at
// first load, and ends with no exception thrown inside the scripts' callbacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a reset Host and restores the game's static fields. The snapshot is taken
/// once, when this class is first used: every non-generic type in the game assembly has its static
/// constructor forced to run, and every writable static field is recorded. Each test's constructor
/// writes fresh copies back, so a list filled by one test does not reach the next. Dispose fails
/// the test if Host.Errors holds anything. The helpers build objects and the boot set for derived
/// tests.
/// </summary>
public abstract class GameTest : IDisposable
{
    private static readonly List<(FieldInfo field, object value)> statics = Snapshot();

    protected GameTest()
    {
        Host.Reset();
        // The value is copied again, so a test that changes the list leaves the snapshot
        // unchanged.
        foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
    }

    public virtual void Dispose() { Assert.Empty(Host.Errors); }

    private static List<(FieldInfo, object)> Snapshot()
    {
        var list = new List<(FieldInfo, object)>();
        foreach (var type in typeof(App).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Readonly and const fields are skipped, so anything such a field holds is not
                // restored between tests.
                if (!f.IsInitOnly && !f.IsLiteral) list.Add((f, Copy(f.GetValue(null))));
            }
        }
        return list;
    }

    private static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        // Lists and dictionaries are copied shallowly through their collection constructor, so
        // both copies share the same elements. Other objects are shared as they are.
        if (value is IList || value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    /// <summary>A new object, under parent when given.</summary>
    protected static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }

    /// <summary>The boot objects that live across scenes, as the first scene holds them.</summary>
    protected static GameObject Boot()
    {
        var boot = Go("boot", null, false);
        // Unlike Program.Main, this set leaves out App.
        foreach (var type in new[] { typeof(GameData), typeof(PlaySound), typeof(AD), typeof(UnityInAppsIntegration),
            typeof(ReadPuzzle), typeof(space_ReadPuzzle), typeof(GameModel), typeof(UserSettingModel) })
        {
            boot.AddComponent(type);
        }
        boot.GetComponent<PlaySound>().AS = boot.AddComponent<AudioSource>();
        boot.GetComponent<PlaySound>().soundtype = new AudioClip[5];
        boot.SetActive(true);
        Host.Frame();
        return boot;
    }

    /// <summary>
    /// Null when no scene has loaded yet.
    /// </summary>
    protected static string Scene { get { return Host.LoadedScenes.LastOrDefault(); } }
}

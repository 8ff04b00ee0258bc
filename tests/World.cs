/*
 * Resets the game between tests. The first Boot runs each game type's static constructor and
 * records its writable static fields. Every Boot writes those values back, with copied containers,
 * before Engine.Boot. The other helpers assert on the booted game's scene, mixer and clicks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh launch: the game's static state as at process start, then StartScene.
/// </summary>
public static class World
{
    /// <summary>
    /// Filled only on the first Boot, so every later Boot restores the values from process start,
    /// not what earlier tests left.
    /// </summary>
    static Dictionary<FieldInfo, object> initial;

    public static void Boot()
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type type in GameTypes())
            {
                // Runs before the fields are read, so the snapshot holds initialised values.
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
            }
        }
        foreach (KeyValuePair<FieldInfo, object> field in initial) field.Key.SetValue(null, Fresh(field.Value));
        Engine.Boot();
    }

    /// <summary>
    /// Containers are copied, so no test sees what another put in them.
    /// </summary>
    static object Fresh(object value)
    {
        if (value is Array) return ((Array)value).Clone();
        // Builds a new container from the old one. For example, a List<int> holding 1, 2 becomes a
        // separate list holding 1, 2, while the elements themselves stay shared.
        if (value is IList || value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    /// <summary>
    /// Boots and waits for the start screen to hand over to the menu.
    /// </summary>
    public static void Menu()
    {
        Boot();
        // On failure, the message lists Engine.errors, one per line.
        Engine.Run(3.5f);
        Assert.True("Menu" == Engine.sceneName, string.Join("\n", Engine.errors));
    }

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public static float Mixer(string parameter)
    {
        float value;
        Assert.True(Find<AudioManager>().masterMixer.audioMixer.GetFloat(parameter, out value));
        return value;
    }

    public static void Click(string name) { Assert.True(Player.Click(name), "nothing visible to click named " + name); }

    static IEnumerable<Type> GameTypes()
    {
        Type[] types = typeof(AllSceneManager).Assembly.GetTypes();
        // Base types are added because DeclaredOnly reads only each type's own fields. Distinct
        // stops a shared base from being recorded twice.
        return types.Concat(types.SelectMany(Bases)).Distinct()
            .Where(t => !t.ContainsGenericParameters && (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")) && t != typeof(Player));
    }

    static IEnumerable<Type> Bases(Type type)
    {
        for (Type t = type.BaseType; t != null; t = t.BaseType) yield return t;
    }
}

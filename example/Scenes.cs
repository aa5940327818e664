// The host's part of the scenes, which are not written: each scene's objects by name, and the
// inspector's part, done generically.
using System;
using System.Collections.Generic;
using System.Reflection;
using Fungus;
using UnityEngine;

public static class Scenes
{
    static Flowchart flowchart;
    static readonly HashSet<string> effects = new HashSet<string> { "FxHit", "FxStar", "FxHart" };

    /// <summary>Builds the objects of a scene; names match without regard to case.</summary>
    public static void Build(string name)
    {
        var scene = name.ToLowerInvariant();
        flowchart = Add("Flowchart", typeof(Flowchart)).GetComponent<Flowchart>();
        // Every scene holds these; the copies after the first remove themselves.
        Add("GManager", typeof(GManager));
        Add("SoundManager", typeof(SoundManager), typeof(AudioSource));
        if (scene == "logo")
        {
            Add("saveData", typeof(saveData));
            Add("LogoCtrl", typeof(LogoCtrl));
        }
        else if (scene == "title")
        {
            Add("saveData", typeof(saveData));
            Add("Title", typeof(Title));
        }
        else if (scene == "chasele" || scene == "battlesele") Add("select", typeof(select));
        else if (scene == "loading") Add("Loading", typeof(Loading));
        else if (scene.StartsWith("myroom"))
        {
            Add("CanvasUI", typeof(CanvasCtrl));
            Add("player", typeof(PlayerController));
        }
        else if (scene == "battle") BuildBattle();
        else if (scene.StartsWith("event")) Add("EventCtrl", typeof(EventCtrl));
        else Engine.Log.Add("error: scene " + name + " is not in the build");
    }

    static void BuildBattle()
    {
        foreach (var (prefab, tag) in new[] { ("maruR", "notuR"), ("maruL", "notuL"), ("maruC", "notuC") })
        {
            var note = Engine.Prefab(prefab);
            note.tag = tag;
            note.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            note.AddComponent<musicBoxCtrl>();
            Engine.Assets[prefab] = note;
        }
        // The hit zone over the three lanes, and the area below it where missed notes hurt.
        Box(Add("Battle", typeof(Battle)), -3.75f, 1.5f);
        Add("insBlue", typeof(Resourcesblue));
        Add("insPink", typeof(Resourcespink));
        Add("insYelow", typeof(Resourcesyelow));
        Box(Add("destroyArea", typeof(DestroyCtrl)), -6f, 1f);
    }

    static void Box(GameObject area, float y, float height)
    {
        area.transform.position = new Vector3(0, y, 0);
        area.AddComponent<BoxCollider2D>().size = new Vector2(4, height);
    }

    /// <summary>An object of the scene with those components, filled in as the inspector would.</summary>
    public static GameObject Add(string name, params Type[] components) => Add(name, components, c => { });

    /// <summary>The same, with fill setting more of each component's fields before it wakes.</summary>
    public static GameObject Add(string name, Type[] components, Action<Component> fill)
    {
        var o = new GameObject(name);
        o.SetActive(false);
        foreach (var type in components)
        {
            var component = o.AddComponent(type);
            Inspect(component);
            fill(component);
        }
        o.SetActive(true);
        return o;
    }

    static void Inspect(Component component)
    {
        foreach (var f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(component) != null) continue;
            if (f.FieldType == typeof(Flowchart)) f.SetValue(component, flowchart);
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(component, new AudioClip(f.Name));
            else if (f.FieldType == typeof(GameObject)) f.SetValue(component, Prefab(f.Name));
            else if (f.FieldType == typeof(Transform)) f.SetValue(component, Engine.Prefab(f.Name).transform);
        }
    }

    static GameObject Prefab(string name)
    {
        var prefab = Engine.Prefab(name);
        if (effects.Contains(name))
        {
            var particles = prefab.AddComponent<ParticleSystem>();
            particles.loop = false;
            particles.duration = 1f;
            prefab.AddComponent<CFX_AutoDestructShuriken>();
        }
        return prefab;
    }
}

// The host's part shared by the tests: a fresh world and fresh globals for each test, and small scene builders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Spine.Unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        UnityHost.Reset();
        ResetGlobals();
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
    }

    static readonly Dictionary<FieldInfo, object> firstValues = typeof(GlobalMember.Global)
        .GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).ToDictionary(f => f, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));

    /// <summary>Gives every static of Global its first value again: values and arrays as first read, objects made anew.</summary>
    protected static void ResetGlobals()
    {
        foreach (var pair in firstValues)
        {
            object v = pair.Value;
            if (v is Array a) v = a.Clone();
            else if (v is StringBuilder) v = new StringBuilder(string.Empty, 20);
            else if (v != null && !(v is string) && !v.GetType().IsValueType) v = Activator.CreateInstance(v.GetType());
            pair.Key.SetValue(null, v);
        }
    }

    /// <summary>A new active object, optionally under a parent, with the given components added in order.</summary>
    protected static GameObject Obj(string name, GameObject parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>An inactive object whose components wake on its first activation.</summary>
    protected static GameObject Hidden(string name, GameObject parent = null, params Type[] components)
    {
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    protected static GameObject MainCamera()
    {
        GameObject cam = Obj("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        return cam;
    }

    /// <summary>Fills the text tables through the game's own loader, in the given language.</summary>
    protected static void LoadTables(int language = 0)
    {
        GlobalMember.Global.language = language;
        Obj("Data_load", null, typeof(Data_load));
    }

    /// <summary>The Gm object (GM and item_data) that loads the slot's character and items.</summary>
    protected static GameObject Gm() { return Obj("Gm", null, typeof(GM), typeof(item_data)); }

    /// <summary>An HP or SP bar: background, end cap and the fill (child 3, hp_sp) under a manager.</summary>
    protected static GameObject Bar(string name)
    {
        GameObject manager = Obj(name);
        Obj("frame", manager); Obj("background", manager); Obj("cap", manager);
        Obj("fill", manager, typeof(hp_sp));
        manager.AddComponent<hp_sp_manager>();
        return manager;
    }

    /// <summary>Dorothy as a stage holds her (tag Player, layer 8, own collider): PlayerController with its hitboxes
    /// (weapon on layer 25; child 2 the body, which the guard hides), foot, pick-up and magnet children, and the HP
    /// and SP bars. Tables and the Gm object come first. Unless a test set map_start_bool, she starts a map at x.</summary>
    protected static GameObject Dorothy(float x = 0)
    {
        if (GlobalMember.Global.weapon.Count == 0) LoadTables();
        if (GameObject.Find("Gm") == null) Gm();
        GameObject dorothy = Hidden("Dorothy", null, typeof(Rigidbody2D), typeof(SkeletonAnimation));
        dorothy.layer = 8;
        dorothy.tag = "Player";
        dorothy.AddComponent<BoxCollider2D>();
        if (!GlobalMember.Global.map_start_bool)
        {
            GlobalMember.Global.map_start_bool = true;
            GlobalMember.Global.dorothy_next = new Vector3(x, 0, 0);
            GlobalMember.Global.dorothy_hor = 1;
        }
        GameObject weapon = Obj("Weapon_hitbox", dorothy, typeof(BoxCollider2D), typeof(Dorothy_weapon_hitbox));
        weapon.layer = 25;
        GameObject guard = Obj("Guard_hitbox", dorothy, typeof(BoxCollider2D), typeof(Dorothy_guard_hitbox));
        Obj("Body_hitbox", dorothy, typeof(BoxCollider2D), typeof(Dorothy_body_hitbox));
        Obj("foot", dorothy, typeof(BoxCollider2D), typeof(dorothy_foot));
        Obj("get", dorothy, typeof(BoxCollider2D), typeof(Dorothy_get));
        Obj("mag", dorothy, typeof(CircleCollider2D), typeof(Dorothy_mag)).layer = 31;
        PlayerController pc = dorothy.AddComponent<PlayerController>();
        pc._weapon_hitbox = weapon;
        pc._guard_hitbox = guard;
        pc._hp_bar = Bar("hp_bar_manager").transform.GetChild(3).gameObject;
        pc._sp_bar = Bar("sp_bar_manager").transform.GetChild(3).gameObject;
        dorothy.SetActive(true);
        UnityHost.Step();
        return dorothy;
    }
}

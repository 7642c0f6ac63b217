using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityPersian;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the game: every static of the game and the stand-ins back to its first value,
/// each collection new and empty, on a phone set to the invariant culture.
/// </summary>
public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> start;

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        start ??= typeof(GameManager).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes())
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .ToDictionary(f => f, f => f.GetValue(null));
        foreach (KeyValuePair<FieldInfo, object> s in start)
        {
            s.Key.SetValue(null, s.Value is ICollection && !(s.Value is Array) ? Activator.CreateInstance(s.Value.GetType()) : s.Value);
        }
    }

    public void Dispose()
    {
        Assert.Empty(Host.errors);
    }

    protected static GameManager gm
    {
        get { return GameManager._gManager; }
    }

    protected static T Get<T>(string name) where T : class
    {
        return Host.Find(name).GetComponent<T>();
    }

    protected static bool Active(string name)
    {
        return Host.Find(name) != null;
    }

    protected static void Click(string name)
    {
        Assert.True(Host.Click(name), name);
    }

    /// <summary>Starts the game at the menu, then opens the level scene at level n with n saved as the progress.</summary>
    protected static void Level(int n)
    {
        Scenes.Start(false);
        Host.Frame();
        CenterManager.GameStore.levelNumber = n;
        GameManager.levelNumberSt = n;
        Host.Load(1);
        Host.Wait(2);
    }

    /// <summary>The active, unused key that shows letter.</summary>
    protected static GameObject Key(string letter)
    {
        return gm.keyboardButton.First(k => k.activeSelf && !k.GetComponent<SetChild>().typeIsActive && k.GetComponent<SetChild>().mainText == OSBPersianType.Text(letter));
    }

    protected static SetChild Cell(int id)
    {
        return gm.getWordButtonClass[id].wordButtonTrans.GetComponent<SetChild>();
    }

    protected static string SelectedLetter()
    {
        return Cell(gm.selectNextWordID).mainText;
    }

    protected static int RightCells()
    {
        return gm.mainWordButtonClass.Count(w => w.wordButtonTrans.GetComponent<SetChild>().isTrueWords);
    }

    /// <summary>Types the right letter into each selected cell until the grid is full.</summary>
    protected static void Solve()
    {
        while (gm.selectNextWordID >= 0 && gm.selectWords.activeSelf)
        {
            Click(Key(SelectedLetter()).name);
        }
    }
}

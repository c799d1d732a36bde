using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads its scene through the start's builders, from cleared PlayerPrefs, and drives it with the start's commands.
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Equal("", Host.Run(command));
        }
    }

    protected static GameObject Find(string name)
    {
        return Scenes.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Scenes.Find(name).GetComponent<T>();
    }

    protected static int Count(string name)
    {
        return Scenes.Objects().Count(g => g.name == name);
    }
}

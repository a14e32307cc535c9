using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the scene, Time and the statics of GameManager and PlayerStats.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene holding the player, an inactive stage, the GameManager and
/// the HUD, built as the example builds them.
/// </summary>
public abstract class GameTest
{
    protected const float Step = 0.25f;
    protected readonly GameObject stage;
    protected readonly GameObject player;
    protected readonly Image[] slots;
    protected readonly GameObject[] coins;

    protected GameTest()
    {
        Host.Clear();
        stage = Program.Make("Stage", 0, 0);
        stage.SetActive(false);
        player = Program.Player(stage);
        Program.Make("GameManager", 0, 0).AddComponent<GameManager>();
        slots = Program.Hud(13);
        coins = Program.Coins();
        // GameManager's Start resets the stats once more, on the first frame.
        Host.Frame(0);
    }

    protected static void Run(int frames, params string[] held)
    {
        for (int i = 0; i < frames; i++)
        {
            Host.Frame(Step, held);
        }
    }

    protected static GameObject Spawn(GameObject prefab, float x, float y)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0), new Quaternion(0, 0, 0, 1));
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    protected void MoveTo(GameObject moved, float x, float y)
    {
        moved.transform.position = new Vector3(x, y, 0);
    }

    /// <summary>
    /// The player steps back to the origin and then to x, so that what is at x sees it enter anew.
    /// </summary>
    protected void Reenter(float x)
    {
        MoveTo(player, 0, 0);
        Run(1);
        MoveTo(player, x, 0);
        Run(1);
    }
}

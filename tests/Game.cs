using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>Plays the example's scenes as a user does.</summary>
static class Game
{
    /// <summary>Starts scene 1 from the title; its behaviours start with the next frame. Player 0 still
    /// holds Action then, so a press of it needs a line without it first.</summary>
    public static void Start()
    {
        Program.Start();
        Program.Play("0 Action");
    }

    public static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().Single();

    public static CharacterMovement Player(int id) => Object.FindObjectsOfType<CharacterMovement>().Single(p => p.playerID == id);

    /// <summary>Turns the player down to the supply box below it and takes a tool.</summary>
    public static ToolBase TakeTool(CharacterMovement player)
    {
        Program.Play($"2* {player.playerID} Move Vertical=-1");
        Program.Play($"{player.playerID} Action");
        return player._inventoryItem;
    }

    public static void Place(CharacterMovement player, float x, float y) => player.transform.position = new Vector3(x, y);

    /// <summary>What the lines print, through print and Debug.Log.</summary>
    public static string Log(params string[] lines)
    {
        TextWriter standardError = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try
        {
            foreach (string line in lines)
                Program.Play(line);
        }
        finally
        {
            Console.SetError(standardError);
        }
        return log.ToString();
    }
}

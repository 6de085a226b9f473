/*
 * Runs the game from the command line. `game N` builds the Game scene for picture N and reads
 * standard input one line at a time. "Escape" becomes a key press for the next frame, and a first
 * word that names a public GameManagers method is sent as a message, with the second word as its
 * argument. After each line the program runs 125 frames and prints the lines, dots, camera, active
 * panels and saved progress. `list` builds the List scene, runs two frames and prints each row's
 * slots. The game loop stops when input ends or the game asks for a scene.
 */
using System;
using System.Globalization;
using System.Reflection;
using EnhancedScrollerDemos.SuperSimpleDemo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: `game N` plays picture N, taking one button or key a line from standard input;
/// `list` shows the picture grid.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "game")
        {
            Game(int.Parse(args[1]));
        }
        else if (args.Length == 1 && args[0] == "list")
        {
            List();
        }
        else
        {
            Console.WriteLine("usage: game N | list");
        }
    }

    /// <summary>
    /// After each command, about two seconds of frames, then the state. A scene asked for ends it.
    /// </summary>
    private static void Game(int image)
    {
        GameManagers game = Scenes.BuildGame(image);
        // The empty first command sends nothing, so the first pass runs the opening frames and
        // prints the starting state before any input is read.
        string command = "";
        do
        {
            string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // GetMethod with no binding flags finds only public methods, so only those count as
            // buttons.
            MethodInfo method = words.Length == 0 ? null : typeof(GameManagers).GetMethod(words[0]);
            try
            {
                if (words.Length > 0 && words[0] == "Escape")
                {
                    // The engine clears keyDown at the end of a frame, so only the first of the
                    // 125 frames sees the key.
                    Engine.keyDown = KeyCode.Escape;
                }
                else if (method != null)
                {
                    // The second word is sent as a string and converted to the method's parameter
                    // type, so "3" reaches an int parameter as 3.
                    game.gameObject.SendMessage(words[0], words.Length > 1 ? words[1] : null);
                }
                else if (words.Length > 0)
                {
                    Console.WriteLine("no such button: " + command);
                    // In a do-while, continue goes to the loop condition, so the next line is read
                    // without running frames or printing.
                    continue;
                }
                // Each frame advances Time.time by 1/60 s, so 125 frames are about 2.08 s.
                Scenes.Frames(125);
            }
            catch (Exception e)
            {
                // A thrown button or frame still leads to the state being printed below.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            PrintGame(game);
        }
        while (Engine.sceneAsked == null && (command = Console.ReadLine()) != null);
        if (Engine.sceneAsked != null)
        {
            Console.WriteLine("scene asked for: " + Engine.sceneAsked);
            if (Engine.sceneAsked == "List")
            {
                List();
            }
        }
    }

    private static void PrintGame(GameManagers game)
    {
        for (int i = 0; i < game.path.childCount; i++)
        {
            LineRenderer line = game.path.GetChild(i).GetComponent<LineRenderer>();
            Console.Write("line " + i + ":");
            for (int k = 0; k < line.positionCount; k++)
            {
                Console.Write(" " + line.GetPosition(k));
            }
            Console.WriteLine();
        }
        for (int i = 0; i < game.buttonsList.childCount; i++)
        {
            Text dot = game.buttonsList.GetChild(i).GetComponent<Text>();
            Console.WriteLine("dot " + i + ": " + dot.transform.position + " " + dot.color + " size " + dot.fontSize);
        }
        Console.WriteLine("end markers: " + game.endingNodePoints.childCount);
        Console.WriteLine("camera: " + game.mainCamera.transform.position + " size " + game.mainCamera.orthographicSize.ToString("F2", CultureInfo.InvariantCulture));
        Console.Write("active:");
        // A panel is listed by name only when it is active itself, whatever its parent's state.
        foreach (GameObject panel in new[] { game.buttonsList.gameObject, game.resumePanel, game.centerGameobject, game.done, game.bottomIconList, game.fireCrackers, game.canvas })
        {
            Console.Write(panel.activeSelf ? " " + panel.name : "");
        }
        // Saved keys are a prefix plus the picture number, e.g. "percentage3" for picture 3.
        string image = GlobalValues.currentImage.ToString();
        Console.WriteLine(" (icons alpha " + game.bottomIconListImages[0].color.a.ToString("F2", CultureInfo.InvariantCulture) + ")");
        Console.WriteLine("saved: percentage " + PlayerPrefs.GetFloat("percentage" + image, 0).ToString(CultureInfo.InvariantCulture) + ", LineRenderer " + PlayerPrefs.GetInt("LineRenderer" + image, 0) + ", NodeNumber " + PlayerPrefs.GetInt("NodeNumber" + image, 0));
    }

    private static void List()
    {
        Controller controller = Scenes.BuildList();
        // A frame walks a copy of the behaviour list taken at its start. The cell views made
        // during the first frame by Controller.Start therefore get their own Start only in the
        // second frame.
        Scenes.Frames(2);
        for (int row = 0; row < controller.scroller.transform.childCount; row++)
        {
            Console.Write("row " + row + ":");
            CellView cell = controller.scroller.transform.GetChild(row).GetComponent<CellView>();
            for (int i = 0; i < cell.userImage.Length; i++)
            {
                GameObject slot = cell.userImage[i].transform.parent.gameObject;
                // A shown tick wins over the percent text. When neither is shown, the progress is
                // empty.
                string progress = cell.tickImage[i].gameObject.activeSelf ? "tick" : cell.percent[i].gameObject.activeSelf ? cell.percent[i].text : "";
                Console.Write(slot.activeSelf ? "  [" + slot.name + " " + slot.tag + " " + cell.userImage[i].sprite?.name + " " + progress + "]" : "  [hidden]");
            }
            Console.WriteLine();
        }
    }
}

using EnhancedScrollerDemos.SuperSimpleDemo;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for a scene: builds its objects as the scene file would and runs frames.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The Game scene for picture image: GameManagers on the main camera, its prefabs, holders and
    /// panels wired.
    /// </summary>
    public static GameManagers BuildGame(int image)
    {
        Engine.NewScene();
        GlobalValues.currentImage = image;
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        GameManagers game = camera.AddComponent<GameManagers>();
        game.mainCamera = camera.AddComponent<Camera>();
        game.defaultPosition = new Vector3(0, 0, -10);
        game.lineRenederer = new GameObject("Line");
        LineRenderer line = game.lineRenederer.AddComponent<LineRenderer>();
        line.positionCount = 1;
        line.material.color = new Color(0, 0.6f, 1);
        game.wayButtons = new GameObject("Dot");
        game.wayButtons.AddComponent<Text>().fontSize = 20;
        game.wayButtons.AddComponent<Button>();
        game.endingNodes = new GameObject("EndNode");
        game.path = new GameObject("path").transform;
        game.buttonsList = new GameObject("buttonsList").transform;
        game.endingNodePoints = new GameObject("endingNodePoints").transform;
        game.fireCrackers = Child("fireCrackers", null, false);
        game.canvas = new GameObject("canvas");
        game.centerGameobject = Child("centerGameobject", game.canvas, true);
        game.done = Child("done", game.canvas, true);
        game.resumePanel = Child("resumePanel", game.canvas, false);
        game.bottomIconList = Child("bottomIconList", game.canvas, false);
        game.bottomIconListImages = new Image[4];
        for (int i = 0; i < game.bottomIconListImages.Length; i++)
        {
            game.bottomIconListImages[i] = Child("icon" + i, game.bottomIconList, true).AddComponent<Image>();
            game.bottomIconListImages[i].color = new Color(1, 1, 1, 0);
        }
        return game;
    }

    /// <summary>
    /// The List scene: the Controller with its scroller, and a cell prefab of one slot a picture,
    /// each a GameObject holding the picture Image, a tick Image and a percent Text.
    /// </summary>
    public static Controller BuildList()
    {
        Engine.NewScene();
        GameObject cell = new GameObject("CellView");
        CellView cellView = cell.AddComponent<CellView>();
        int slots = GlobalValues.numberofCellsperRow;
        cellView.userImage = new Image[slots];
        cellView.tickImage = new Image[slots];
        cellView.percent = new Text[slots];
        for (int i = 0; i < slots; i++)
        {
            GameObject slot = Child("slot" + i, cell, true);
            cellView.userImage[i] = Child("image", slot, true).AddComponent<Image>();
            cellView.tickImage[i] = Child("tick", slot, true).AddComponent<Image>();
            cellView.percent[i] = Child("percent", slot, true).AddComponent<Text>();
        }
        GameObject scroller = new GameObject("Scroller");
        Controller controller = scroller.AddComponent<Controller>();
        controller.scroller = scroller.AddComponent<EnhancedScroller>();
        controller.cellViewPrefab = cellView;
        controller.cellViewHeight = 300;
        return controller;
    }

    private static GameObject Child(string name, GameObject parent, bool active)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent?.transform, false);
        child.SetActive(active);
        return child;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }
}

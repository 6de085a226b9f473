/*
 * Drives the game scene for picture 1 through the Scenes helper and checks line points, dot
 * positions, camera, saved progress and panels after each step. Open builds the scene and steps
 * 125 frames so assertions see the settled start-up view, and Tap calls DrawLine once per dot with
 * a frame after each call. Reopen chains Open, taps, back and Open so the second scene finds saved
 * progress and offers the resume panel. Screen positions are the picture coordinates times 6, e.g.
 * (0,1.5) becomes (0,9,0).
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test has its own persistent data folder with the build's CircuitArt.json, the statics of a
/// fresh start, and the log.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Receives everything written to Console, which is how tests observe ads, gallery saves and
    /// sharing.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();
    /// <summary>
    /// A new temporary directory per test instance; Dispose deletes it with everything in it.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected SceneTest()
    {
        // The picture file must be in the persistent data folder before any scene is built;
        // StartThrowsWithoutThePictureFile deletes it to test the failure.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "CircuitArt.json"), Path.Combine(folder, "CircuitArt.json"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        // Ads on, 30 pictures, two cells per row; tests that need other values change them after
        // construction.
        GlobalValues.removeAds = 0;
        GlobalValues.totalImages = 30;
        GlobalValues.numberofCellsperRow = 2;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }
}

/// <summary>
/// Picture 1 is a square, (0,1.5) (-1.5,0) (0,-1.5) (1.5,0) (0,1.5), then a stroke (-1.5,-2.5)
/// (1.5,-2.5): seven nodes, scaled by 6 on screen.
/// </summary>
public class GameSceneTests : SceneTest
{
    private static GameManagers Open()
    {
        // After the 125 frames the camera has reached (0,9,-10) with size 5, which later
        // assertions rely on.
        GameManagers game = Scenes.BuildGame(1);
        Scenes.Frames(125);
        return game;
    }

    private static void Tap(GameManagers game, int times)
    {
        for (int i = 0; i < times; i++)
        {
            // Each DrawLine call advances to the next node; the frame after it lets line and dots
            // update before the next tap.
            game.DrawLine();
            Scenes.Frames(1);
        }
    }

    /// <summary>
    /// Taps the dots, leaves, and opens the picture again.
    /// </summary>
    private static GameManagers Reopen(int taps)
    {
        GameManagers game = Open();
        Tap(game, taps);
        // Leaving saves the progress, so the second Open finds it and shows the resume panel.
        game.back();
        return Open();
    }

    private static Vector3[] Line(GameManagers game, int index)
    {
        LineRenderer line = game.path.GetChild(index).GetComponent<LineRenderer>();
        // Reads every point of the stroke's LineRenderer in order, so assertions compare whole
        // point lists.
        return Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray();
    }

    private static Vector3 Dot(GameManagers game, int index)
    {
        // Dot 0 is the node to tap next and dot 1 the one after it; both move forward one node per
        // tap.
        return game.buttonsList.GetChild(index).position;
    }

    private static Vector3 Camera(GameManagers game)
    {
        return game.mainCamera.transform.position;
    }

    [Fact]
    public void AnInterstitialIsShownUnlessAdsAreRemoved()
    {
        AdsCalling ads = new GameObject("ads").AddComponent<AdsCalling>();
        ads.googleInterstitialAds();
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", log.ToString());
        GlobalValues.removeAds = 1;
        log.GetStringBuilder().Clear();
        ads.googleInterstitialAds();
        Assert.Empty(log.ToString());
    }

    [Fact]
    public void StartMakesALinePerStrokeAndZoomsOntoThePulsingDots()
    {
        GameManagers game = Open();
        // One LineRenderer child per stroke, two for picture 1, each starting with only its first
        // node; the dots are (0,1.5)×6 = (0,9,0) and (-1.5,0)×6 = (-9,0,0).
        Assert.Equal(2, game.path.childCount);
        Assert.Equal(new[] { new Vector3(0, 9, 0) }, Line(game, 0));
        Assert.Equal(new[] { new Vector3(0, 9, 0), new Vector3(-9, 0, 0) }, new[] { Dot(game, 0), Dot(game, 1) });
        Assert.Equal(new Vector3(0, 9, -10), Camera(game));
        Assert.Equal(5, game.mainCamera.orthographicSize, 3);
        Assert.False(game.resumePanel.activeSelf);
        Text dot = game.buttonsList.GetChild(0).GetComponent<Text>();
        int size = dot.fontSize;
        // Ten frames later the font size differs, showing the dots pulse.
        Scenes.Frames(10);
        Assert.NotEqual(size, dot.fontSize);
        Tap(game, 2);
        game.back();
        // Picture 0 puts its first dot at (0,6,0), so the layout follows the index passed to
        // BuildGame.
        game = Scenes.BuildGame(0);
        Scenes.Frames(1);
        Assert.Equal(new Vector3(0, 6, 0), Dot(game, 0));
    }

    [Fact]
    public void StartThrowsWithoutThePictureFile()
    {
        File.Delete(Path.Combine(Application.persistentDataPath, "CircuitArt.json"));
        Scenes.BuildGame(1);
        // BuildGame itself does not throw; the missing file surfaces as FileNotFoundException on
        // the first frame.
        Assert.Throws<FileNotFoundException>(() => Scenes.Frames(1));
    }

    [Fact]
    public void TappingEachDotDrawsTheStrokesThenCompletesThePicture()
    {
        GameManagers game = Open();
        Tap(game, 1);
        // A drawn point gets z 0.1 while the start point keeps z 0, and both dots move forward one
        // node.
        Assert.Equal(new[] { new Vector3(0, 9, 0), new Vector3(-9, 0, 0.1f) }, Line(game, 0));
        Assert.Equal(new[] { new Vector3(-9, 0, 0), new Vector3(0, -9, 0) }, new[] { Dot(game, 0), Dot(game, 1) });
        // Three more taps close the square at five points; the second line starts at (-1.5,-2.5)×6
        // = (-9,-15,0) and endingNodePoints has two children.
        Tap(game, 3);
        Assert.Equal(5, Line(game, 0).Length);
        Assert.Equal(new[] { new Vector3(-9, -15, 0) }, Line(game, 1));
        Assert.Equal(2, game.endingNodePoints.childCount);
        // The fifth tap ends the last stroke: dots hidden, fireworks shown, canMove cleared; after
        // 125 frames the fourth bottom icon is opaque and the camera is at defaultPosition with
        // size 40.
        Tap(game, 1);
        Assert.Equal(0.09f, Line(game, 1)[1].z, 4);
        Assert.False(game.buttonsList.gameObject.activeSelf);
        Assert.True(game.fireCrackers.activeSelf);
        Assert.False(GlobalValues.canMove);
        Scenes.Frames(125);
        Assert.Equal(1, game.bottomIconListImages[3].color.a, 3);
        Assert.Equal(40, game.mainCamera.orthographicSize, 3);
        Assert.Equal(game.defaultPosition, Camera(game));
    }

    [Fact]
    public void LeavingSavesTheProgressShowsAnAdAndAsksForTheScene()
    {
        GameManagers game = Open();
        Tap(game, 2);
        int rateUs = GlobalValues.rateUsCounter;
        // Escape for one frame leaves: List is asked for, an interstitial is logged and
        // rateUsCounter rises. After 2 taps 3 of 7 nodes are reached, so 3/7×100 = 300/7 ≈ 42.86
        // is saved with stroke 0 and node 2.
        Engine.keyDown = KeyCode.Escape;
        Scenes.Frames(1);
        Assert.Equal("List", Engine.sceneAsked);
        Assert.Equal(300 / 7f, PlayerPrefs.GetFloat("percentage1", 0), 3);
        Assert.Equal(0, PlayerPrefs.GetInt("LineRenderer1", -1));
        Assert.Equal(2, PlayerPrefs.GetInt("NodeNumber1", -1));
        Assert.Contains("interstitial", log.ToString());
        Assert.Equal(rateUs + 1, GlobalValues.rateUsCounter);
        game.Home();
        Assert.Equal("Home", Engine.sceneAsked);
    }

    [Fact]
    public void TheSavedPercentageCountsEachNodeOnceAndNeedsATap()
    {
        GameManagers game = Open();
        // Leaving before any tap saves no percentage, so the default -1 comes back.
        game.back();
        Assert.Equal(-1, PlayerPrefs.GetFloat("percentage1", -1));
        Tap(game, 4);
        // After 4 taps the square's 5 nodes and the stroke's first are reached, 6 of 7 = 600/7;
        // leaving twice stores that same value.
        game.back();
        game.back();
        Assert.Equal(600 / 7f, PlayerPrefs.GetFloat("percentage1", 0), 3);
    }

    [Fact]
    public void YesResumesOnTheSavedNodeOfTheFirstStroke()
    {
        GameManagers game = Reopen(2);
        // After 2 taps, Yes redraws the first three square points at z 0.1 and puts the dots on
        // the third and fourth nodes.
        Assert.True(game.resumePanel.activeSelf);
        game.Yes();
        Assert.Equal(new[] { new Vector3(0, 9, 0.1f), new Vector3(-9, 0, 0.1f), new Vector3(0, -9, 0.1f) }, Line(game, 0));
        Assert.Equal(new[] { new Vector3(0, -9, 0), new Vector3(9, 0, 0) }, new[] { Dot(game, 0), Dot(game, 1) });
    }

    [Fact]
    public void YesRedrawsTheFinishedStrokesAndNoStartsOver()
    {
        // After 4 taps Yes restores the whole square and the stroke start, with dot 1 at
        // (1.5,-2.5)×6 = (9,-15,0).
        GameManagers game = Reopen(4);
        game.Yes();
        Assert.Equal(5, Line(game, 0).Length);
        Assert.Equal(new[] { new Vector3(-9, -15, 0.1f) }, Line(game, 1));
        Assert.Equal(new Vector3(9, -15, 0), Dot(game, 1));
        game = Open();
        // No resets the saved stroke index to 0 and restarts the picture from its first node.
        game.No();
        Assert.Equal(0, PlayerPrefs.GetInt("LineRenderer1", -1));
        Assert.Equal(new[] { new Vector3(0, 9, 0) }, Line(game, 0));
        Assert.Equal(new[] { new Vector3(0, 9, 0), new Vector3(-9, 0, 0) }, new[] { Dot(game, 0), Dot(game, 1) });
    }

    [Fact]
    public void YesReplaysAFinishedPictureAPointAFrameThenCompletes()
    {
        // A finished picture is replayed over frames, not at once: two frames in, stroke 0 has
        // three points; after 125 frames both strokes are whole, fireworks are on and the camera
        // is at defaultPosition.
        GameManagers game = Reopen(5);
        game.Yes();
        Scenes.Frames(2);
        Assert.Equal(3, Line(game, 0).Length);
        Scenes.Frames(125);
        Assert.Equal(5, Line(game, 0).Length);
        Assert.Equal(new[] { new Vector3(-9, -15, 0.1f), new Vector3(9, -15, 0.1f) }, Line(game, 1));
        Assert.True(game.fireCrackers.activeSelf);
        Assert.Equal(game.defaultPosition, Camera(game));
    }

    [Fact]
    public void BackClosesTheFinishedPictureViewAndReturnsToTheDot()
    {
        GameManagers game = Open();
        Tap(game, 1);
        // Back with the finished-picture view open closes it instead of leaving: no scene is asked
        // for, the first bottom icon fades out and the camera returns to the current dot
        // (-9,0,-10).
        game.ImageComplete(0);
        Scenes.Frames(125);
        Assert.True(game.bottomIconList.activeSelf);
        Assert.False(game.centerGameobject.activeSelf);
        game.back();
        Scenes.Frames(125);
        Assert.Null(Engine.sceneAsked);
        Assert.False(game.bottomIconList.activeSelf);
        Assert.True(game.centerGameobject.activeSelf);
        Assert.Equal(0, game.bottomIconListImages[0].color.a, 3);
        Assert.Equal(new Vector3(-9, 0, -10), Camera(game));
    }

    [Fact]
    public void SavingToTheGalleryCapturesWithoutTheUi()
    {
        GameManagers game = Open();
        // The canvas is hidden at once and stays hidden through the logged save, returning 13
        // frames in; fireworks come back only for a completed picture, as the run after 5 taps
        // shows.
        game.downloadImageToGallery();
        Assert.False(game.canvas.activeSelf);
        Scenes.Frames(1);
        Assert.Contains("Gallery: save to album 'Character' as 'Circuit Board Art.png'", log.ToString());
        Assert.False(game.canvas.activeSelf);
        Scenes.Frames(12);
        Assert.True(game.canvas.activeSelf);
        Assert.False(game.fireCrackers.activeSelf);
        Tap(game, 5);
        game.downloadImageToGallery();
        Scenes.Frames(13);
        Assert.True(game.fireCrackers.activeSelf);
    }

    [Fact]
    public void SharingHandsTheMessageAndStoreLinkToTheShareSheet()
    {
        GameManagers game = Open();
        // The logged share text is the message, a quote mark and the rateUs link; the canvas
        // returns within 25 frames.
        game.share();
        Assert.False(game.canvas.activeSelf);
        Assert.Contains(GlobalValues.message + "' " + GlobalValues.rateUs, log.ToString());
        Scenes.Frames(25);
        Assert.True(game.canvas.activeSelf);
    }

    [Fact]
    public void CameraButtonsReturnToTheSavedViewAndRescaleWithTheDotsStill()
    {
        GameManagers game = Open();
        game.ImageComplete(0);
        Scenes.Frames(125);
        // From the finished view, button 1 brings the camera back to the first dot's view at size
        // 5.
        game.moveCameraTowardsRequiredPoints(1);
        Scenes.Frames(125);
        Assert.Equal(new Vector3(0, 9, -10), Camera(game));
        Assert.Equal(5, game.mainCamera.orthographicSize, 3);
        game.back();
        Scenes.Frames(125);
        Assert.NotEqual(6, game.buttonsList.GetChild(0).GetComponent<Text>().fontSize);
        // While the dots pulse the font size is not 6; camRescale moves the object to the origin,
        // clears canMove and sets the dots back to 6.
        game.camRescale();
        Scenes.Frames(125);
        Assert.Equal(new Vector3(0, 0, -10), game.transform.position);
        Assert.False(GlobalValues.canMove);
        Assert.Equal(6, game.buttonsList.GetChild(0).GetComponent<Text>().fontSize);
    }
}

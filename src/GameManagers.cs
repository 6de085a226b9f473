/*
 * Runs the connect-the-dots screen for one image: it reads the image's strings of points from a
 * JSON file, makes one line per string, and lets the player extend the current line by tapping the
 * next dot. Two dot buttons under buttonsList take turns: child 0 marks the last connected point
 * and child 1 the next target, and each tap swaps their order. Progress lives in static
 * GlobalValues (stringID, connectedDotsInString) and is saved to PlayerPrefs on leaving, so Yes
 * can rebuild the lines later. When the last dot of the last string is tapped, ImageComplete zooms
 * the camera out and shows the finish UI, from which screenshots and sharing hide the canvas for a
 * moment.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;

public class GameManagers : AdsCalling
{
    private string jSONString;
    /// <summary>
    /// Parsed form of the JSON file; element [0][currentImage] holds one image's whole point data
    /// as a single string.
    /// </summary>
    private JsonData jSONData;

    /// <summary>
    /// One entry per line of the image, from splitting the image data on '|'; entry i is drawn by
    /// path's child i.
    /// </summary>
    private string[] strings;
    /// <summary>
    /// Scratch arrays shared by every parser here: a string split on ':' into points, and one point
    /// split on ',' into x and y.
    /// </summary>
    private string[] imgNodes;
    private string[] imgPoints;

    /// <summary>
    /// Unscaled points of the current string only; callers multiply by 6 to get world positions.
    /// </summary>
    public List<Vector2> nodePositionList;

    public GameObject lineRenederer;
    public Transform path;
    public GameObject wayButtons;
    /// <summary>
    /// Parent of the two dot buttons; child 0 is the last connected dot and child 1 the next one to
    /// tap.
    /// </summary>
    public Transform buttonsList;

    private Text dotOne;
    private Text dotTwo;
    /// <summary>
    /// Added to each new line point; its z drops by 0.01 for each finished string.
    /// </summary>
    private Vector3 offset;

    public Transform endingNodePoints;
    public GameObject endingNodes;
    public GameObject fireCrackers;
    public Camera mainCamera;
    /// <summary>
    /// Set by ImageComplete(0); while true, back() restores the play view instead of leaving the
    /// scene.
    /// </summary>
    private bool canHide = false;
    public Vector3 defaultPosition;
    public GameObject bottomIconList;
    public Image[] bottomIconListImages;
    /// <summary>
    /// Camera pose saved by ImageComplete, restored by moveCameraTowardsRequiredPoints.
    /// </summary>
    private Vector3 cameraPosition;
    private float orthographicSize;
    /// <summary>
    /// Node counts behind the saved percentage; the used count includes the first point of each
    /// started string.
    /// </summary>
    public int totallNodesInImage = 0, totalUsedNodesInImage = 0;
    private Text percentage;
    public GameObject centerGameobject;
    public GameObject done;
    public GameObject canvas;
    private bool onParticalSystem;
    public GameObject resumePanel;
    private float totalpercentage;
    /// <summary>
    /// Tells DisplayButton that Yes has already set the line's first point.
    /// </summary>
    private bool isResume;
    /// <summary>
    /// needsButtons makes the first ListGeneration create the dot buttons, and later calls reuse
    /// them; noDotTapped stays true until DrawLine runs.
    /// </summary>
    private bool resetCamera = true, needsButtons = true, noDotTapped = true;
    private void Start()
    {
        Debug.Log("Working");
        Initilization();
    }

    /// <summary>
    /// Resets the static progress before parsing, because statics keep their values across scene
    /// loads and ListGeneration reads stringID.
    /// </summary>
    private void Initilization()
    {
        offset = new Vector3(0, 0, 0.1f);
        GlobalValues.stringID = 0;
        GlobalValues.connectedDotsInString = 0;
        GlobalValues.canMove = true;
        ReadJSONData();
    }

    private void ReadJSONData()
    {
        jSONString = File.ReadAllText(Path.Combine(Application.persistentDataPath, "CircuitArt.json"));
        jSONData = JsonMapper.ToObject(jSONString);
        // Image index currentImage picks the data; e.g. "a|b|c" gives three strings and so three
        // lines.
        strings = jSONData[0][GlobalValues.currentImage].ToString().Split('|');
        for (int i = 0; i < strings.Length; i++)
        {
            GameObject line = Instantiate(lineRenederer);
            // Parenting in order keeps child index equal to string index, which
            // path.GetChild(stringID) relies on.
            line.transform.SetParent(path, false);
        }
        checkisNeedofResumePanel();
    }

    public void checkisNeedofResumePanel()
    {
        // Saved progress exists if either the string index or the dot index is nonzero; otherwise
        // play starts at string 0.
        if (PlayerPrefs.GetInt("LineRenderer" + GlobalValues.currentImage.ToString(), 0) == 0 && PlayerPrefs.GetInt("NodeNumber" + GlobalValues.currentImage.ToString(), 0) == 0)
        {
            ListGeneration(strings[GlobalValues.stringID]);
        }
        else
        {
            resumePanel.SetActive(true);
        }
    }
    /// <summary>
    /// Discards the saved progress for this image and starts from the first string.
    /// </summary>
    public void No()
    {
        PlayerPrefs.SetInt("percentage" + GlobalValues.currentImage.ToString(), 0);
        PlayerPrefs.SetInt("LineRenderer" + GlobalValues.currentImage.ToString(), 0);
        PlayerPrefs.SetInt("NodeNumber" + GlobalValues.currentImage.ToString(), 0);
        GlobalValues.connectedDotsInString = 0;
        totalUsedNodesInImage = 0;
        resumePanel.SetActive(false);
        ListGeneration(strings[GlobalValues.stringID]);
    }
    /// <summary>
    /// Resumes saved progress: a finished image is replayed, otherwise lines are rebuilt up to the
    /// saved string and dot.
    /// </summary>
    public void Yes()
    {
        resumePanel.SetActive(false);
        if (PlayerPrefs.GetFloat("percentage" + GlobalValues.currentImage, 0) >= 100)
        {
            StartCoroutine("playRecording");
        }
        else
        {
            isResume = true;
            nodePositionList = new List<Vector2>();
            // Saved "LineRenderer" is the count of fully drawn strings, so strings 0 to count-1
            // are drawn whole, with end markers at their first and last points.
            for (int j = 0; j < PlayerPrefs.GetInt("LineRenderer" + GlobalValues.currentImage); j++)
            {
                imgNodes = strings[j].Split(':');
                for (int k = 0; k < imgNodes.Length; k++)
                {
                    imgPoints = imgNodes[k].Split(',');
                    Vector2 point = new Vector2(float.Parse(imgPoints[0]), float.Parse(imgPoints[1]));
                    // Data coordinates are scaled by 6 into world space, matching ListGeneration's
                    // users.
                    point = point * 6;
                    path.GetChild(j).GetComponent<LineRenderer>().positionCount = k + 1;
                    path.GetChild(j).GetComponent<LineRenderer>().SetPosition(k, new Vector3(point.x, point.y, 0.1f));
                    if (k == 0)
                    {
                        GameObject endPoints = Instantiate(endingNodes, endingNodePoints, false);
                        endPoints.transform.position = point;
                    }
                    else if (k == imgNodes.Length - 1)
                    {
                        GameObject endPoints = Instantiate(endingNodes, endingNodePoints, false);
                        endPoints.transform.position = point;
                    }
                    totalUsedNodesInImage++;
                }
                GlobalValues.stringID++;
            }
            imgNodes = strings[GlobalValues.stringID].Split(':');
            // Uses <= so the saved dot is drawn too; e.g. NodeNumber 2 puts points 0, 1 and 2 on
            // the line and sets connectedDotsInString to 2.
            for (int k = 0; k <= PlayerPrefs.GetInt("NodeNumber" + GlobalValues.currentImage); k++)
            {
                imgPoints = imgNodes[k].Split(',');
                Vector2 point = new Vector2(float.Parse(imgPoints[0]), float.Parse(imgPoints[1]));

                point = point * 6;
                path.GetChild(GlobalValues.stringID).GetComponent<LineRenderer>().positionCount = k + 1;
                path.GetChild(GlobalValues.stringID).GetComponent<LineRenderer>().SetPosition(k, new Vector3(point.x, point.y, 0.1f));
                if (k == 0)
                {
                    GameObject endPoints = Instantiate(endingNodes, endingNodePoints, false);
                    endPoints.transform.position = point;
                }
                GlobalValues.connectedDotsInString = k;
                totalUsedNodesInImage++;
            }
            ListGeneration(strings[GlobalValues.stringID]);
        }
    }
    /// <summary>
    /// Draws every string up to the saved one in full, one point per frame, then shows the finish
    /// screen.
    /// </summary>
    IEnumerator playRecording()
    {
        // Tween length is connectedDotsInString divided by 2.5 times the estimated frame rate (1 /
        // smoothDeltaTime).
        zoomingEffect(GlobalValues.connectedDotsInString / (1f / Time.smoothDeltaTime * 2.5f));
        mainCamera.transform.position = new Vector3(0, -8f, -10);
        for (int i = 0; i <= PlayerPrefs.GetInt("LineRenderer" + GlobalValues.currentImage); i++)
        {
            imgNodes = strings[i].Split(':');
            for (int k = 0; k < imgNodes.Length; k++)
            {
                imgPoints = imgNodes[k].Split(',');
                Vector2 point = new Vector2(float.Parse(imgPoints[0]), float.Parse(imgPoints[1]));
                point = point * 6;
                path.GetChild(i).GetComponent<LineRenderer>().positionCount = k + 1;
                path.GetChild(i).GetComponent<LineRenderer>().SetPosition(k, new Vector3(point.x, point.y, 0.1f));
                if (k == 0)
                {
                    GameObject endPoints = Instantiate(endingNodes, endingNodePoints, false);
                    endPoints.transform.position = point;
                }
                else if (k == imgNodes.Length - 1)
                {
                    GameObject endPoints = Instantiate(endingNodes, endingNodePoints, false);
                    endPoints.transform.position = point;
                }
                yield return null;
            }
        }
        ImageComplete(1);
    }
    /// <summary>
    /// Jumps the camera to size 130, then tweens it to 60 after 0.2 s through
    /// changeOrthographicSize.
    /// </summary>
    public void zoomingEffect(float time)
    {
        mainCamera.orthographicSize = 130;
        iTween.ValueTo(gameObject, iTween.Hash("from", mainCamera.orthographicSize, "to", 60f, "onupdate", "changeOrthographicSize",
            "onupdatetarget", gameObject, "time", time, "easetype", iTween.EaseType.linear, "delay", 0.2f));
    }
    /// <summary>
    /// Parses one string into nodePositionList, then either creates the dot buttons the first time
    /// or moves the existing ones to the new string.
    /// </summary>
    private void ListGeneration(string subString)
    {
        nodePositionList = new List<Vector2>();
        imgNodes = subString.Split(':');
        for (int i = 0; i < imgNodes.Length; i++)
        {

            imgPoints = imgNodes[i].Split(',');
            Vector2 point = new Vector2(float.Parse(imgPoints[0]), float.Parse(imgPoints[1]));
            nodePositionList.Add(point);
        }
        if (needsButtons)
        {
            DisplayButton();
            needsButtons = false;
        }
        else
        {
            NewLine();
        }

    }
    private void DisplayButton()
    {
        for (int i = 0; i < 2; i++)
        {
            GameObject button = Instantiate(wayButtons, buttonsList, false);
            // Places the buttons on the current dot and the next one; on a fresh start
            // connectedDotsInString is 0, so nodes 0 and 1.
            button.transform.position = nodePositionList[GlobalValues.connectedDotsInString + i] * 6;
        }
        if (!isResume)
        {
            path.GetChild(GlobalValues.stringID).GetComponent<LineRenderer>().SetPosition(0, buttonsList.GetChild(0).position);
            isResume = false;
        }
        dotAnimation(0.5f);
        firstPointPos(1f);
    }
    private void ImageInstantiate()
    {
        GameObject endPoints = Instantiate(endingNodes, endingNodePoints, false);
        endPoints.transform.position = buttonsList.GetChild(0).transform.position;
    }
    /// <summary>
    /// Handles a tap on the next dot: extends the current line, advances the counters, and either
    /// picks the next dot, starts the next string or finishes the image.
    /// </summary>
    public void DrawLine()
    {
        noDotTapped = false;
        if (GlobalValues.connectedDotsInString == 0)
        {
            ImageInstantiate();
        }
        // The first tap counts both ends of the first segment, so 0 jumps to 2; later taps add
        // one.
        if (totalUsedNodesInImage == 0)
        {
            totalUsedNodesInImage = 2;
        }
        else
        {
            totalUsedNodesInImage++;
        }
        GlobalValues.connectedDotsInString++;
        path.GetChild(GlobalValues.stringID).GetComponent<LineRenderer>().positionCount = GlobalValues.connectedDotsInString + 1;
        // Line points are indexed by connectedDotsInString, so after the first tap point 1 is the
        // tapped dot.
        path.GetChild(GlobalValues.stringID).GetComponent<LineRenderer>().SetPosition(GlobalValues.connectedDotsInString, buttonsList.GetChild(1).position + offset);
        // Moving the tapped dot to index 0 makes it the new current dot; the old current dot
        // becomes child 1 and is moved ahead.
        buttonsList.GetChild(1).transform.SetSiblingIndex(0);
        dotOne.fontSize = 6;
        dotTwo.fontSize = 6;
        // The string is finished when the tapped node is its last; e.g. 4 nodes end at
        // connectedDotsInString 3.
        if (GlobalValues.connectedDotsInString == nodePositionList.Count - 1)
        {
            if (strings.Length - 1 == GlobalValues.stringID)
            {
                Debug.LogError("Image Completed");
                ImageInstantiate();
                onParticalSystem = true;
                ImageComplete(1);
            }
            else
            {
                ImageInstantiate();
                GlobalValues.connectedDotsInString = 0;
                GlobalValues.stringID++;
                // Each later string gets a smaller z offset: 0.1, then 0.09, then 0.08.
                offset = new Vector3(0, 0, offset.z - 0.01f);
                ListGeneration(strings[GlobalValues.stringID]);
            }

        }
        else
        {
            selectionandAnimation();
        }

    }

    /// <summary>
    /// Moves the existing buttons onto nodes 0 and 1 of the new string and sets its line start.
    /// </summary>
    private void NewLine()
    {
        // Counts the first point of the new string, which DrawLine's +1 per tap does not cover.
        totalUsedNodesInImage++;
        buttonsList.GetChild(0).position = nodePositionList[GlobalValues.connectedDotsInString] * 6;
        buttonsList.GetChild(1).position = nodePositionList[GlobalValues.connectedDotsInString + 1] * 6;
        Debug.LogError(nodePositionList[GlobalValues.connectedDotsInString + 1].ToString("F3"));
        path.GetChild(GlobalValues.stringID).GetComponent<LineRenderer>().SetPosition(0, buttonsList.GetChild(0).position);
        dotAnimation(0.5f);
    }
    /// <summary>
    /// Moves child 1 onto the node after the current one and recolours both dots: current in
    /// yellow, next in the line's colour.
    /// </summary>
    private void selectionandAnimation()
    {
        buttonsList.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 0);



        buttonsList.GetChild(1).position = nodePositionList[GlobalValues.connectedDotsInString + 1] * 6;
        Debug.LogError(nodePositionList[GlobalValues.connectedDotsInString + 1].ToString("F3"));
        dotOne = buttonsList.GetChild(0).GetComponent<Text>();
        dotTwo = buttonsList.GetChild(1).GetComponent<Text>();
        dotTwo.color = path.GetChild(GlobalValues.stringID).GetComponent<LineRenderer>().material.color;
        buttonsList.GetChild(1).GetComponent<Button>().interactable = true;
        buttonsList.GetChild(1).GetComponent<Text>().raycastTarget = true;
    }

    /// <summary>
    /// Sets up both dots and starts a looping ping-pong tween from 20 to 50 that drives
    /// changeDotSize.
    /// </summary>
    public void dotAnimation(float time)
    {
        dotOne = buttonsList.GetChild(0).GetComponent<Text>();
        dotTwo = buttonsList.GetChild(1).GetComponent<Text>();
        buttonsList.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 0);
        dotTwo.color = path.GetChild(GlobalValues.stringID).GetComponent<LineRenderer>().material.color;
        buttonsList.GetChild(1).GetComponent<Button>().interactable = true;
        buttonsList.GetChild(1).GetComponent<Text>().raycastTarget = true;
        iTween.ValueTo(gameObject, iTween.Hash("from", 20, "to", 50f, "onupdate", "changeDotSize",
           "onupdatetarget", gameObject, "time", time, "easetype", iTween.EaseType.easeInBack, "looptype", iTween.LoopType.pingPong));
    }

    /// <summary>
    /// Tween callback; while canMove is false the dots stay at size 6 instead of pulsing.
    /// </summary>
    public void changeDotSize(int size)
    {
        if (GlobalValues.canMove)
        {
            dotOne.fontSize = size;
            dotTwo.fontSize = size;
        }
        else
        {
            dotOne.fontSize = 6;
            dotTwo.fontSize = 6;
        }
    }

    /// <summary>
    /// An iTween onupdate target for the camera zoom.
    /// </summary>
    public void changeOrthographicSize(float size)
    {
        mainCamera.orthographicSize = size;
    }

    /// <summary>
    /// An iTween onupdate target that fades the completion icons in and out.
    /// </summary>
    public void changeImageOpacity(float alpha)
    {
        foreach (Image image in bottomIconListImages)
        {
            Color color = image.color;
            color.a = alpha;
            image.color = color;
        }
    }

    /// <summary>
    /// Shows the finish UI and zooms out; identifer 0 lets back() return to play, while 1 hides the
    /// dots and shows the fireworks.
    /// </summary>
    public void ImageComplete(int identifer)
    {

        GlobalValues.canMove = false;
        centerGameobject.SetActive(false);
        done.SetActive(false);
        bottomIconList.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", bottomIconListImages[0].color.a, "to", 1, "onupdate", "changeImageOpacity",
         "onupdatetarget", gameObject, "time", 1f, "easetype", iTween.EaseType.linear));
        // Saved before the zoom-out so moveCameraTowardsRequiredPoints can go back.
        orthographicSize = mainCamera.orthographicSize;
        cameraPosition = mainCamera.transform.position;
        moveCameraTowardsInitialPoints(1f);
        if (identifer == 0)
        {
            canHide = true;
        }
        else if (identifer == 1)
        {
            canHide = false;
            buttonsList.gameObject.SetActive(false);
            fireCrackers.SetActive(true);
        }

    }
    /// <summary>
    /// Tweens the camera to defaultPosition and size 40, but only while resetCamera is true.
    /// </summary>
    public void moveCameraTowardsInitialPoints(float time)
    {
        if (resetCamera)
        {
            iTween.MoveTo(mainCamera.gameObject, iTween.Hash("position", defaultPosition, "time", time, "delay", 0.3f, "oncomplete", "resetCameraFunction", "oncompletetarget", gameObject));
            iTween.ValueTo(gameObject, iTween.Hash("from", mainCamera.orthographicSize, "to", 40f, "onupdate", "changeOrthographicSize",
                 "onupdatetarget", gameObject, "time", time, "easetype", iTween.EaseType.linear, "delay", 0.3f));
        }
    }
    public void resetCameraFunction()
    {
        resetCamera = true;
    }

    /// <summary>
    /// Returns the camera to the pose ImageComplete saved.
    /// </summary>
    public void moveCameraTowardsRequiredPoints(float time)
    {
        iTween.MoveTo(mainCamera.gameObject, iTween.Hash("position", cameraPosition, "time", time, "delay", 0.3f, "oncomplete", "resetCameraFunction", "oncompletetarget", gameObject));
        iTween.ValueTo(gameObject, iTween.Hash("from", mainCamera.orthographicSize, "to", orthographicSize, "onupdate", "changeOrthographicSize",
             "onupdatetarget", gameObject, "time", time, "easetype", iTween.EaseType.linear, "delay", 0.3f));
    }

    /// <summary>
    /// Centres the camera on the current dot, keeping its z, and zooms to size 5.
    /// </summary>
    public void firstPointPos(float time)
    {
        iTween.MoveTo(mainCamera.gameObject, iTween.Hash("position",
            new Vector3(buttonsList.GetChild(0).transform.position.x, buttonsList.GetChild(0).transform.position.y, mainCamera.transform.position.z)
            , "time", time, "delay", 0.3f, "oncomplete", "resetCameraFunction", "oncompletetarget", gameObject));
        iTween.ValueTo(gameObject, iTween.Hash("from", mainCamera.orthographicSize, "to", 5f, "onupdate", "changeOrthographicSize",
             "onupdatetarget", gameObject, "time", time, "easetype", iTween.EaseType.linear, "delay", 0.3f));
    }

    public void camRescale()
    {
        GlobalValues.canMove = false;
        iTween.MoveTo(gameObject, new Vector3(0, 0, -10), 2f);
        iTween.ValueTo(gameObject, iTween.Hash("from", mainCamera.orthographicSize, "to", 5f, "onupdate", "changeOrthographicSize",
          "onupdatetarget", gameObject, "time", 1f, "easetype", iTween.EaseType.linear, "delay", 0.3f));
    }

    private void Update()
    {
        // Escape is also the key Unity reports for the Android back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            back();
        }
    }

    public void back()
    {
        // In the normal case progress is saved before leaving for the "List" scene; after
        // ImageComplete(0) the play view is restored instead.
        if (!canHide)
        {
            Percentage();
            googleInterstitialAds();
            GlobalValues.rateUsCounter++;
            SceneManager.LoadScene("List");
        }
        else
        {
            centerGameobject.SetActive(true);
            done.SetActive(true);
            bottomIconList.SetActive(false);
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "onupdate", "changeImageOpacity", "onupdatetarget", gameObject, "time", 0f, "easetype", iTween.EaseType.linear));
            firstPointPos(0.5f);
            canHide = false;
        }
        GlobalValues.canMove = true;
    }
    public void Home()
    {
        Percentage();
        googleInterstitialAds();
        GlobalValues.rateUsCounter++;
        SceneManager.LoadScene("Home");
    }
    /// <summary>
    /// Nothing is saved unless a dot was tapped in this session, because noDotTapped is
    /// cleared only by DrawLine.
    /// </summary>
    private void Percentage()
    {
        if (!noDotTapped)
        {
            totallNodesInImage = 0;
            for (int i = 0; i < strings.Length; i++)
            {
                string[] sbNodeArray = strings[i].Split(':');
                for (int j = 0; j < sbNodeArray.Length; j++)
                {
                    totallNodesInImage++;
                }
            }
            // Example: strings of 3 and 4 nodes give 7; after finishing the first string the used
            // count is 4, so 4 / 7 * 100 ≈ 57.1.
            totalpercentage = ((float)totalUsedNodesInImage / totallNodesInImage) * 100;
            PlayerPrefs.SetFloat("percentage" + GlobalValues.currentImage.ToString(), totalpercentage);
            // The current string index and dot index are exactly what Yes reads back.
            PlayerPrefs.SetInt("LineRenderer" + GlobalValues.currentImage.ToString(), GlobalValues.stringID);
            PlayerPrefs.SetInt("NodeNumber" + GlobalValues.currentImage.ToString(), GlobalValues.connectedDotsInString);
        }
    }

    /// <summary>
    /// Hides the canvas and fireworks so the screenshot shows only the drawing, then brings them
    /// back after 0.2 s.
    /// </summary>
    public void downloadImageToGallery()
    {
       
        canvas.SetActive(false);
        fireCrackers.SetActive(false);
        StartCoroutine(TakeScreenshotAndSave());
        // showCanvas runs by name through Invoke; renaming it breaks this call and the one in
        // share.
        Invoke("showCanvas", .2f);
    }

    private void showCanvas()
    {
        // Fireworks come back only if DrawLine finished the image in this session.
        if (onParticalSystem)
        {
            fireCrackers.SetActive(true);
        }
        canvas.SetActive(true);
    }
    public void share()
    {
        canvas.SetActive(false);
        fireCrackers.SetActive(false);
        Share.ShareImageToSocialMedia(null, GlobalValues.message, GlobalValues.rateUs, string.Empty);
        Invoke("showCanvas", .4f);
    }

    IEnumerator TakeScreenshotAndSave()
    {
        // Waits for the end of the frame, because ReadPixels reads what was rendered in the
        // current frame.
        yield return new WaitForEndOfFrame();

        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        Debug.Log("Permission result: " + NativeGallery.SaveImageToGallery(ss, "Character", "Circuit Board Art.png"));


        // The texture is only needed to save, so it is destroyed to free its memory.
        Destroy(ss);
    }
}

// Stand-in for the native share sheet plug-in: there is no device here, so it only logs what it was
// asked to share.
using UnityEngine;

public static class Share
{
    public static void ShareImageToSocialMedia(Texture2D image, string text, string url, string subject)
    {
        Debug.Log("Share sheet: '" + text + "' " + url + (image == null ? " without an image" : " with an image"));
    }
}

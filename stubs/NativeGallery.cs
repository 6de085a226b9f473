// Stand-in for the NativeGallery plug-in: there is no device gallery here, so it only logs what it was
// asked to save.
using UnityEngine;

public static class NativeGallery
{
    public enum Permission
    {
        Granted
    }

    public static Permission SaveImageToGallery(Texture2D existingTexture, string album, string filenameFormatted)
    {
        Debug.Log("Gallery: save to album '" + album + "' as '" + filenameFormatted + "'");
        return Permission.Granted;
    }
}

using System.Linq;
using UnityEngine;

public static class TextureExtensions
{
    // True when the texture is the engine's placeholder for a failed load: the same size and pixels as the
    // texture of CameraTrack's deliberately failing URL.
    public static bool isBogus(this Texture2D texture)
    {
        Texture2D fail = CameraTrack.me.failExample.texture;
        return texture.width == fail.width && texture.height == fail.height && texture.GetPixels().SequenceEqual(fail.GetPixels());
    }
}

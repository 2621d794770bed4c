using UnityEngine;

public static class Common
{
    // The prop's icon; "00" is the star-diamond.
    public static void LoadPropImg(string propId, UITexture tex)
    {
        tex.mainTexture = ResourceSystem.Load<Texture2D>("UIAtlas/Prop/" + propId);
    }

    // Fills {0}, {1}, ... with the values.
    public static string FillString(string text, string[] values)
    {
        return string.Format(text, (object[])values);
    }
}

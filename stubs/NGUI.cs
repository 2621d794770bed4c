// Stand-in for the NGUI widgets the game uses: a label's text, a texture widget's texture and a
// grid that lines up its children.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;

    public void Reposition()
    {
        int cell = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            // A child destroyed this frame is still listed; it is not placed.
            if (transform.GetChild(i) != null)
            {
                transform.GetChild(i).localPosition = new Vector3(cell++ * cellWidth, 0, 0);
            }
        }
    }
}
